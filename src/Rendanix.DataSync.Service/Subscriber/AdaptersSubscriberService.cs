/*
 * Exposes the adapter set, sync and delete operations as CAP message subscribers on fixed topic
 * names. Each handler hands a delegate over IAdaptersService to the base ExecuteAsync and returns
 * its task. The constructor only forwards the scope factory to the base class. No Group is given
 * on these subscriptions, so they use CAP's default consumer group.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Rendanix.Service;
using Rendanix.DataSync.Request;
using DotNetCore.CAP;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 数据拉取/推送适配器订阅服务类
/// </summary>
[Description("数据拉取/推送适配器订阅服务类"), DisplayName("数据拉取/推送适配器订阅服务类")]
public class AdaptersSubscriberService: BaseCapSubscribe<IAdaptersService>,IAdaptersSubscriberService
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public AdaptersSubscriberService(IServiceScopeFactory scopeFactory)
        : base(scopeFactory)
    {
    }

    /// <summary>
    /// 设置数据拉取/推送适配器
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.Adapters:Set")]
    [Description("设置数据拉取/推送适配器")]
    [Produces(typeof(Request.SetAdaptersRequest))]
    public virtual Task SetAsync(Request.SetAdaptersRequest request, CancellationToken cancellationToken = default)
    {
        // The payload is passed unchanged along with the cancellation token.
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步数据拉取/推送适配器
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.Adapters:Sync")]
    [DisplayName("同步数据拉取/推送适配器")]
    [Produces(typeof(Rendanix.Model.Request.SyncRequest<Request.SetAdaptersRequest>))]
    public virtual Task SyncAsync(Rendanix.Model.Request.SyncRequest<Request.SetAdaptersRequest> request, CancellationToken cancellationToken = default)
    {
        // Unlike Set, this topic carries a SyncRequest wrapper around SetAdaptersRequest rather
        // than the bare request.
        return ExecuteAsync(service => service.SyncAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除数据拉取/推送适配器
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.Adapters:Delete")]
    [Description("删除数据拉取/推送适配器")]
    [Produces(typeof(Request.KeyAdaptersRequest))]
    public virtual Task DeleteAsync(Request.KeyAdaptersRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
