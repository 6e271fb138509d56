using Furion.DependencyInjection;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 医嘱频次信息服务接口
/// </summary>
public interface IFrequencyInfoService : ITransient
{
    /// <summary>
    /// 设置医嘱频次信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetFrequencyInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次信息频次周期单位
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetFreqIntervalUnitAsync(SetFreqIntervalUnitRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步医嘱频次信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除医嘱频次信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyFrequencyInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 医嘱频次信息订阅服务接口
/// </summary>
public interface IFrequencyInfoSubscriberService : ISingleton
{
}
