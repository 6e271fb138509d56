using Furion.DependencyInjection;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 医嘱频次执行时间节点信息服务接口
/// </summary>
public interface IFrequencyTimeService : ITransient
{
    /// <summary>
    /// 获取医嘱频次执行时间节点信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<FrequencyTimeItemResponse>> PageAsync(PageFrequencyTimeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取医嘱频次执行时间节点信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<FrequencyTimeItemResponse>> GetListAsync(ListFrequencyTimeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条医嘱频次执行时间节点信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<FrequencyTimeResponse> GetAsync(KeyFrequencyTimeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次执行时间节点信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetFrequencyTimeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次执行时间节点信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医嘱频次执行时间节点信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步医嘱频次执行时间节点信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除医嘱频次执行时间节点信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyFrequencyTimeRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 医嘱频次执行时间节点信息订阅服务接口
/// </summary>
public interface IFrequencyTimeSubscriberService : ISingleton
{
}
