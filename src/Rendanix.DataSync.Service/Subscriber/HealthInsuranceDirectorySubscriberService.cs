/*
 * Receives CAP messages about health insurance reimbursement directory entries and hands each one
 * to IHealthInsuranceDirectoryService. Every handler is bound to a topic under
 * Rendanix.DataSync.HealthInsuranceDirectory in the consumer group HealthInsuranceDirectory. Its
 * whole body is one delegate passed to the inherited ExecuteAsync, which supplies the service
 * instance the delegate calls. The class keeps no state of its own, because the scope factory from
 * the constructor goes straight to the base class.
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
/// 医保报销目录信息订阅服务类
/// </summary>
[Description("医保报销目录信息订阅服务类")]
[DisplayName("医保报销目录信息订阅服务类")]
public class HealthInsuranceDirectorySubscriberService : BaseCapSubscribe<IHealthInsuranceDirectoryService>, IHealthInsuranceDirectorySubscriberService, ISingleton
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public HealthInsuranceDirectorySubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    #region 订阅操作

    #region 设置医保报销目录信息
	
	/// <summary>
	/// 设置医保报销目录信息
	/// </summary>
	[Description("设置医保报销目录信息")]
	[CapSubscribe("Rendanix.DataSync.HealthInsuranceDirectory:Set", Group = "HealthInsuranceDirectory")]
	[Produces(typeof(SetHealthInsuranceDirectoryRequest))]
    public virtual Task SetAsync(SetHealthInsuranceDirectoryRequest request, CancellationToken cancellationToken = default)
    {
		// CAP deserializes the message body into request before calling this. The task from
		// ExecuteAsync is returned without being awaited, so whatever that task ends with is what
		// CAP records for the message.
		return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }
	#endregion 设置医保报销目录信息

	#region 设置医保报销目录信息同步状态
	
	/// <summary>
	/// 设置医保报销目录信息同步状态
	/// </summary>
	[Description("设置医保报销目录信息同步状态")]
	[CapSubscribe("Rendanix.DataSync.HealthInsuranceDirectory:SetSyncStatus", Group = "HealthInsuranceDirectory")]
	[Produces(typeof(SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
		// The topic string must match the publisher's exactly, including the suffix after the
		// colon. Renaming it stops delivery of any message published under the old name.
		return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }
	#endregion 设置医保报销目录信息同步状态

	#region 设置医保报销目录信息同步结果

	/// <summary>
	/// 设置医保报销目录信息同步结果
	/// </summary>
	[DisplayName("设置医保报销目录信息同步结果")]
	[CapSubscribe("Rendanix.DataSync.HealthInsuranceDirectory:SetSyncResult", Group = "HealthInsuranceDirectory")]
	[Produces(typeof(SyncResultRequest))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
		// request is forwarded exactly as received. Nothing here checks it or maps it before the
		// service sees it.
		return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }
	#endregion 设置医保报销目录信息同步结果

	#region 同步医保报销目录信息未完成的任务

	/// <summary>
	/// 同步医保报销目录信息未完成的任务
	/// </summary>
	[DisplayName("同步医保报销目录信息未完成的任务")]
	[CapSubscribe("Rendanix.DataSync.HealthInsuranceDirectory:SyncUnfinished", Group = "HealthInsuranceDirectory")]
	[Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
		// request may be null and is passed on unchanged. What a missing time means for choosing
		// which unfinished tasks to sync is decided by the service.
		return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }
	#endregion 同步医保报销目录信息未完成的任务

	#region 删除医保报销目录信息
	
	/// <summary>
	/// 删除医保报销目录信息
	/// </summary>
	[Description("删除医保报销目录信息")]
	[CapSubscribe("Rendanix.DataSync.HealthInsuranceDirectory:Delete", Group = "HealthInsuranceDirectory")]
	[Produces(typeof(KeyHealthInsuranceDirectoryRequest))]
    public virtual Task DeleteAsync(KeyHealthInsuranceDirectoryRequest request, CancellationToken cancellationToken = default)
    {
		// All handlers in this class share one group. Within that group each Delete message is
		// consumed once, while a different group subscribed to the same topic would get its own
		// copy.
		return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
	#endregion 删除医保报销目录信息

#endregion 订阅操作
}
