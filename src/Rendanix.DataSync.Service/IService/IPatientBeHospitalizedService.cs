using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DependencyInjection;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人住院信息服务接口
/// </summary>
public interface IPatientBeHospitalizedService : ITransient
{
    /// <summary>
    /// 获取病人住院信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<PatientBeHospitalizedItemResponse>> PageAsync(PagePatientBeHospitalizedRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取病人住院信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<PatientBeHospitalizedItemResponse>> GetListAsync(ListPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条病人住院信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<PatientBeHospitalizedResponse> GetAsync(KeyPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息护理级别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetNurseLevelAsync(SetNurseLevelRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息病情状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetPathosisStatusAsync(SetPathosisStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息贫困户类别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人住院信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人住院信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人住院信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人住院信息订阅服务接口
/// </summary>
public interface IPatientBeHospitalizedSubscriberService : ISingleton
{
}
