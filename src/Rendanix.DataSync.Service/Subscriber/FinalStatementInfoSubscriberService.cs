using Rendanix.Service;
using DotNetCore.CAP;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using System.ComponentModel;
using Microsoft.AspNetCore.Mvc;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人费用结算单信息订阅服务类
/// </summary>
[Description("病人费用结算单信息订阅服务类"), DisplayName("病人费用结算单信息订阅服务类")]
public class FinalStatementInfoSubscriberService : BaseCapSubscribe<IFinalStatementInfoService>, IFinalStatementInfoSubscriberService
{
    /// <summary>
    /// Passes the scope factory to BaseCapSubscribe and keeps no state. The handlers take their
    /// IFinalStatementInfoService only through ExecuteAsync. SetSyncStatus and SetSyncResult reuse
    /// the generic SetSyncStatusRequest and SyncResultRequest types, while SetCostsRootIn and
    /// Delete have request types of their own. SyncUnfinished receives a bare nullable DateTime
    /// rather than a request object, so its message body is that value alone. Each Produces
    /// attribute names the same type as the handler's payload parameter, keeping that metadata in
    /// step with the signature.
    /// </summary>
    public FinalStatementInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    /// <summary>
    /// 设置病人费用结算单信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人费用结算单信息"), Produces(typeof(SetFinalStatementInfoRequest))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:Set", Group = "FinalStatementInfo")]
    public virtual Task SetAsync(SetFinalStatementInfoRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人费用结算单信息费用来源
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人费用结算单信息费用来源"), Produces(typeof(SetCostsRootInRequest))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:SetCostsRootIn", Group = "FinalStatementInfo")]
    public virtual Task SetCostsRootInAsync(SetCostsRootInRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetCostsRootInAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人费用结算单信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人费用结算单信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:SetSyncStatus", Group = "FinalStatementInfo")]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人费用结算单信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用结算单信息同步结果"), Produces(typeof(SyncResultRequest))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:SetSyncResult", Group = "FinalStatementInfo")]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步病人费用结算单信息未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步病人费用结算单信息未完成的任务"), Produces(typeof(DateTime?))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:SyncUnfinished", Group = "FinalStatementInfo")]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除病人费用结算单信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除病人费用结算单信息"), Produces(typeof(KeyFinalStatementInfoRequest))]
    [CapSubscribe("Rendanix.DataSync.FinalStatementInfo:Delete", Group = "FinalStatementInfo")]
    public virtual Task DeleteAsync(KeyFinalStatementInfoRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
