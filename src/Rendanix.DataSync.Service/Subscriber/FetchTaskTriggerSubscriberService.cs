/*
 * Receives CAP messages that create, adjust, sync or delete fetch task triggers and passes each to
 * IFetchTaskTriggerService. Every handler wraps one service call in a lambda and returns the task
 * from the inherited ExecuteAsync, so the handler succeeds or fails with that task. Topics use the
 * Rendanix.DataSync.FetchTaskTrigger prefix but the consumer group FetchTask, the same group as
 * the fetch task subscriber. In CAP, topic and group together decide delivery, so both names
 * matter when publishing or moving a handler.
 */
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using Rendanix.Service;
using DotNetCore.CAP;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 抓取任务触发器订阅服务类
/// </summary>
[Description("抓取任务触发器订阅服务类"), DisplayName("抓取任务触发器订阅服务类")]
public class FetchTaskTriggerSubscriberService : BaseCapSubscribe<IFetchTaskTriggerService>, IFetchTaskTriggerSubscriberService
{
    /// <summary>
    /// Hands the scope factory to BaseCapSubscribe and stores nothing locally. Every handler
    /// depends on the base ExecuteAsync to supply IFetchTaskTriggerService. SyncAsync takes a
    /// SyncRequest wrapping SetFetchTaskTriggerRequest, the same generic shape the fetch task Sync
    /// topic uses. SetStatus and SetCronStringFormat have their own request types, so a publisher
    /// must send the payload shape named in each handler's signature.
    /// </summary>
    public FetchTaskTriggerSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    /// <summary>
    /// 设置抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置抓取任务触发器"), Produces(typeof(SetFetchTaskTriggerRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTaskTrigger:Set", Group = "FetchTask")]
    public virtual Task SetAsync(SetFetchTaskTriggerRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置抓取任务触发器Cron 表达式格式化类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置抓取任务触发器Cron 表达式格式化类型"), Produces(typeof(SetCronStringFormatRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTaskTrigger:SetCronStringFormat", Group = "FetchTask")]
    public virtual Task SetCronStringFormatAsync(SetCronStringFormatRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetCronStringFormatAsync(request, cancellationToken));

    /// <summary>
    /// 设置任务触发器启/禁用状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置任务触发器启/禁用状态"), Produces(typeof(SetStatusRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTaskTrigger:SetStatus", Group = "FetchTask")]
    public virtual Task SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetStatusAsync(request, cancellationToken));

    /// <summary>
    /// 同步抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步抓取任务触发器"), Produces(typeof(SyncRequest<SetFetchTaskTriggerRequest>))]
    [CapSubscribe("Rendanix.DataSync.FetchTaskTrigger:Sync", Group = "FetchTask")]
    public virtual Task SyncAsync(SyncRequest<SetFetchTaskTriggerRequest> request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncAsync(request, cancellationToken));

    /// <summary>
    /// 删除抓取任务触发器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除抓取任务触发器"), Produces(typeof(KeyFetchTaskTriggerRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTaskTrigger:Delete", Group = "FetchTask")]
    public virtual Task DeleteAsync(KeyFetchTaskTriggerRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
