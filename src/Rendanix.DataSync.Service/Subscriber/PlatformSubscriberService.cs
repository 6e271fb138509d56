/*
 * Receives CAP messages published on the Rendanix.DataSync.Platform topics and hands each one to
 * IPlatformService. Every handler works the same way: its CapSubscribe attribute binds it to one
 * topic, CAP deserializes the message body into the request parameter, and the handler passes a
 * lambda to the base class's ExecuteAsync, which supplies the service instance. The lambda
 * forwards the request and token unchanged. The class keeps no state beyond the scope factory
 * given to the base. All four subscriptions share the group PatientTransferOrg, so each message
 * goes to one consumer in that group.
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
	/// 第三方平台订阅服务类
	/// </summary>
	[ComponentModel.DisplayName("第三方平台订阅服务类")]
	[ComponentModel.Description("第三方平台订阅服务类")]
	public class PlatformSubscriberService : BaseCapSubscribe<IPlatformService>, IPlatformSubscriberService, ISingleton
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="scopeFactory"></param>
		public PlatformSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
		{
		}

        #region 写

        /// <summary>
        /// 设置第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Platform:Set", Group = "PatientTransferOrg")]
        [ComponentModel.Description("设置第三方平台")]
        [Produces(typeof(SetPlatformRequest))]
        public virtual Task SetAsync(SetPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // The Task from ExecuteAsync is returned rather than awaited, so a fault raised by the
            // service reaches CAP through that Task and not on this stack frame.
            return ExecuteAsync((service) => service.SetAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置第三方平台采集方式
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Platform:SetCollectMethod", Group = "PatientTransferOrg")]
        [ComponentModel.Description("设置第三方平台采集方式")]
        [Produces(typeof(Model.Request.SetCollectMethodRequest))]
        public virtual Task SetCollectMethodAsync(SetCollectMethodRequest request, CancellationToken cancellationToken = default)
        {
            // This handler makes no checks of its own; the request reaches SetCollectMethodAsync
            // exactly as CAP deserialized it from the Platform:SetCollectMethod message.
            return ExecuteAsync((service) => service.SetCollectMethodAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Platform:Sync", Group = "PatientTransferOrg")]
        [ComponentModel.DisplayName("同步第三方平台")]
        [Produces(typeof(SyncRequest<SetPlatformRequest>))]
        public virtual Task SyncAsync(SyncRequest<SetPlatformRequest> request, CancellationToken cancellationToken = default)
        {
            // The payload here is a SyncRequest wrapping SetPlatformRequest, so publishers on
            // Platform:Sync must send that wrapper shape rather than the bare request that
            // Platform:Set takes.
            return ExecuteAsync((service) => service.SyncAsync(request, cancellationToken));
        }

        #endregion 写

        #region 删

        /// <summary>
        /// 删除第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.Platform:Delete", Group = "PatientTransferOrg")]
        [ComponentModel.Description("删除第三方平台")]
        [Produces(typeof(KeyPlatformRequest))]
        public virtual Task DeleteAsync(KeyPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // Delete receives only the key request, not the full platform data; the token
            // forwarded is the one CAP passes in, or none when the default applies.
            return ExecuteAsync((service) => service.DeleteAsync(request, cancellationToken));
        }

        #endregion 删
    }
}
