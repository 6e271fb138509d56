using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人费用明细信息表【独立】服务接口
/// </summary>
public interface IPatientCostsIndependentService : ITransient
{
    /// <summary>
    /// 设置病人费用明细信息表）
    /// </summary>
    Task<bool> SetAsync(SetPatientCostsIndependentRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用明细信息表）医保类型
    /// </summary>
    Task<bool> SetMedicareTypeAsync(SetMedicareTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用明细信息表）支付方式
    /// </summary>
    Task<bool> SetPaymentMethodAsync(SetPaymentMethodRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用明细信息表）同步状态
    /// </summary>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置病人费用明细信息表）同步结果
    /// </summary>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步病人费用明细信息表）未完成的任务
    /// </summary>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除病人费用明细信息表）
    /// </summary>
    Task<bool> DeleteAsync(KeyPatientCostsIndependentRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 病人费用明细信息表）订阅服务接口
/// </summary>
public interface IPatientCostsIndependentSubscriberService : ISingleton
{
}
