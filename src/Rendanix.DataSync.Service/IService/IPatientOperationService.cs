using Furion.DependencyInjection;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人手术记录信息服务接口
/// </summary>
public interface IPatientOperationService : ITransient
{
    /// <summary>
    /// 获取病人手术记录信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<PatientOperationItemResponse>> PageAsync(PagePatientOperationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人手术记录信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<PatientOperationItemResponse>> GetListAsync(ListPatientOperationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人手术记录信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<PatientOperationResponse> GetAsync(KeyPatientOperationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人手术记录信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetPatientOperationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人手术记录信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人手术记录信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人手术记录信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人手术记录信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyPatientOperationRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人手术记录信息订阅服务接口
/// </summary>
public interface IPatientOperationSubscriberService : ISingleton
{
}
