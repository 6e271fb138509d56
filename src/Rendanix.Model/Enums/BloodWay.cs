using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 输血途径
/// </summary>
public enum BloodWay
{
    /// <summary>
    /// 静脉
    /// </summary>
    [Description("静脉")]
    Vein = 0,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 1,
}
