/*
 * Receives CAP messages on the Rendanix.DataSync.PatientTransferOrg topics and forwards each one
 * to IPatientTransferOrgService through ExecuteAsync from BaseCapSubscribe, which hands the
 * service to the lambda. Each handler captures its payload and cancellation token in that lambda
 * and returns the resulting task. The class holds no fields. Because it is marked ISingleton it is
 * registered once, while the service reaches each call through ExecuteAsync. All handlers share
 * the group PatientTransferOrg.
 */
using System;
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
	/// 病人转科信息订阅服务类
	/// </summary>
	[ComponentModel.DisplayName("病人转科信息订阅服务类")]
	[ComponentModel.Description("病人转科信息订阅服务类")]
	public class PatientTransferOrgSubscriberService : BaseCapSubscribe<IPatientTransferOrgService>, IPatientTransferOrgSubscriberService, ISingleton
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="scopeFactory"></param>
		public PatientTransferOrgSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
		{
		}

        #region 写

        /// <summary>
        /// 设置病人转科信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.PatientTransferOrg:Set", Group = "PatientTransferOrg")]
        [ComponentModel.Description("设置病人转科信息")]
        [Produces(typeof(SetPatientTransferOrgRequest))]
        public virtual Task SetAsync(SetPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            // The SetPatientTransferOrgRequest body is passed unchanged to the service. The
            // Produces attribute only names the payload type and does not change how CAP binds the
            // message to the parameter.
            return ExecuteAsync((service) => service.SetAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人转科信息同步状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.PatientTransferOrg:SetSyncStatus", Group = "PatientTransferOrg")]
        [ComponentModel.Description("设置病人转科信息同步状态")]
        [Produces(typeof(Model.Request.SetSyncStatusRequest))]
        public virtual Task SetSyncStatusAsync(Model.Request.SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // Transfer sync-status messages reuse the shared Model.Request.SetSyncStatusRequest
            // type, so their payload has the same shape as the surgery-stage SetSyncStatus topic.
            return ExecuteAsync((service) => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人转科信息同步结果
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.PatientTransferOrg:SetSyncResult", Group = "PatientTransferOrg")]
        [ComponentModel.DisplayName("设置病人转科信息同步结果")]
        [Produces(typeof(Model.Request.SyncResultRequest))]
        public virtual Task SetSyncResultAsync(Model.Request.SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // Nothing is validated here. The SyncResultRequest, whether null or not, reaches the
            // service as CAP deserialized it.
            return ExecuteAsync((service) => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人转科信息未完成的任务
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.PatientTransferOrg:SyncUnfinished", Group = "PatientTransferOrg")]
        [ComponentModel.DisplayName("同步病人转科信息未完成的任务")]
        [Produces(typeof(DateTime?))]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // The nullable DateTime body is forwarded as it is. A message without a date arrives
            // as null, and the service's SyncUnfinishedAsync decides how to treat it.
            return ExecuteAsync((service) => service.SyncUnfinishedAsync(request, cancellationToken));
        }

        #endregion 写

        #region 删

        /// <summary>
        /// 删除病人转科信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [CAP.CapSubscribe("Rendanix.DataSync.PatientTransferOrg:Delete", Group = "PatientTransferOrg")]
        [ComponentModel.Description("删除病人转科信息")]
        [Produces(typeof(KeyPatientTransferOrgRequest))]
        public virtual Task DeleteAsync(KeyPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            // This is the only handler in the 删 region. It forwards the
            // KeyPatientTransferOrgRequest key and the captured cancellation token to DeleteAsync.
            return ExecuteAsync((service) => service.DeleteAsync(request, cancellationToken));
        }

        #endregion 删
    }
}
