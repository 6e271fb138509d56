using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 医保报销目录信息服务接口
/// </summary>
public interface IHealthInsuranceDirectoryService : ITransient
{
    /// <summary>
    /// 设置医保报销目录信息
    /// </summary>
    Task<bool> SetAsync(SetHealthInsuranceDirectoryRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医保报销目录信息同步状态
    /// </summary>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医保报销目录信息同步结果
    /// </summary>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步医保报销目录信息未完成的任务
    /// </summary>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除医保报销目录信息
    /// </summary>
    Task<bool> DeleteAsync(KeyHealthInsuranceDirectoryRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 医保报销目录信息订阅服务接口
/// </summary>
public interface IHealthInsuranceDirectorySubscriberService : ISingleton
{
}
