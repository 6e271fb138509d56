using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 证件类型
/// </summary>
[Description("证件类型")]
public enum CardType
{
    /// <summary>
    /// 身份证
    /// </summary>
    [Description("身份证")]
    IdCard = 0,

    /// <summary>
    /// 护照
    /// </summary>
    [Description("护照")]
    Passport = 1,

    /// <summary>
    /// 出生证
    /// </summary>
    [Description("出生证")]
    BirthCertificate = 2,

    /// <summary>
    /// 港澳台通行证
    /// </summary>
    [Description("港澳台通行证")]
    HkMacaoTaiwanPass = 3,

    /// <summary>
    /// 外国人居留证
    /// </summary>
    [Description("外国人居留证")]
    ForeignerResidencePermit = 4,

    /// <summary>
    /// 营业执行
    /// </summary>
    [Description("营业执行")]
    BusinessLicense = 5,

    /// <summary>
    /// 户口簿
    /// </summary>
    [Description("户口簿")]
    HouseholdRegister = 6,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 99
}
