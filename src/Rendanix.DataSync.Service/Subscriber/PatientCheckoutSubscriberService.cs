/*
 * Listens on the PatientCheckout CAP topics and forwards each message to IPatientCheckoutService.
 * All handlers share the consumer group PatientCheckout, so CAP hands each message to one consumer
 * in that group. Each handler builds a delegate around one service call and returns the task that
 * the base class's ExecuteAsync produces. The class itself holds no fields.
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
    /// 病人检验信息订阅服务类
    /// </summary>
    [Description("病人检验信息订阅服务类")]
    [DisplayName("病人检验信息订阅服务类")]
    public class PatientCheckoutSubscriberService : BaseCapSubscribe<IPatientCheckoutService>, IPatientCheckoutSubscriberService, ISingleton
    {
        /// <summary>
        /// The constructor takes no service directly. Only the scope factory goes to the base, as
        /// the class is a singleton registered through ISingleton.
        /// </summary>
        public PatientCheckoutSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

        /// <summary>
        /// 设置病人检验信息
        /// </summary>
        [Description("设置病人检验信息")]
        [ProducesAttribute(typeof(SetPatientCheckoutRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:Set", Group = "PatientCheckout")]
        public virtual Task SetAsync(SetPatientCheckoutRequest request, CancellationToken cancellationToken = default)
        {
            // Publishers must name this topic exactly, including the PatientCheckout prefix and
            // the Set suffix.
            return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
        }


        /// <summary>
        /// 设置病人检验信息检查报告文件数据方式
        /// </summary>
        [Description("设置病人检验信息检查报告文件数据方式")]
        [ProducesAttribute(typeof(SetReportFileTypeRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:SetReportFileType", Group = "PatientCheckout")]
        public virtual Task SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default)
        {
            // The report-file data mode has its own topic. A SetReportFileTypeRequest body is
            // passed on untouched.
            return ExecuteAsync(service => service.SetReportFileTypeAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人检验信息同步状态
        /// </summary>
        [Description("设置病人检验信息同步状态")]
        [ProducesAttribute(typeof(SetSyncStatusRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:SetSyncStatus", Group = "PatientCheckout")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // The payload type SetSyncStatusRequest is shared with the other entities, and the
            // topic routes it to the checkout service.
            return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人检验信息同步结果
        /// </summary>
        [DisplayName("设置病人检验信息同步结果")]
        [ProducesAttribute(typeof(SyncResultRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:SetSyncResult", Group = "PatientCheckout")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // Because the task is returned without an await, a fault in the service call surfaces
            // to CAP as a failed consume.
            return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人检验信息未完成的任务
        /// </summary>
        [DisplayName("同步病人检验信息未完成的任务")]
        [ProducesAttribute(typeof(DateTime?))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:SyncUnfinished", Group = "PatientCheckout")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // The nullable date reaches the service as sent, null included.
            return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
        }


        /// <summary>
        /// 删除病人检验信息
        /// </summary>
        [Description("删除病人检验信息")]
        [ProducesAttribute(typeof(KeyPatientCheckoutRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCheckout:Delete", Group = "PatientCheckout")]
        public virtual Task DeleteAsync(KeyPatientCheckoutRequest request, CancellationToken cancellationToken = default)
        {
            // The handler does no existence check. The service's DeleteAsync decides what an
            // unknown key does.
            return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
        }

    }
}
