/*
 * Receives CAP messages about patient hospitalization records and forwards each one to
 * IPatientBeHospitalizedService. Eight topics under Rendanix.DataSync.PatientBeHospitalized, all
 * in the group PatientBeHospitalized, map one-to-one onto service methods of the same name.
 * Besides the full Set, three topics each update a single aspect of a stay: nurse level, pathosis
 * status and patient type. Every handler builds one delegate for the inherited ExecuteAsync. The
 * base class, given the scope factory by the constructor, supplies the service instance that the
 * delegate calls.
 */
using System.ComponentModel;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;
using Rendanix.Service;
using DotNetCore.CAP;
using Furion.DependencyInjection;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Yitter.IdGenerator;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人住院信息订阅服务类
/// </summary>
[Description("病人住院信息订阅服务类")]
[DisplayName("病人住院信息订阅服务类")]
public class PatientBeHospitalizedSubscriberService : BaseCapSubscribe<IPatientBeHospitalizedService>, IPatientBeHospitalizedSubscriberService, ISingleton
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public PatientBeHospitalizedSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    #region 订阅操作

    #region 设置病人住院信息
	
	/// <summary>
	/// 设置病人住院信息
	/// </summary>
	[Description("设置病人住院信息")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:Set", Group = "PatientBeHospitalized")]
	[Produces(typeof(SetPatientBeHospitalizedRequest))]
    public virtual Task SetAsync(SetPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
    {
		// SetPatientBeHospitalizedRequest carries the full record, while the three narrower topics
		// below carry their own request types. A publisher therefore chooses the topic by how much
		// of the record it is changing.
		return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息

	#region 设置病人住院信息护理级别
	
	/// <summary>
	/// 设置病人住院信息护理级别
	/// </summary>
	[Description("设置病人住院信息护理级别")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SetNurseLevel", Group = "PatientBeHospitalized")]
	[Produces(typeof(SetNurseLevelRequest))]
    public virtual Task SetNurseLevelAsync(SetNurseLevelRequest request, CancellationToken cancellationToken = default)
    {
		// Only a SetNurseLevelRequest reaches SetNurseLevelAsync. How the level is stored is
		// decided by the service.
		return ExecuteAsync(service => service.SetNurseLevelAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息护理级别

	#region 设置病人住院信息病情状态
	
	/// <summary>
	/// 设置病人住院信息病情状态
	/// </summary>
	[Description("设置病人住院信息病情状态")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SetPathosisStatus", Group = "PatientBeHospitalized")]
	[Produces(typeof(SetPathosisStatusRequest))]
    public virtual Task SetPathosisStatusAsync(SetPathosisStatusRequest request, CancellationToken cancellationToken = default)
    {
		// Like the other single-field setters, this one passes its request through without
		// touching it. Its ordering relative to a full Set message on a different topic is not
		// coordinated here.
		return ExecuteAsync(service => service.SetPathosisStatusAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息病情状态

	#region 设置病人住院信息贫困户类别
	
	/// <summary>
	/// 设置病人住院信息贫困户类别
	/// </summary>
	[Description("设置病人住院信息贫困户类别")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SetPatientType", Group = "PatientBeHospitalized")]
	[Produces(typeof(SetPatientTypeRequest))]
    public virtual Task SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default)
    {
		// The topic suffix is SetPatientType, matching the method and request names. Publishers
		// must use that exact string.
		return ExecuteAsync(service => service.SetPatientTypeAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息贫困户类别

	#region 设置病人住院信息同步状态
	
	/// <summary>
	/// 设置病人住院信息同步状态
	/// </summary>
	[Description("设置病人住院信息同步状态")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SetSyncStatus", Group = "PatientBeHospitalized")]
	[Produces(typeof(SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
		// The shared SetSyncStatusRequest shape lets the same publisher code target this entity by
		// changing only the topic prefix.
		return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息同步状态

	#region 设置病人住院信息同步结果

	/// <summary>
	/// 设置病人住院信息同步结果
	/// </summary>
	[DisplayName("设置病人住院信息同步结果")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SetSyncResult", Group = "PatientBeHospitalized")]
	[Produces(typeof(SyncResultRequest))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
		// Returning ExecuteAsync's task directly means CAP waits on the service call itself. The
		// handler returns before its own work is done only if that task is still pending.
		return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }
	#endregion 设置病人住院信息同步结果

	#region 同步病人住院信息未完成的任务

	/// <summary>
	/// 同步病人住院信息未完成的任务
	/// </summary>
	[DisplayName("同步病人住院信息未完成的任务")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:SyncUnfinished", Group = "PatientBeHospitalized")]
	[Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
		// A null request is handed to SyncUnfinishedAsync unchanged.
		return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }
	#endregion 同步病人住院信息未完成的任务

	#region 删除病人住院信息
	
	/// <summary>
	/// 删除病人住院信息
	/// </summary>
	[Description("删除病人住院信息")]
	[CapSubscribe("Rendanix.DataSync.PatientBeHospitalized:Delete", Group = "PatientBeHospitalized")]
	[Produces(typeof(KeyPatientBeHospitalizedRequest))]
    public virtual Task DeleteAsync(KeyPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
    {
		// Deletion is keyed by KeyPatientBeHospitalizedRequest. Because this topic shares the
		// class's group, each delete message is processed by one instance within that group.
		return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
	#endregion 删除病人住院信息

#endregion 订阅操作
}
