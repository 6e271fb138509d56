using Furion.DependencyInjection;
using Rendanix.Service;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人分娩信息服务接口
/// </summary>
public interface IPatientChildbirthService : ITransient, ISyncService
{
    /// <summary>
    /// 获取病人分娩信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<PatientChildbirthItemResponse>> PageAsync(PagePatientChildbirthRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人分娩信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<PatientChildbirthItemResponse>> GetListAsync(ListPatientChildbirthRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人分娩信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<PatientChildbirthResponse> GetAsync(KeyPatientChildbirthRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人分娩信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetPatientChildbirthRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人分娩信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人分娩信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人分娩信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人分娩信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyPatientChildbirthRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人分娩信息订阅服务接口
/// </summary>
public interface IPatientChildbirthSubscriberService : ISingleton
{
}
