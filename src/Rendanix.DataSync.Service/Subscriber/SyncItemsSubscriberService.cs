/*
 * Receives CAP messages published on the Rendanix.DataSync.SyncItems topics and forwards each to
 * ISyncItemsService through the base class's ExecuteAsync, which supplies the service instance to
 * the lambda. CAP deserializes each message body into the handler's request type. The handler
 * passes that request on with the cancellation token and returns the resulting Task. Besides set,
 * sync and delete, one extra topic updates only the business platform identifier. All four
 * subscriptions use the group SyncItems, so each message is handled once within that group, while
 * other groups each receive their own copy.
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
using Yitter.IdGenerator;

namespace Rendanix.DataSync.Service
{
	/// <summary>
	/// 同步项订阅服务类
	/// </summary>
	[ComponentModel.DisplayName("同步项订阅服务类")]
	[ComponentModel.Description("同步项订阅服务类")]
	public class SyncItemsSubscriberService : BaseCapSubscribe<ISyncItemsService>, ISyncItemsSubscriberService, ISingleton
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="scopeFactory"></param>
		public SyncItemsSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
		{
		}

        #region 写

        /// <summary>
        /// 设置同步项
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.SyncItems:Set", Group = "SyncItems")]
        [ComponentModel.Description("设置同步项")]
        [Produces(typeof(SetSyncItemsRequest))]
        public virtual Task SetAsync(SetSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            // The request and token are captured by the lambda and passed through untouched. Any
            // validation or mapping therefore happens inside ISyncItemsService.SetAsync.
            return ExecuteAsync((service) => service.SetAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步同步项
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.SyncItems:Sync", Group = "SyncItems")]
        [ComponentModel.DisplayName("同步同步项")]
        [Produces(typeof(SyncRequest<SetSyncItemsRequest>))]
        public virtual Task SyncAsync(SyncRequest<SetSyncItemsRequest> request, CancellationToken cancellationToken = default)
        {
            // The body must be a SyncRequest wrapping SetSyncItemsRequest; a message sent in the
            // plain SetSyncItemsRequest shape belongs on the Set topic instead.
            return ExecuteAsync((service) => service.SyncAsync(request, cancellationToken));
        }

        #endregion 写

        #region 删

        /// <summary>
        /// 删除同步项
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.SyncItems:Delete", Group = "SyncItems")]
        [ComponentModel.Description("删除同步项")]
        [Produces(typeof(KeySyncItemsRequest))]
        public virtual Task DeleteAsync(KeySyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            // The returned Task carries any failure from the service back to CAP, because nothing
            // here catches or awaits it.
            return ExecuteAsync((service) => service.DeleteAsync(request, cancellationToken));
        }

        #endregion 删

        #region 特写

        /// <summary>
        /// 设置业务平台唯一标识
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.SyncItems:SetBusinessId", Group = "SyncItems")]
        [ComponentModel.Description("设置业务平台唯一标识")]
        [Produces(typeof(SetBusinessIdRequest))]
        public virtual Task SetBusinessIdAsync(SetBusinessIdRequest request, CancellationToken cancellationToken = default)
        {
            // This topic carries a SetBusinessIdRequest rather than the full item request, so a
            // publisher can change the business platform identifier without resending the rest of
            // the item.
            return ExecuteAsync((service) => service.SetBusinessIdAsync(request, cancellationToken));
        }

        #endregion 特写
    }
}
