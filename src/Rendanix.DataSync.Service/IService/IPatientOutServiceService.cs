using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DependencyInjection;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人门诊信息服务接口
/// </summary>
public interface IPatientOutServiceService : ITransient
{
    /// <summary>
    /// 获取病人门诊信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<PatientOutServiceItemResponse>> PageAsync(PagePatientOutServiceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人门诊信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<PatientOutServiceItemResponse>> GetListAsync(ListPatientOutServiceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人门诊信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<PatientOutServiceResponse> GetAsync(KeyPatientOutServiceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人门诊信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPatientOutServiceRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人门诊信息贫困户类别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人门诊信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人门诊信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人门诊信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人门诊信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPatientOutServiceRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人门诊信息订阅服务接口
/// </summary>
public interface IPatientOutServiceSubscriberService : ISingleton
{
}
