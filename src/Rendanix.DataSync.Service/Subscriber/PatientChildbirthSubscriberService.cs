/*
 * Routes CAP messages on the PatientChildbirth topics to IPatientChildbirthService through the
 * base class's ExecuteAsync. All five handlers belong to the consumer group PatientChildbirth, so
 * CAP delivers each message once within that group. The class keeps no state, and each handler
 * just forwards the request and token.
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
    /// 病人分娩信息订阅服务类
    /// </summary>
    [Description("病人分娩信息订阅服务类")]
    [DisplayName("病人分娩信息订阅服务类")]
    public class PatientChildbirthSubscriberService : BaseCapSubscribe<IPatientChildbirthService>, IPatientChildbirthSubscriberService, ISingleton
    {
        /// <summary>
        /// As a singleton, the class stores no service of its own. The scope factory is passed
        /// directly to the base.
        /// </summary>
        public PatientChildbirthSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

        /// <summary>
        /// 设置病人分娩信息
        /// </summary>
        [Description("设置病人分娩信息")]
        [ProducesAttribute(typeof(SetPatientChildbirthRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientChildbirth:Set", Group = "PatientChildbirth")]
        public virtual Task SetAsync(SetPatientChildbirthRequest request, CancellationToken cancellationToken = default)
        {
            // CAP deserializes the body into SetPatientChildbirthRequest, and the delegate
            // forwards it unchanged together with the token.
            return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
        }


        /// <summary>
        /// 设置病人分娩信息同步状态
        /// </summary>
        [Description("设置病人分娩信息同步状态")]
        [ProducesAttribute(typeof(SetSyncStatusRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientChildbirth:SetSyncStatus", Group = "PatientChildbirth")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // Sync-status messages for childbirth records share the SetSyncStatusRequest type and
            // are told apart only by this topic.
            return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人分娩信息同步结果
        /// </summary>
        [DisplayName("设置病人分娩信息同步结果")]
        [ProducesAttribute(typeof(SyncResultRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientChildbirth:SetSyncResult", Group = "PatientChildbirth")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // The ExecuteAsync task is returned as is, so CAP observes whether the service call
            // completes or faults.
            return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人分娩信息未完成的任务
        /// </summary>
        [DisplayName("同步病人分娩信息未完成的任务")]
        [ProducesAttribute(typeof(DateTime?))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientChildbirth:SyncUnfinished", Group = "PatientChildbirth")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // A null date is forwarded without change, and how it is read is left to the service.
            return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
        }


        /// <summary>
        /// 删除病人分娩信息
        /// </summary>
        [Description("删除病人分娩信息")]
        [ProducesAttribute(typeof(KeyPatientChildbirthRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientChildbirth:Delete", Group = "PatientChildbirth")]
        public virtual Task DeleteAsync(KeyPatientChildbirthRequest request, CancellationToken cancellationToken = default)
        {
            // Removal uses KeyPatientChildbirthRequest, and no check is made here before the
            // service call.
            return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
        }

    }
}
