/*
 * Receives CAP messages on the PatientCostsDetail topics and hands each one to
 * IPatientCostsDetailService. All handlers share the consumer group PatientCostsDetail: within it
 * CAP delivers a message to one consumer, while other groups on the same topic get their own
 * copies. Each method wraps one service call in a delegate for the base class's ExecuteAsync and
 * returns that task. No fields are declared here.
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
    /// 病人费用明细信息订阅服务类
    /// </summary>
    [Description("病人费用明细信息订阅服务类")]
    [DisplayName("病人费用明细信息订阅服务类")]
    public class PatientCostsDetailSubscriberService : BaseCapSubscribe<IPatientCostsDetailService>, IPatientCostsDetailSubscriberService, ISingleton
    {
        /// <summary>
        /// Only the IServiceScopeFactory is accepted, and it goes straight to the base. The
        /// singleton captures no cost service instance.
        /// </summary>
        public PatientCostsDetailSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

        /// <summary>
        /// 设置病人费用明细信息
        /// </summary>
        [Description("设置病人费用明细信息")]
        [ProducesAttribute(typeof(SetPatientCostsDetailRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:Set", Group = "PatientCostsDetail")]
        public virtual Task SetAsync(SetPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
        {
            // The topic string must match the publishers' name exactly, or their messages go
            // unconsumed by this group.
            return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
        }


        /// <summary>
        /// 设置病人费用明细信息医保类型
        /// </summary>
        [Description("设置病人费用明细信息医保类型")]
        [ProducesAttribute(typeof(SetMedicareTypeRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:SetMedicareType", Group = "PatientCostsDetail")]
        public virtual Task SetMedicareTypeAsync(SetMedicareTypeRequest request, CancellationToken cancellationToken = default)
        {
            // The medicare type is updated through its own topic. The SetMedicareTypeRequest body
            // is forwarded with no checks here.
            return ExecuteAsync(service => service.SetMedicareTypeAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人费用明细信息费用来源
        /// </summary>
        [Description("设置病人费用明细信息费用来源")]
        [ProducesAttribute(typeof(SetCostsRootInRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:SetCostsRootIn", Group = "PatientCostsDetail")]
        public virtual Task SetCostsRootInAsync(SetCostsRootInRequest request, CancellationToken cancellationToken = default)
        {
            // The cost source has a dedicated topic, so publishers pick this service method by
            // topic name alone.
            return ExecuteAsync(service => service.SetCostsRootInAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人费用明细信息同步状态
        /// </summary>
        [Description("设置病人费用明细信息同步状态")]
        [ProducesAttribute(typeof(SetSyncStatusRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:SetSyncStatus", Group = "PatientCostsDetail")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            // SetSyncStatusRequest is shared across entities, and this topic is what sends it to
            // the cost-detail service.
            return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
        }

        /// <summary>
        /// 设置病人费用明细信息同步结果
        /// </summary>
        [DisplayName("设置病人费用明细信息同步结果")]
        [ProducesAttribute(typeof(SyncResultRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:SetSyncResult", Group = "PatientCostsDetail")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            // The task from ExecuteAsync is returned without an await, so a fault in it reaches
            // CAP as a failed consume.
            return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
        }

        /// <summary>
        /// 同步病人费用明细信息未完成的任务
        /// </summary>
        [DisplayName("同步病人费用明细信息未完成的任务")]
        [ProducesAttribute(typeof(DateTime?))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:SyncUnfinished", Group = "PatientCostsDetail")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        {
            // The nullable date goes to the service as sent. A null value is not replaced with a
            // default here.
            return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
        }


        /// <summary>
        /// 删除病人费用明细信息
        /// </summary>
        [Description("删除病人费用明细信息")]
        [ProducesAttribute(typeof(KeyPatientCostsDetailRequest))]
        [DotNetCore.CAP.CapSubscribe("Rendanix.DataSync.PatientCostsDetail:Delete", Group = "PatientCostsDetail")]
        public virtual Task DeleteAsync(KeyPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
        {
            // The delete is keyed by KeyPatientCostsDetailRequest. How a missing record is treated
            // is left to the service's DeleteAsync.
            return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
        }

    }
}
