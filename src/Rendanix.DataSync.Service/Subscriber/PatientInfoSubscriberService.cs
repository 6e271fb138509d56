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
    /// 病人基础信息订阅服务类
    /// </summary>
    [Description("病人基础信息订阅服务类")]
    [DisplayName("病人基础信息订阅服务类")]
    public class PatientInfoSubscriberService : BaseCapSubscribe<IPatientInfoService>, IPatientInfoSubscriberService
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="scopeFactory"></param>
        public PatientInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
        { }

        /// <summary>
        /// 设置病人基础信息
        /// </summary>
        [Description("设置病人基础信息"), Produces(typeof(SetPatientInfoRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:Set", Group = "PatientInfo")]
        public virtual Task SetAsync(SetPatientInfoRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人基础信息性别
        /// </summary>
        [Description("设置病人基础信息性别"), Produces(typeof(SetGenderRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:SetGender", Group = "PatientInfo")]
        public virtual Task SetGenderAsync(SetGenderRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetGenderAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人基础信息证件类型
        /// </summary>
        [Description("设置病人基础信息证件类型"), Produces(typeof(SetCardTypeRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:SetCardType", Group = "PatientInfo")]
        public virtual Task SetCardTypeAsync(SetCardTypeRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetCardTypeAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人基础信息同步状态
        /// </summary>
        [Description("设置病人基础信息同步状态"), Produces(typeof(SetSyncStatusRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:SetSyncStatus", Group = "PatientInfo")]
        public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

        /// <summary>
        /// 设置病人基础信息同步结果
        /// </summary>
        [DisplayName("设置病人基础信息同步结果"), Produces(typeof(SyncResultRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:SetSyncResult", Group = "PatientInfo")]
        public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

        /// <summary>
        /// 同步病人基础信息未完成的任务
        /// </summary>
        [DisplayName("同步病人基础信息未完成的任务"), Produces(typeof(DateTime?))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:SyncUnfinished", Group = "PatientInfo")]
        public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

        /// <summary>
        /// 删除病人基础信息
        /// </summary>
        [Description("删除病人基础信息"), Produces(typeof(KeyPatientInfoRequest))]
        [CapSubscribe("Rendanix.DataSync.PatientInfo:Delete", Group = "PatientInfo")]
        public virtual Task DeleteAsync(KeyPatientInfoRequest request, CancellationToken cancellationToken = default) => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
