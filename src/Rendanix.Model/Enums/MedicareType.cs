using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 医保类别
/// </summary>
[Description("医保类别")]
public enum MedicareType
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 可报销
    /// </summary>
    [Description("可报销")]
    Reimbursable = 1,

    /// <summary>
    /// 自费
    /// </summary>
    [Description("自费")]
    SelfPaid = 2,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 99
}
