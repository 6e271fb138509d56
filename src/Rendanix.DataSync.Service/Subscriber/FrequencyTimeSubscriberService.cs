/*
 * Relays CAP messages about frequency execution time points to IFrequencyTimeService. Topics carry
 * the Rendanix.DataSync.FrequencyTime prefix and use the FrequencyTime group. Each handler returns
 * the task from the inherited ExecuteAsync, which it gives a lambda calling the same-named service
 * method. Unlike the frequency info and doctor advice subscribers, this one has no entity-specific
 * setter. It offers only Set, the sync status, result and unfinished topics, and Delete.
 */
using Rendanix.Service;
using DotNetCore.CAP;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using System.ComponentModel;
using Microsoft.AspNetCore.Mvc;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 医嘱频次执行时间节点信息订阅服务类
/// </summary>
[Description("医嘱频次执行时间节点信息订阅服务类"), DisplayName("医嘱频次执行时间节点信息订阅服务类")]
public class FrequencyTimeSubscriberService : BaseCapSubscribe<IFrequencyTimeService>, IFrequencyTimeSubscriberService
{
    /// <summary>
    /// Forwards the scope factory to BaseCapSubscribe and holds nothing else. The
    /// IFrequencyTimeService used by each handler comes only from ExecuteAsync. The SyncUnfinished
    /// payload is a bare nullable DateTime, so a publisher sends just that value rather than a
    /// request object. SetSyncStatus and SetSyncResult take the same generic request types used by
    /// the other data subscribers.
    /// </summary>
    public FrequencyTimeSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    /// <summary>
    /// 设置医嘱频次执行时间节点信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置医嘱频次执行时间节点信息"), Produces(typeof(SetFrequencyTimeRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyTime:Set", Group = "FrequencyTime")]
    public virtual Task SetAsync(SetFrequencyTimeRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置医嘱频次执行时间节点信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置医嘱频次执行时间节点信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyTime:SetSyncStatus", Group = "FrequencyTime")]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置医嘱频次执行时间节点信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置医嘱频次执行时间节点信息同步结果"), Produces(typeof(SyncResultRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyTime:SetSyncResult", Group = "FrequencyTime")]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步医嘱频次执行时间节点信息未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步医嘱频次执行时间节点信息未完成的任务"), Produces(typeof(DateTime?))]
    [CapSubscribe("Rendanix.DataSync.FrequencyTime:SyncUnfinished", Group = "FrequencyTime")]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除医嘱频次执行时间节点信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除医嘱频次执行时间节点信息"), Produces(typeof(KeyFrequencyTimeRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyTime:Delete", Group = "FrequencyTime")]
    public virtual Task DeleteAsync(KeyFrequencyTimeRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
