using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 操作员类型
/// </summary>
[Description("操作员类型")]
public enum UserType
{
    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = -1,

    /// <summary>
    /// 护士
    /// </summary>
    [Description("护士")]
    Nurse = 0,

    /// <summary>
    /// 医生
    /// </summary>
    [Description("医生")]
    Doctor = 1
}
