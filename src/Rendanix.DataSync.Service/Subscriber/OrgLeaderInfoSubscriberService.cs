/*
 * Receives CAP messages about organization leader records and forwards each one to
 * IOrgLeaderInfoService through the inherited ExecuteAsync. Six topics under
 * Rendanix.DataSync.OrgLeaderInfo, all in the group OrgLeaderInfo, map one-to-one onto service
 * methods of the same name, including SetUserType for the operator type. No handler validates or
 * transforms its payload. Each handler only builds a delegate, and the base class, given the scope
 * factory by the constructor, supplies the service it runs against.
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
/// 机构负责人信息订阅服务类
/// </summary>
[Description("机构负责人信息订阅服务类")]
[DisplayName("机构负责人信息订阅服务类")]
public class OrgLeaderInfoSubscriberService : BaseCapSubscribe<IOrgLeaderInfoService>, IOrgLeaderInfoSubscriberService, ISingleton
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public OrgLeaderInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    #region 订阅操作

    #region 设置机构负责人信息
	
	/// <summary>
	/// 设置机构负责人信息
	/// </summary>
	[Description("设置机构负责人信息")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:Set", Group = "OrgLeaderInfo")]
	[Produces(typeof(SetOrgLeaderInfoRequest))]
    public virtual Task SetAsync(SetOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
    {
		// The lambda closes over request and cancellationToken, so the service runs with exactly
		// the payload and token this handler received. Nothing is copied or mapped first.
		return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }
	#endregion 设置机构负责人信息

	#region 设置机构负责人信息操作员类型
	
	/// <summary>
	/// 设置机构负责人信息操作员类型
	/// </summary>
	[Description("设置机构负责人信息操作员类型")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:SetUserType", Group = "OrgLeaderInfo")]
	[Produces(typeof(SetUserTypeRequest))]
    public virtual Task SetUserTypeAsync(SetUserTypeRequest request, CancellationToken cancellationToken = default)
    {
		// A publisher must send a SetUserTypeRequest on the SetUserType topic for the change to
		// arrive here. The operator type it carries is applied by the service, not by this
		// handler.
		return ExecuteAsync(service => service.SetUserTypeAsync(request, cancellationToken));
    }
	#endregion 设置机构负责人信息操作员类型

	#region 设置机构负责人信息同步状态
	
	/// <summary>
	/// 设置机构负责人信息同步状态
	/// </summary>
	[Description("设置机构负责人信息同步状态")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:SetSyncStatus", Group = "OrgLeaderInfo")]
	[Produces(typeof(SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
		// SetSyncStatusRequest is the same type the other subscriber classes take. Which record it
		// targets and what status is written are therefore worked out inside the service.
		return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }
	#endregion 设置机构负责人信息同步状态

	#region 设置机构负责人信息同步结果

	/// <summary>
	/// 设置机构负责人信息同步结果
	/// </summary>
	[DisplayName("设置机构负责人信息同步结果")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:SetSyncResult", Group = "OrgLeaderInfo")]
	[Produces(typeof(SyncResultRequest))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
		// Returning the task directly, without async/await, adds no extra state machine. The
		// outcome of ExecuteAsync's task is passed to CAP unchanged.
		return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }
	#endregion 设置机构负责人信息同步结果

	#region 同步机构负责人信息未完成的任务

	/// <summary>
	/// 同步机构负责人信息未完成的任务
	/// </summary>
	[DisplayName("同步机构负责人信息未完成的任务")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:SyncUnfinished", Group = "OrgLeaderInfo")]
	[Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
		// A null request goes straight through to SyncUnfinishedAsync. No default time is filled
		// in at this level.
		return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }
	#endregion 同步机构负责人信息未完成的任务

	#region 删除机构负责人信息
	
	/// <summary>
	/// 删除机构负责人信息
	/// </summary>
	[Description("删除机构负责人信息")]
	[CapSubscribe("Rendanix.DataSync.OrgLeaderInfo:Delete", Group = "OrgLeaderInfo")]
	[Produces(typeof(KeyOrgLeaderInfoRequest))]
    public virtual Task DeleteAsync(KeyOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
    {
		// Delete takes KeyOrgLeaderInfoRequest rather than the Set payload, so a publisher only
		// needs to send what that key type holds.
		return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
	#endregion 删除机构负责人信息

#endregion 订阅操作
}
