using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 床位信息服务接口
/// </summary>
public interface IBedInfoService : ITransient
{
    /// <summary>
    /// 设置床位信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetBedInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置床位信息床位状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetBedStatusAsync(SetBedStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置床位信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置床位信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步床位信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除床位信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyBedInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 床位信息订阅服务接口
/// </summary>
public interface IBedInfoSubscriberService : ISingleton
{
}
