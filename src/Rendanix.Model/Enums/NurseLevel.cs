using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 护理级别
/// </summary>
[Description("护理级别")]
public enum NurseLevel
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 一级护理
    /// </summary>
    [Description("一级护理")]
    First = 1,

    /// <summary>
    /// 二级护理
    /// </summary>
    [Description("二级护理")]
    Second = 2,

    /// <summary>
    /// 三级护理
    /// </summary>
    [Description("三级护理")]
    Third = 3,

    /// <summary>
    /// 特级护理
    /// </summary>
    [Description("特级护理")]
    Special = 4
}
