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
    /// 病人手术记录信息订阅服务类
    /// </summary>
    [Description("病人手术记录信息订阅服务类")]
    [DisplayName("病人手术记录信息订阅服务类")]
    public class PatientOperationSubscriberService : BaseCapSubscribe<IPatientOperationService>, IPatientOperationSubscriberService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="scopeFactory"></param>
        public PatientOperationSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
        { }

        /// <summary>
        /// 设置病人手术记录信息
        /// </summary>
        [Description("设置病人手术记录信息"), Produces(typeof(SetPatientOperationRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOperation:Set", Group = "PatientOperation")]
        public virtual Task SetAsync(SetPatientOperationRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人手术记录信息同步状态
        /// </summary>
        [Description("设置病人手术记录信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOperation:SetSyncStatus", Group = "PatientOperation")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人手术记录信息同步结果
        /// </summary>
        [DisplayName("设置病人手术记录信息同步结果"), Produces(typeof(SyncResultRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOperation:SetSyncResult", Group = "PatientOperation")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

        /// <summary>
        /// 同步病人手术记录信息未完成的任务
        /// </summary>
        [DisplayName("同步病人手术记录信息未完成的任务"), Produces(typeof(DateTime?))]
        [CapSubscribe("Rendanix.DataSync.PatientOperation:SyncUnfinished", Group = "PatientOperation")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

        /// <summary>
        /// 删除病人手术记录信息
        /// </summary>
        [Description("删除病人手术记录信息"), Produces(typeof(KeyPatientOperationRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientOperation:Delete", Group = "PatientOperation")]
        public virtual Task DeleteAsync(KeyPatientOperationRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
