/*
 * Subscribes to the PatientCheckoutDetail topics on CAP and forwards each message to
 * IPatientCheckoutDetailService through the base class's ExecuteAsync. Every handler uses the
 * group PatientCheckoutDetail, which keeps these messages apart from the other entity groups and
 * lets instances within the group share the load. The class holds no state. Each method only picks
 * the service call that matches its topic.
 */
using Rendanix.Caching;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using Furion;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 病人检验明细信息订阅服务类
    /// </summary>
    [Description("病人检验明细信息订阅服务类")]
    [DisplayName("病人检验明细信息订阅服务类")]
    public class PatientCheckoutDetailSubscriberService : BaseCapSubscribe<IPatientCheckoutDetailService>, IPatientCheckoutDetailSubscriberService, ISingleton
    {
        /// <summary>
        /// Only the scope factory is taken and passed to the base. As a singleton, the class
        /// captures no service instance in its constructor.
        /// </summary>
        public PatientCheckoutDetailSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

        /// <summary>
        /// 设置病人检验明细信息
        /// </summary>
        [Description("设置病人检验明细信息")]
        [ProducesAttribute(typeof(SetPatientCheckoutDetailRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:Set", Group = "PatientCheckoutDetail")]
        public virtual Task SetAsync(SetPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
        {
            // The first parameter receives the deserialized message body. When the method is
            // called outside CAP, the default token means no cancellation is requested.
            return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
        }


        /// <summary>
        /// 设置病人检验明细信息同步状态
        /// </summary>
        [Description("设置病人检验明细信息同步状态")]
        [ProducesAttribute(typeof(SetSyncStatusRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:SetSyncStatus", Group = "PatientCheckoutDetail")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // Sync-status changes for checkout detail rows travel on their own topic and reuse the
            // shared SetSyncStatusRequest type.
            return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人检验明细信息高低标识
        /// </summary>
        [Description("设置病人检验明细信息高低标识")]
        [ProducesAttribute(typeof(SetHighLowFlagRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:SetHighLowFlag", Group = "PatientCheckoutDetail")]
        public virtual Task SetHighLowFlagAsync(SetHighLowFlagRequest request, CancellationToken cancellationToken = default)
        {
            // The high/low flag has a dedicated topic. The body must deserialize into
            // SetHighLowFlagRequest for the call to reach the service.
            return ExecuteAsync(service => service.SetHighLowFlagAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人检验明细信息同步结果
        /// </summary>
        [DisplayName("设置病人检验明细信息同步结果")]
        [ProducesAttribute(typeof(SyncResultRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:SetSyncResult", Group = "PatientCheckoutDetail")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // The returned task is the one from ExecuteAsync, so CAP sees its completion or fault
            // directly.
            return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人检验明细信息未完成的任务
        /// </summary>
        [DisplayName("同步病人检验明细信息未完成的任务")]
        [ProducesAttribute(typeof(DateTime?))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:SyncUnfinished", Group = "PatientCheckoutDetail")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // A null date in the message is forwarded unchanged to the service, which decides how
            // it limits the unfinished work.
            return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
        }


        /// <summary>
        /// 删除病人检验明细信息
        /// </summary>
        [Description("删除病人检验明细信息")]
        [ProducesAttribute(typeof(KeyPatientCheckoutDetailRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckoutDetail:Delete", Group = "PatientCheckoutDetail")]
        public virtual Task DeleteAsync(KeyPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
        {
            // Deletion is keyed by KeyPatientCheckoutDetailRequest. Nothing is checked here before
            // the service call.
            return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
        }

    }
}
