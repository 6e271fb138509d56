/*
 * Receives CAP messages on the Rendanix.DataSync.TenantPlatform topics and hands each to
 * ITenantPlatformService. Each handler's attribute ties it to one topic in the TenantPlatform
 * group, and CAP deserializes the message body into the handler's request type. The handler then
 * gives ExecuteAsync a lambda, and the base class supplies the service instance that the lambda
 * calls. Besides set, sync and delete of the tenant-platform relation, a separate topic switches
 * the relation between enabled and disabled. The class holds only the scope factory passed to its
 * base.
 */
using System.Threading;
using System.Threading.Tasks;

using CAP = DotNetCore.CAP;
using ComponentModel = System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using Mapster;

using Rendanix.Model;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using Rendanix.Service;
using Microsoft.Extensions.DependencyInjection;
using Furion.DependencyInjection;
using Rendanix.DataSync.Response;
using Microsoft.AspNetCore.Mvc;

namespace Rendanix.DataSync.Service
{
	/// <summary>
	/// 租户平台关系订阅服务类
	/// </summary>
	[ComponentModel.DisplayName("租户平台关系订阅服务类")]
	[ComponentModel.Description("租户平台关系订阅服务类")]
	public class TenantPlatformSubscriberService : BaseCapSubscribe<ITenantPlatformService>, ITenantPlatformSubscriberService, ISingleton
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="scopeFactory"></param>
		public TenantPlatformSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
		{
		}

        #region 写

        /// <summary>
        /// 设置租户平台关系
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.TenantPlatform:Set", Group = "TenantPlatform")]
        [ComponentModel.Description("设置租户平台关系")]
        [Produces(typeof(SetTenantPlatformRequest))]
        public virtual Task SetAsync(SetTenantPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // The request and cancellation token go to SetAsync unchanged. The Task is returned
            // directly, so completion and any exception surface to CAP.
            return ExecuteAsync((service) => service.SetAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置租户平台启/禁用状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.TenantPlatform:SetStatus", Group = "TenantPlatform")]
        [ComponentModel.Description("设置租户平台启/禁用状态")]
        [Produces(typeof(SetStatusRequest))]
        public virtual Task SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default)
        {
            // This topic carries only a SetStatusRequest, so enabling or disabling a relation does
            // not require sending the whole SetTenantPlatformRequest.
            return ExecuteAsync((service) => service.SetStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步租户平台关系
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.TenantPlatform:Sync", Group = "TenantPlatform")]
        [ComponentModel.DisplayName("同步租户平台关系")]
        [Produces(typeof(SyncRequest<SetTenantPlatformRequest>))]
        public virtual Task SyncAsync(SyncRequest<SetTenantPlatformRequest> request, CancellationToken cancellationToken = default)
        {
            // Publishers on TenantPlatform:Sync must wrap the relation data in SyncRequest; this
            // handler does not accept a bare SetTenantPlatformRequest.
            return ExecuteAsync((service) => service.SyncAsync(request, cancellationToken));
        }

        #endregion 写

        #region 删

        /// <summary>
        /// 删除租户平台关系
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.TenantPlatform:Delete", Group = "TenantPlatform")]
        [ComponentModel.Description("删除租户平台关系")]
        [Produces(typeof(KeyTenantPlatformRequest))]
        public virtual Task DeleteAsync(KeyTenantPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // Deletion is keyed by KeyTenantPlatformRequest alone; whatever that request holds
            // reaches DeleteAsync exactly as CAP deserialized it.
            return ExecuteAsync((service) => service.DeleteAsync(request, cancellationToken));
        }

        #endregion 删
    }
}
