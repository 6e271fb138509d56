using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 抓取任务服务接口
/// </summary>
public interface IFetchTaskService : ITransient
{
    /// <summary>
    /// 获取抓取任务分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<FetchTaskItemResponse>> PageAsync(PageFetchTaskRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取抓取任务列表（调度器读取的任务清单）
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<FetchTaskItem>> GetTasksAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取抓取任务列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<FetchTaskItemResponse>> GetListAsync(ListFetchTaskRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条抓取任务对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<FetchTaskResponse> GetAsync(KeyFetchTaskRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetFetchTaskRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetFetchTaskRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyFetchTaskRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 抓取任务订阅服务接口
/// </summary>
public interface IFetchTaskSubscriberService : ISingleton
{
}
