/*
 * Receives CAP messages on the Rendanix.DataSync.Tenant topics and forwards each to
 * ITenantService. Set, sync and delete are each bound to one topic in the Tenant group. For each
 * handler, CAP deserializes the body into the request type, and the base class's ExecuteAsync
 * supplies the service instance. The handler's lambda then calls that instance with the request
 * and cancellation token.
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
	/// 租户订阅服务类
	/// </summary>
	[ComponentModel.DisplayName("租户订阅服务类")]
	[ComponentModel.Description("租户订阅服务类")]
	public class TenantSubscriberService : BaseCapSubscribe<ITenantService>, ITenantSubscriberService, ISingleton
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="scopeFactory"></param>
		public TenantSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
		{
		}

        #region 写

        /// <summary>
        /// 设置租户
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Tenant:Set", Group = "Tenant")]
        [ComponentModel.Description("设置租户")]
        [Produces(typeof(SetTenantRequest))]
        public virtual Task SetAsync(SetTenantRequest request, CancellationToken cancellationToken = default)
        {
            // No checks happen here; the deserialized SetTenantRequest and the token go straight
            // to ITenantService.SetAsync. The Task is returned unawaited, so a failure reaches CAP
            // through it.
            return ExecuteAsync((service) => service.SetAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步租户
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Tenant:Sync", Group = "Tenant")]
        [ComponentModel.DisplayName("同步租户")]
        [Produces(typeof(SyncRequest<SetTenantRequest>))]
        public virtual Task SyncAsync(SyncRequest<SetTenantRequest> request, CancellationToken cancellationToken = default)
        {
            // The body is a SyncRequest wrapping SetTenantRequest, which differs from the plain
            // shape that the Tenant:Set topic expects.
            return ExecuteAsync((service) => service.SyncAsync(request, cancellationToken));
        }

        #endregion 写

        #region 删

        /// <summary>
        /// 删除租户
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Tenant:Delete", Group = "Tenant")]
        [ComponentModel.Description("删除租户")]
        [Produces(typeof(KeyTenantRequest))]
        public virtual Task DeleteAsync(KeyTenantRequest request, CancellationToken cancellationToken = default)
        {
            // Only the key request is carried for deletion. The token defaults to none when CAP
            // supplies no token.
            return ExecuteAsync((service) => service.DeleteAsync(request, cancellationToken));
        }

        #endregion 删
    }
}
