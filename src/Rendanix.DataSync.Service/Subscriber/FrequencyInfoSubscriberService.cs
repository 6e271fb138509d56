/*
 * Turns CAP messages about doctor-advice frequency records into calls on IFrequencyInfoService.
 * Each method subscribes to a topic with the Rendanix.DataSync.FrequencyInfo prefix in the
 * FrequencyInfo group. It wraps the matching service method in a lambda for the inherited
 * ExecuteAsync and returns the resulting task, so success or failure comes from that task alone.
 * Apart from the common Set, sync and Delete topics, this entity has a SetFreqIntervalUnit topic
 * with its own request type. The handlers share no state and can be called in any order.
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
/// 医嘱频次信息订阅服务类
/// </summary>
[Description("医嘱频次信息订阅服务类"), DisplayName("医嘱频次信息订阅服务类")]
public class FrequencyInfoSubscriberService : BaseCapSubscribe<IFrequencyInfoService>, IFrequencyInfoSubscriberService
{
    /// <summary>
    /// Only hands the scope factory to BaseCapSubscribe; this class adds no fields and no setup.
    /// Since handlers reach IFrequencyInfoService only through ExecuteAsync, adding a topic means
    /// adding one more attributed method that calls the matching service method the same way. The
    /// topic string and group must match the publisher's names exactly. CAP routes by topic, and
    /// within one group each message is delivered to only one subscriber.
    /// </summary>
    public FrequencyInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    /// <summary>
    /// 设置医嘱频次信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置医嘱频次信息"), Produces(typeof(SetFrequencyInfoRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:Set", Group = "FrequencyInfo")]
    public virtual Task SetAsync(SetFrequencyInfoRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置医嘱频次信息频次周期单位
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置医嘱频次信息频次周期单位"), Produces(typeof(SetFreqIntervalUnitRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:SetFreqIntervalUnit", Group = "FrequencyInfo")]
    public virtual Task SetFreqIntervalUnitAsync(SetFreqIntervalUnitRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetFreqIntervalUnitAsync(request, cancellationToken));

    /// <summary>
    /// 设置医嘱频次信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置医嘱频次信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:SetSyncStatus", Group = "FrequencyInfo")]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置医嘱频次信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置医嘱频次信息同步结果"), Produces(typeof(SyncResultRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:SetSyncResult", Group = "FrequencyInfo")]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步医嘱频次信息未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步医嘱频次信息未完成的任务"), Produces(typeof(DateTime?))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:SyncUnfinished", Group = "FrequencyInfo")]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除医嘱频次信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除医嘱频次信息"), Produces(typeof(KeyFrequencyInfoRequest))]
    [CapSubscribe("Rendanix.DataSync.FrequencyInfo:Delete", Group = "FrequencyInfo")]
    public virtual Task DeleteAsync(KeyFrequencyInfoRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
