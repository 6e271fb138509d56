using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 麻醉方式
/// </summary>
public enum NarcosisType
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    None = 0,

    /// <summary>
    /// 全身麻醉
    /// </summary>
    [Description("全身麻醉")]
    General = 1,

    /// <summary>
    /// 椎管内麻醉
    /// </summary>
    [Description("椎管内麻醉")]
    Intraspinal = 2,

    /// <summary>
    /// 局部麻醉
    /// </summary>
    [Description("局部麻醉")]
    Local = 3,

    /// <summary>
    /// 复合麻醉
    /// </summary>
    [Description("复合麻醉")]
    Combined = 4,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 99,
}
