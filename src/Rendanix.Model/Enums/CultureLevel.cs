using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 文化程度
/// </summary>
[Description("文化程度")]
public enum CultureLevel
{
    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 0,

    /// <summary>
    /// 文盲
    /// </summary>
    [Description("文盲")]
    Illiterate = 1,

    /// <summary>
    /// 小学
    /// </summary>
    [Description("小学")]
    PrimarySchool = 2,

    /// <summary>
    /// 初中
    /// </summary>
    [Description("初中")]
    JuniorHighSchool = 3,

    /// <summary>
    /// 普通高中
    /// </summary>
    [Description("普通高中")]
    SeniorHighSchool = 4,

    /// <summary>
    /// 技工学校
    /// </summary>
    [Description("技工学校")]
    TechnicalSchool = 5,

    /// <summary>
    /// 职业教育
    /// </summary>
    [Description("职业教育")]
    VocationalEducation = 6,

    /// <summary>
    /// 职业高中
    /// </summary>
    [Description("职业高中")]
    VocationalHighSchool = 7,

    /// <summary>
    /// 中等中专
    /// </summary>
    [Description("中等中专")]
    SecondarySpecializedSchool = 8,

    /// <summary>
    /// 大学专科
    /// </summary>
    [Description("大学专科")]
    JuniorCollege = 9,

    /// <summary>
    /// 大学本科
    /// </summary>
    [Description("大学本科")]
    Undergraduate = 10,

    /// <summary>
    /// 硕士研究生
    /// </summary>
    [Description("硕士研究生")]
    Master = 11,

    /// <summary>
    /// 博士研究生
    /// </summary>
    [Description("博士研究生")]
    Doctor = 12
}
