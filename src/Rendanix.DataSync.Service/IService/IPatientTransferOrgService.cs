using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DependencyInjection;
using Rendanix.Service;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人转科信息服务接口
/// </summary>
public interface IPatientTransferOrgService : ITransient, ISyncService
{
    /// <summary>
    /// 获取病人转科信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<PatientTransferOrgItemResponse>> PageAsync(PagePatientTransferOrgRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人转科信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<PatientTransferOrgItemResponse>> GetListAsync(ListPatientTransferOrgRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人转科信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<PatientTransferOrgResponse> GetAsync(KeyPatientTransferOrgRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人转科信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPatientTransferOrgRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人转科信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人转科信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人转科信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人转科信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPatientTransferOrgRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人转科信息订阅服务接口
/// </summary>
public interface IPatientTransferOrgSubscriberService : ISingleton
{
}
