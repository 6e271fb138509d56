using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 血型
/// </summary>
/// <remarks>列说明未列出取值</remarks>
[Description("血型")]
public enum BloodType
{
}
