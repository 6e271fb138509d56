using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using Furion.DependencyInjection;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人基础信息服务接口
/// </summary>
public interface IPatientInfoService : ITransient
{
    /// <summary>
    /// 设置病人基础信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPatientInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人基础信息性别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetGenderAsync(SetGenderRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人基础信息证件类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetCardTypeAsync(SetCardTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人基础信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人基础信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人基础信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人基础信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPatientInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人基础信息订阅服务接口
/// </summary>
public interface IPatientInfoSubscriberService : ISingleton
{
}
