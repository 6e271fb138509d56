using Furion.DependencyInjection;
using Rendanix.Service;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人手术排台信息服务接口
/// </summary>
public interface IPatientSurgeryStageService : ITransient, ISyncService
{
    /// <summary>
    /// 设置病人手术排台信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetAsync(SetPatientSurgeryStageRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人手术排台信息麻醉方式
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetNarcosisTypeAsync(SetNarcosisTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人手术排台信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人手术排台信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消任务Token</param>
    Task<bool> DeleteAsync(KeyPatientSurgeryStageRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人手术排台信息订阅服务接口
/// </summary>
public interface IPatientSurgeryStageSubscriberService : ISingleton
{
}
