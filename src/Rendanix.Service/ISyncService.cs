using Rendanix.Model.Request;

namespace Rendanix.Service;

/// <summary>
/// 同步服务（业务平台应答与未完成任务重推）
/// </summary>
public interface ISyncService
{
    /// <summary>
    /// 设置同步结果
    /// </summary>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步未完成的任务
    /// </summary>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);
}
