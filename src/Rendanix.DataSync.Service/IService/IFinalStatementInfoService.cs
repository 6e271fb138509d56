using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人费用结算单信息服务接口
/// </summary>
public interface IFinalStatementInfoService : ITransient
{
    /// <summary>
    /// 设置病人费用结算单信息
    /// </summary>
    Task<bool> SetAsync(SetFinalStatementInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用结算单信息费用来源
    /// </summary>
    Task<bool> SetCostsRootInAsync(SetCostsRootInRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用结算单信息同步状态
    /// </summary>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用结算单信息同步结果
    /// </summary>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人费用结算单信息未完成的任务
    /// </summary>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人费用结算单信息
    /// </summary>
    Task<bool> DeleteAsync(KeyFinalStatementInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人费用结算单信息订阅服务接口
/// </summary>
public interface IFinalStatementInfoSubscriberService : ISingleton
{
}
