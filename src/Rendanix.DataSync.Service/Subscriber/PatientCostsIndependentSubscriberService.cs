using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using Rendanix.Service;
using DotNetCore.CAP;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 病人费用明细信息表）订阅服务类
    /// </summary>
    [Description("病人费用明细信息表）订阅服务类")]
    [DisplayName("病人费用明细信息表）订阅服务类")]
    public class PatientCostsIndependentSubscriberService : BaseCapSubscribe<IPatientCostsIndependentService>, IPatientCostsIndependentSubscriberService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="scopeFactory"></param>
        public PatientCostsIndependentSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
        { }

        /// <summary>
        /// 设置病人费用明细信息表）
        /// </summary>
        [Description("设置病人费用明细信息表）"), Produces(typeof(SetPatientCostsIndependentRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:Set", Group = "PatientCostsIndependent")]
        public virtual Task SetAsync(SetPatientCostsIndependentRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人费用明细信息表）医保类型
        /// </summary>
        [Description("设置病人费用明细信息表）医保类型"), Produces(typeof(SetMedicareTypeRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:SetMedicareType", Group = "PatientCostsIndependent")]
        public virtual Task SetMedicareTypeAsync(SetMedicareTypeRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetMedicareTypeAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人费用明细信息表）支付方式
        /// </summary>
        [Description("设置病人费用明细信息表）支付方式"), Produces(typeof(SetPaymentMethodRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:SetPaymentMethod", Group = "PatientCostsIndependent")]
        public virtual Task SetPaymentMethodAsync(SetPaymentMethodRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetPaymentMethodAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人费用明细信息表）同步状态
        /// </summary>
        [Description("设置病人费用明细信息表）同步状态"), Produces(typeof(SetSyncStatusRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:SetSyncStatus", Group = "PatientCostsIndependent")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人费用明细信息表）同步结果
        /// </summary>
        [DisplayName("设置病人费用明细信息表）同步结果"), Produces(typeof(SyncResultRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:SetSyncResult", Group = "PatientCostsIndependent")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

        /// <summary>
        /// 同步病人费用明细信息表）未完成的任务
        /// </summary>
        [DisplayName("同步病人费用明细信息表）未完成的任务"), Produces(typeof(DateTime?))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:SyncUnfinished", Group = "PatientCostsIndependent")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

        /// <summary>
        /// 删除病人费用明细信息表）
        /// </summary>
        [Description("删除病人费用明细信息表）"), Produces(typeof(KeyPatientCostsIndependentRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientCostsIndependent:Delete", Group = "PatientCostsIndependent")]
        public virtual Task DeleteAsync(KeyPatientCostsIndependentRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
