using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 性别
/// </summary>
/// <remarks>UserInfo.Gender（0：未知；1：男；2：女）；PatientInfo.Gender（0：其他；1：男；2：女）</remarks>
[Description("性别")]
public enum Gender
{
    /// <summary>
    /// 未知
    /// </summary>
    [Description("未知")]
    Unknown = 0,

    /// <summary>
    /// 男
    /// </summary>
    [Description("男")]
    Male = 1,

    /// <summary>
    /// 女
    /// </summary>
    [Description("女")]
    Female = 2
}
