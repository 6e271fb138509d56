using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 血液种类
/// </summary>
public enum BloodKind
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    None = 0,

    /// <summary>
    /// 全血
    /// </summary>
    [Description("全血")]
    WholeBlood = 1,

    /// <summary>
    /// 红细胞
    /// </summary>
    [Description("红细胞")]
    RedBloodCells = 2,

    /// <summary>
    /// 血浆
    /// </summary>
    [Description("血浆")]
    Plasma = 3,

    /// <summary>
    /// 血小板
    /// </summary>
    [Description("血小板")]
    Platelets = 4,

    /// <summary>
    /// 冷沉淀
    /// </summary>
    [Description("冷沉淀")]
    Cryoprecipitate = 5,
}
