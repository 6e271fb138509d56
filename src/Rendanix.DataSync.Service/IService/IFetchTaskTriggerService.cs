using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 抓取任务触发器服务接口
/// </summary>
public interface IFetchTaskTriggerService : ITransient
{
    /// <summary>
    /// 获取抓取任务触发器分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<FetchTaskTriggerItemResponse>> PageAsync(PageFetchTaskTriggerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取抓取任务触发器列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<FetchTaskTriggerItemResponse>> GetListAsync(ListFetchTaskTriggerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条抓取任务触发器对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<FetchTaskTriggerResponse> GetAsync(KeyFetchTaskTriggerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetFetchTaskTriggerRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置抓取任务触发器Cron 表达式格式化类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetCronStringFormatAsync(SetCronStringFormatRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置任务触发器启/禁用状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetFetchTaskTriggerRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyFetchTaskTriggerRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 抓取任务触发器订阅服务接口
/// </summary>
public interface IFetchTaskTriggerSubscriberService : ISingleton
{
}
