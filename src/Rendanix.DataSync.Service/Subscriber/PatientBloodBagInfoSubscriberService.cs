/*
 * Receives CAP messages on the PatientBloodBagInfo topics and hands each one to the matching
 * method of IPatientBloodBagInfoService. All handlers share the consumer group
 * PatientBloodBagInfo, so within that group CAP gives each message to one consumer. A different
 * group subscribed to the same topic gets its own copy. Every handler wraps its call in a delegate
 * for the base class's ExecuteAsync, and the class keeps no fields of its own. CAP deserializes
 * the message body into the first parameter and supplies the token.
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
    /// 病人血袋排台信息订阅服务类
    /// </summary>
    [Description("病人血袋排台信息订阅服务类")]
    [DisplayName("病人血袋排台信息订阅服务类")]
    public class PatientBloodBagInfoSubscriberService : BaseCapSubscribe<IPatientBloodBagInfoService>, IPatientBloodBagInfoSubscriberService, ISingleton
    {
        /// <summary>
        /// The class is registered as a singleton through ISingleton. Its constructor takes only
        /// the IServiceScopeFactory and passes it straight to the base, so no service instance is
        /// captured here.
        /// </summary>
        public PatientBloodBagInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

        /// <summary>
        /// 设置病人血袋排台信息
        /// </summary>
        [Description("设置病人血袋排台信息")]
        [ProducesAttribute(typeof(SetPatientBloodBagInfoRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:Set", Group = "PatientBloodBagInfo")]
        public virtual Task SetAsync(SetPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
        {
            // Publishers must use this topic string exactly; if it is renamed, their messages no
            // longer reach this group. The request and token go into the delegate unchanged.
            return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
        }


        /// <summary>
        /// 设置病人血袋排台信息同步状态
        /// </summary>
        [Description("设置病人血袋排台信息同步状态")]
        [ProducesAttribute(typeof(SetSyncStatusRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SetSyncStatus", Group = "PatientBloodBagInfo")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // The task from ExecuteAsync is returned, not awaited, so any fault in it reaches CAP
            // directly as a failed consume.
            return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人血袋排台信息血液种类
        /// </summary>
        [Description("设置病人血袋排台信息血液种类")]
        [ProducesAttribute(typeof(SetBloodKindRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SetBloodKind", Group = "PatientBloodBagInfo")]
        public virtual Task SetBloodKindAsync(SetBloodKindRequest request, CancellationToken cancellationToken = default)
        {
            // Blood-kind changes have their own topic, so the topic name alone picks this service
            // method. The body must deserialize into SetBloodKindRequest.
            return ExecuteAsync(service => service.SetBloodKindAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人血袋排台信息血型
        /// </summary>
        [Description("设置病人血袋排台信息血型")]
        [ProducesAttribute(typeof(SetBloodTypeRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SetBloodType", Group = "PatientBloodBagInfo")]
        public virtual Task SetBloodTypeAsync(SetBloodTypeRequest request, CancellationToken cancellationToken = default)
        {
            // Routed the same way as the blood-kind handler, but on the SetBloodType topic and
            // with a SetBloodTypeRequest body.
            return ExecuteAsync(service => service.SetBloodTypeAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人血袋排台信息输血途径
        /// </summary>
        [Description("设置病人血袋排台信息输血途径")]
        [ProducesAttribute(typeof(SetBloodWayRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SetBloodWay", Group = "PatientBloodBagInfo")]
        public virtual Task SetBloodWayAsync(SetBloodWayRequest request, CancellationToken cancellationToken = default)
        {
            // Transfusion-route updates arrive on their own topic and are forwarded without any
            // check in this class.
            return ExecuteAsync(service => service.SetBloodWayAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人血袋排台信息同步结果
        /// </summary>
        [DisplayName("设置病人血袋排台信息同步结果")]
        [ProducesAttribute(typeof(SyncResultRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SetSyncResult", Group = "PatientBloodBagInfo")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // SyncResultRequest is also used by the other subscribers shown here. The topic, not
            // the payload type, sends this one to the blood-bag service.
            return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人血袋排台信息未完成的任务
        /// </summary>
        [DisplayName("同步病人血袋排台信息未完成的任务")]
        [ProducesAttribute(typeof(DateTime?))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:SyncUnfinished", Group = "PatientBloodBagInfo")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // The payload is a nullable DateTime. A null value is passed on as is, and the
            // service's SyncUnfinishedAsync decides what null means.
            return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
        }


        /// <summary>
        /// 删除病人血袋排台信息
        /// </summary>
        [Description("删除病人血袋排台信息")]
        [ProducesAttribute(typeof(KeyPatientBloodBagInfoRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientBloodBagInfo:Delete", Group = "PatientBloodBagInfo")]
        public virtual Task DeleteAsync(KeyPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
        {
            // This handler does no lookup of its own, so the service's DeleteAsync decides how a
            // key with no matching record is handled.
            return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
        }

    }
}
