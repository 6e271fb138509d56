using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 费用来源
/// </summary>
[Description("费用来源")]
public enum CostsRootIn
{
    /// <summary>
    /// 住院
    /// </summary>
    [Description("住院")]
    InHospital = 0,

    /// <summary>
    /// 门诊
    /// </summary>
    [Description("门诊")]
    Outpatient = 1,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 99
}
