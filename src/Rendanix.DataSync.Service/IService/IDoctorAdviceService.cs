using Furion.DependencyInjection;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人医嘱信息服务接口
/// </summary>
public interface IDoctorAdviceService : ITransient
{
    /// <summary>
    /// 获取病人医嘱信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<DoctorAdviceItemResponse>> PageAsync(PageDoctorAdviceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人医嘱信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<DoctorAdviceItemResponse>> GetListAsync(ListDoctorAdviceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人医嘱信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<DoctorAdviceResponse> GetAsync(KeyDoctorAdviceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人医嘱信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetDoctorAdviceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人医嘱信息医嘱周期类别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAdvicePeriodTypeAsync(SetAdvicePeriodTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人医嘱信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人医嘱信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人医嘱信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人医嘱信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyDoctorAdviceRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人医嘱信息订阅服务接口
/// </summary>
public interface IDoctorAdviceSubscriberService : ISingleton
{
}
