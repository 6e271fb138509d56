using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 输血途径
/// </summary>
/// <remarks>列说明列出（静脉；xx），xx 为占位</remarks>
[Description("输血途径")]
public enum BloodWay
{
    /// <summary>
    /// 静脉
    /// </summary>
    [Description("静脉")]
    Vein = 0
}
