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
    /// 病人门诊信息订阅服务类
    /// </summary>
    [Description("病人门诊信息订阅服务类")]
    [DisplayName("病人门诊信息订阅服务类")]
    public class PatientOutServiceSubscriberService : BaseCapSubscribe<IPatientOutServiceService>, IPatientOutServiceSubscriberService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="scopeFactory"></param>
        public PatientOutServiceSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
        { }

        /// <summary>
        /// 设置病人门诊信息
        /// </summary>
        [Description("设置病人门诊信息"), Produces(typeof(SetPatientOutServiceRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:Set", Group = "PatientOut")]
        public virtual Task SetAsync(SetPatientOutServiceRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人门诊信息贫困户类别
        /// </summary>
        [Description("设置病人门诊信息贫困户类别"), Produces(typeof(SetPatientTypeRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:SetPatientType", Group = "PatientOut")]
        public virtual Task SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetPatientTypeAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人门诊信息同步状态
        /// </summary>
        [Description("设置病人门诊信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:SetSyncStatus", Group = "PatientOut")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人门诊信息同步结果
        /// </summary>
        [DisplayName("设置病人门诊信息同步结果"), Produces(typeof(SyncResultRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:SetSyncResult", Group = "PatientOut")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

        /// <summary>
        /// 同步病人门诊信息未完成的任务
        /// </summary>
        [DisplayName("同步病人门诊信息未完成的任务"), Produces(typeof(DateTime?))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:SyncUnfinished", Group = "PatientOut")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

        /// <summary>
        /// 删除病人门诊信息
        /// </summary>
        [Description("删除病人门诊信息"), Produces(typeof(KeyPatientOutServiceRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOutService:Delete", Group = "PatientOut")]
        public virtual Task DeleteAsync(KeyPatientOutServiceRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
