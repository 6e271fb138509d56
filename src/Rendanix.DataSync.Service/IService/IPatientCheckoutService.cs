using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DependencyInjection;
using Rendanix.Service;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人检验信息服务接口
/// </summary>
public interface IPatientCheckoutService : ITransient, ISyncService
{
    /// <summary>
    /// 获取病人检验信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<PatientCheckoutItemResponse>> PageAsync(PagePatientCheckoutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人检验信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<PatientCheckoutItemResponse>> GetListAsync(ListPatientCheckoutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人检验信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<PatientCheckoutResponse> GetAsync(KeyPatientCheckoutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检验信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPatientCheckoutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检验信息检查报告文件数据方式
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检验信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人检验信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人检验信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人检验信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPatientCheckoutRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人检验信息订阅服务接口
/// </summary>
public interface IPatientCheckoutSubscriberService : ISingleton
{
}
