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
    /// 病人检查信息订阅服务类
    /// </summary>
    [Description("病人检查信息订阅服务类")]
    [DisplayName("病人检查信息订阅服务类")]
    public class PatientInspectionSubscriberService : BaseCapSubscribe<IPatientInspectionService>, IPatientInspectionSubscriberService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="scopeFactory"></param>
        public PatientInspectionSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
        { }

        /// <summary>
        /// 设置病人检查信息
        /// </summary>
        [Description("设置病人检查信息"), Produces(typeof(SetPatientInspectionRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:Set", Group = "PatientInspection")]
        public virtual Task SetAsync(SetPatientInspectionRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人检查信息检查报告文件数据方式
        /// </summary>
        [Description("设置病人检查信息检查报告文件数据方式"), Produces(typeof(SetReportFileTypeRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:SetReportFileType", Group = "PatientInspection")]
        public virtual Task SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetReportFileTypeAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人检查信息同步状态
        /// </summary>
        [Description("设置病人检查信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:SetSyncStatus", Group = "PatientInspection")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人检查信息同步结果
        /// </summary>
        [DisplayName("设置病人检查信息同步结果"), Produces(typeof(SyncResultRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:SetSyncResult", Group = "PatientInspection")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

        /// <summary>
        /// 同步病人检查信息未完成的任务
        /// </summary>
        [DisplayName("同步病人检查信息未完成的任务"), Produces(typeof(DateTime?))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:SyncUnfinished", Group = "PatientInspection")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

        /// <summary>
        /// 删除病人检查信息
        /// </summary>
        [Description("删除病人检查信息"), Produces(typeof(KeyPatientInspectionRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInspection:Delete", Group = "PatientInspection")]
        public virtual Task DeleteAsync(KeyPatientInspectionRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
