using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 同步状态（0：未同步；1：同步成功；2：同步失败）
/// </summary>
/// <remarks>
/// 各服务对“同步成功”这一状态使用了不同的名称，它们共用同一个值
/// </remarks>
public enum SyncStatus
{
    /// <summary>
    /// 未同步
    /// </summary>
    [Description("未同步")]
    None = 0,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    Success = 1,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    Synced = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    Sync = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    Completed = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    Finished = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    SyncSuccees = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    success = Success,

    /// <summary>
    /// 同步成功
    /// </summary>
    [Description("同步成功")]
    成功 = Success,

    /// <summary>
    /// 同步失败
    /// </summary>
    [Description("同步失败")]
    Fail = 2,
}
