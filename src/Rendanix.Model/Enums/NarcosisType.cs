using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 麻醉方式
/// </summary>
/// <remarks>列说明未列出取值</remarks>
[Description("麻醉方式")]
public enum NarcosisType
{
}
