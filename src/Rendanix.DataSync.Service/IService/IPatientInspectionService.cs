using Furion.DependencyInjection;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人检查信息服务接口
/// </summary>
public interface IPatientInspectionService : ITransient
{
    /// <summary>
    /// 获取病人检查信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IPagedList<PatientInspectionItemResponse>> PageAsync(PagePatientInspectionRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人检查信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<IEnumerable<PatientInspectionItemResponse>> GetListAsync(ListPatientInspectionRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人检查信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<PatientInspectionResponse> GetAsync(KeyPatientInspectionRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检查信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetPatientInspectionRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检查信息检查报告文件数据方式
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检查信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检查信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人检查信息未完成的任务
    /// </summary>
    /// <param name="dateTime">筛选的时间点</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人检查信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyPatientInspectionRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人检查信息订阅服务接口
/// </summary>
public interface IPatientInspectionSubscriberService : ISingleton
{
}
