using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 政治面貌
/// </summary>
[Description("政治面貌")]
public enum PoliticalStatus
{
    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 0,

    /// <summary>
    /// 中共党员
    /// </summary>
    [Description("中共党员")]
    CpcMember = 1,

    /// <summary>
    /// 中共预备党员
    /// </summary>
    [Description("中共预备党员")]
    CpcProbationaryMember = 2,

    /// <summary>
    /// 共青团员
    /// </summary>
    [Description("共青团员")]
    CylMember = 3,

    /// <summary>
    /// 民革党员
    /// </summary>
    [Description("民革党员")]
    RckMember = 4,

    /// <summary>
    /// 民盟盟员
    /// </summary>
    [Description("民盟盟员")]
    CdlMember = 5,

    /// <summary>
    /// 民建会员
    /// </summary>
    [Description("民建会员")]
    CndcaMember = 6,

    /// <summary>
    /// 民进会员
    /// </summary>
    [Description("民进会员")]
    CapdMember = 7,

    /// <summary>
    /// 农工党党员
    /// </summary>
    [Description("农工党党员")]
    CpwdpMember = 8,

    /// <summary>
    /// 致公党党员
    /// </summary>
    [Description("致公党党员")]
    CzgpMember = 9,

    /// <summary>
    /// 九三学社社员
    /// </summary>
    [Description("九三学社社员")]
    JiusanSocietyMember = 10,

    /// <summary>
    /// 台盟盟员
    /// </summary>
    [Description("台盟盟员")]
    TdslMember = 11,

    /// <summary>
    /// 无党派人士
    /// </summary>
    [Description("无党派人士")]
    NonPartisan = 12,

    /// <summary>
    /// 群众
    /// </summary>
    [Description("群众")]
    Masses = 13
}
