/*
 * Handles CAP messages for fetch tasks in two ways. The Set, Sync and Delete topics are passed
 * straight to IFetchTaskService through the inherited ExecuteAsync. The FetchChildren topic does
 * not use the base class; it creates its own DI scope, resolves the adapter type named in the
 * message, loads the message's connection settings into that adapter and runs it for the given id.
 * Every topic uses the consumer group FetchTask, which FetchTaskTriggerSubscriberService also
 * uses.
 */
using Rendanix.DataSync.Request;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using DotNetCore.CAP;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 抓取任务订阅服务类
/// </summary>
[Description("抓取任务订阅服务类"), DisplayName("抓取任务订阅服务类")]
public class FetchTaskSubscriberService : BaseCapSubscribe<IFetchTaskService>, IFetchTaskSubscriberService
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public FetchTaskSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
        // Kept in a field of this class because FetchChildrenAsync creates scopes itself rather
        // than going through ExecuteAsync.
        this.scopeFactory = scopeFactory;
    }

    #region 基础服务

    /// <summary>
    /// 设置抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置抓取任务"), Produces(typeof(SetFetchTaskRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTask:Set", Group = "FetchTask")]
    public virtual Task SetAsync(SetFetchTaskRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 同步抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步抓取任务"), Produces(typeof(SyncRequest<SetFetchTaskRequest>))]
    [CapSubscribe("Rendanix.DataSync.FetchTask:Sync", Group = "FetchTask")]
    public virtual Task SyncAsync(SyncRequest<SetFetchTaskRequest> request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.SyncAsync(request, cancellationToken));

    /// <summary>
    /// 删除抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除抓取任务"), Produces(typeof(KeyFetchTaskRequest))]
    [CapSubscribe("Rendanix.DataSync.FetchTask:Delete", Group = "FetchTask")]
    public virtual Task DeleteAsync(KeyFetchTaskRequest request, CancellationToken cancellationToken = default) =>
        ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));

    #endregion

    #region 获取子任务服务

    /// <summary>
    /// Read only by FetchChildrenAsync and set once in the constructor.
    /// </summary>
    private readonly IServiceScopeFactory scopeFactory;

    /// <summary>
    /// 获取子任务
    /// </summary>
    /// <param name="message"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [CapSubscribe("Rendanix.DataSync.FetchTask:FetchChildren", Group = "FetchTask")]
    public virtual async Task FetchChildrenAsync(FetchChildrenMessage message, CancellationToken cancellationToken = default)
    {
        // The scope is disposed when the method exits, on success or on any throw, which releases
        // the adapter and whatever it resolved from this scope.
        using var scope = scopeFactory.CreateScope();

        var type = message.AdapterType;
        // A message without an adapter type cannot be routed to any adapter, so it fails here
        // instead of reaching GetService with null.
        if (type == null) throw new TypeAccessException();

        // GetService returns null for a type that is not registered, and the cast then leaves
        // null. A registered type that does not implement IFetchChildrenAdapter throws
        // InvalidCastException instead.
        var service = (IFetchChildrenAdapter)scope.ServiceProvider.GetService(type);
        // When no adapter is registered, the method returns normally, so the message completes
        // without any work being done.
        if (service != null)
        {
            // The tenant and connection settings must be set before ExecuteAsync, because the
            // adapter receives only the task id from the message.
            service.TenantId = message.TenantId;
            service.BaseUri = message.BaseUri;
            service.ProviderName = message.ProviderName;
            service.AppKey = message.AppKey;
            service.AppSecret = message.AppSecret;
            // A false result is turned into a thrown fetch_children_failure error, so the
            // consumption fails instead of finishing quietly.
            if (!await service.ExecuteAsync(message.Id, cancellationToken))
                throw Oops.Oh(ErrorCode.fetch_children_failure);
        }
    }

    #endregion
}
