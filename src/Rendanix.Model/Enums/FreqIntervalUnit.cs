using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 频次周期单位
/// </summary>
[Description("频次周期单位")]
public enum FreqIntervalUnit
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 小时
    /// </summary>
    [Description("小时")]
    Hour = 1,

    /// <summary>
    /// 天
    /// </summary>
    [Description("天")]
    Day = 2,

    /// <summary>
    /// 周
    /// </summary>
    [Description("周")]
    Week = 3,

    /// <summary>
    /// 月
    /// </summary>
    [Description("月")]
    Month = 4
}
