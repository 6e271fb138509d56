using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 血液种类
/// </summary>
/// <remarks>列说明未列出取值</remarks>
[Description("血液种类")]
public enum BloodKind
{
}
