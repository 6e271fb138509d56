using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 医嘱周期类别
/// </summary>
[Description("医嘱周期类别")]
public enum DoctorAdvicePeriodType
{
    /// <summary>
    /// 长期医嘱
    /// </summary>
    [Description("长期医嘱")]
    LongTerm = 0,

    /// <summary>
    /// 临时医嘱
    /// </summary>
    [Description("临时医嘱")]
    Temporary = 1
}
