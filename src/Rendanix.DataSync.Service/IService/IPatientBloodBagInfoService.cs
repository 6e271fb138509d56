using Furion.DependencyInjection;
using Rendanix.Service;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人血袋排台信息服务接口
/// </summary>
public interface IPatientBloodBagInfoService : ITransient, ISyncService
{
    /// <summary>
    /// 获取病人血袋排台信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<PatientBloodBagInfoItemResponse>> PageAsync(PagePatientBloodBagInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人血袋排台信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<PatientBloodBagInfoItemResponse>> GetListAsync(ListPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人血袋排台信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<PatientBloodBagInfoResponse> GetAsync(KeyPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息血液种类
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetBloodKindAsync(SetBloodKindRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息血型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetBloodTypeAsync(SetBloodTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息输血途径
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetBloodWayAsync(SetBloodWayRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人血袋排台信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人血袋排台信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人血袋排台信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人血袋排台信息订阅服务接口
/// </summary>
public interface IPatientBloodBagInfoSubscriberService : ISingleton
{
}
