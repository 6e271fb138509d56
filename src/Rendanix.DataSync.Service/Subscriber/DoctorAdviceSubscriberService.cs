/*
 * Receives CAP messages about patient doctor advice records and hands each one to
 * IDoctorAdviceService. Every handler is bound by CapSubscribe to one topic under the
 * Rendanix.DataSync.DoctorAdvice prefix, and CAP deserializes the message body into the handler's
 * first parameter before calling it. Each handler builds a lambda for the matching service method
 * and passes it to the inherited ExecuteAsync. It returns that task without awaiting it, so the
 * task's outcome is the handler's outcome. The handlers keep no state and impose no order among
 * the topics. SyncUnfinished carries only a nullable DateTime, so a null payload reaches the
 * service as null.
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
/// 病人医嘱信息订阅服务类
/// </summary>
[Description("病人医嘱信息订阅服务类"), DisplayName("病人医嘱信息订阅服务类")]
public class DoctorAdviceSubscriberService : BaseCapSubscribe<IDoctorAdviceService>, IDoctorAdviceSubscriberService
{
    /// <summary>
    /// Only forwards the scope factory to BaseCapSubscribe; this subscriber has no fields of its
    /// own. Handlers reach IDoctorAdviceService solely through the inherited ExecuteAsync, so any
    /// change in how that service is obtained belongs in the base class. Every attribute here uses
    /// the consumer group literal IDoctorAdvice. In CAP, subscribers in the same group share a
    /// topic's messages, so each message is consumed once per group, while different groups each
    /// receive their own copy. Renaming the group on one handler therefore changes which consumers
    /// share delivery of that topic.
    /// </summary>
    public DoctorAdviceSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    /// <summary>
    /// 设置病人医嘱信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人医嘱信息"), Produces(typeof(SetDoctorAdviceRequest))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:Set", Group = "IDoctorAdvice")]
    public virtual Task SetAsync(SetDoctorAdviceRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人医嘱信息医嘱周期类别
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人医嘱信息医嘱周期类别"), Produces(typeof(SetAdvicePeriodTypeRequest))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:SetAdvicePeriodType", Group = "IDoctorAdvice")]
    public virtual Task SetAdvicePeriodTypeAsync(SetAdvicePeriodTypeRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAdvicePeriodTypeAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人医嘱信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病人医嘱信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:SetSyncStatus", Group = "IDoctorAdvice")]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置病人医嘱信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人医嘱信息同步结果"), Produces(typeof(SyncResultRequest))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:SetSyncResult", Group = "IDoctorAdvice")]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步病人医嘱信息未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步病人医嘱信息未完成的任务"), Produces(typeof(DateTime?))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:SyncUnfinished", Group = "IDoctorAdvice")]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除病人医嘱信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除病人医嘱信息"), Produces(typeof(KeyDoctorAdviceRequest))]
    [CapSubscribe("Rendanix.DataSync.DoctorAdvice:Delete", Group = "IDoctorAdvice")]
    public virtual Task DeleteAsync(KeyDoctorAdviceRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
