using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 床位状态（表示数据库中床位是否与科室实际摆床一致）
/// </summary>
[Description("床位状态（表示数据库中床位是否与科室实际摆床一致）")]
public enum BedStatus
{
    /// <summary>
    /// 使用中
    /// </summary>
    [Description("使用中")]
    InUse = 0,

    /// <summary>
    /// 未使用
    /// </summary>
    [Description("未使用")]
    Unused = 1
}
