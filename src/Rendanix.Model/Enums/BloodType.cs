using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 血型
/// </summary>
public enum BloodType
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    Unknown = 0,

    /// <summary>
    /// A型
    /// </summary>
    [Description("A型")]
    A = 1,

    /// <summary>
    /// B型
    /// </summary>
    [Description("B型")]
    B = 2,

    /// <summary>
    /// O型
    /// </summary>
    [Description("O型")]
    O = 3,

    /// <summary>
    /// AB型
    /// </summary>
    [Description("AB型")]
    AB = 4,
}
