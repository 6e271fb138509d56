/*
 * Receives CAP messages about links between organizations and operators and forwards each one to
 * IOrgUserRelationService. Five topics under Rendanix.DataSync.OrgUserRelation, all in the group
 * OrgUserRelation, map one-to-one onto service methods with the same names. Each handler only
 * wraps its call in a delegate for the inherited ExecuteAsync. Beyond what the base class keeps
 * from the scope factory, the singleton stores nothing.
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
/// 机构与操作员关系信息订阅服务类
/// </summary>
[Description("机构与操作员关系信息订阅服务类")]
[DisplayName("机构与操作员关系信息订阅服务类")]
public class OrgUserRelationSubscriberService : BaseCapSubscribe<IOrgUserRelationService>, IOrgUserRelationSubscriberService, ISingleton
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public OrgUserRelationSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    #region 订阅操作

    #region 设置机构与操作员关系信息
	
	/// <summary>
	/// 设置机构与操作员关系信息
	/// </summary>
	[Description("设置机构与操作员关系信息")]
	[CapSubscribe("Rendanix.DataSync.OrgUserRelation:Set", Group = "OrgUserRelation")]
	[Produces(typeof(SetOrgUserRelationRequest))]
    public virtual Task SetAsync(SetOrgUserRelationRequest request, CancellationToken cancellationToken = default)
    {
		// The whole relation arrives as SetOrgUserRelationRequest. What happens to a relation that
		// already exists is decided inside SetAsync.
		return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }
	#endregion 设置机构与操作员关系信息

	#region 设置机构与操作员关系信息同步状态
	
	/// <summary>
	/// 设置机构与操作员关系信息同步状态
	/// </summary>
	[Description("设置机构与操作员关系信息同步状态")]
	[CapSubscribe("Rendanix.DataSync.OrgUserRelation:SetSyncStatus", Group = "OrgUserRelation")]
	[Produces(typeof(SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
		// cancellationToken defaults to CancellationToken.None when no token is passed. Whichever
		// token arrives is handed on to the service.
		return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }
	#endregion 设置机构与操作员关系信息同步状态

	#region 设置机构与操作员关系信息同步结果

	/// <summary>
	/// 设置机构与操作员关系信息同步结果
	/// </summary>
	[DisplayName("设置机构与操作员关系信息同步结果")]
	[CapSubscribe("Rendanix.DataSync.OrgUserRelation:SetSyncResult", Group = "OrgUserRelation")]
	[Produces(typeof(SyncResultRequest))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
		// This handler carries only DisplayName, not Description. The CAP binding comes from
		// CapSubscribe alone, so the metadata attributes do not affect delivery.
		return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }
	#endregion 设置机构与操作员关系信息同步结果

	#region 同步机构与操作员关系信息未完成的任务

	/// <summary>
	/// 同步机构与操作员关系信息未完成的任务
	/// </summary>
	[DisplayName("同步机构与操作员关系信息未完成的任务")]
	[CapSubscribe("Rendanix.DataSync.OrgUserRelation:SyncUnfinished", Group = "OrgUserRelation")]
	[Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
		// Passing null keeps the argument null all the way to SyncUnfinishedAsync.
		return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }
	#endregion 同步机构与操作员关系信息未完成的任务

	#region 删除机构与操作员关系信息
	
	/// <summary>
	/// 删除机构与操作员关系信息
	/// </summary>
	[Description("删除机构与操作员关系信息")]
	[CapSubscribe("Rendanix.DataSync.OrgUserRelation:Delete", Group = "OrgUserRelation")]
	[Produces(typeof(KeyOrgUserRelationRequest))]
    public virtual Task DeleteAsync(KeyOrgUserRelationRequest request, CancellationToken cancellationToken = default)
    {
		// The group name is the same for every topic in this class. When several instances run,
		// they split these messages among themselves instead of each receiving a copy.
		return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
	#endregion 删除机构与操作员关系信息

#endregion 订阅操作
}
