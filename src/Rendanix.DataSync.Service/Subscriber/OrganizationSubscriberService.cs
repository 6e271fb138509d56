/*
 * Receives CAP messages about hospital organization records and forwards each one to
 * IOrganizationService. Five topics under Rendanix.DataSync.Organization share the group
 * Organization. Each topic's handler calls the service method of the same name through a delegate
 * given to the inherited ExecuteAsync. The constructor only passes the scope factory to the base
 * class, and no handler inspects or alters its request.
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
/// 医院机构信息订阅服务类
/// </summary>
[Description("医院机构信息订阅服务类")]
[DisplayName("医院机构信息订阅服务类")]
public class OrganizationSubscriberService : BaseCapSubscribe<IOrganizationService>, IOrganizationSubscriberService, ISingleton
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public OrganizationSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory) { }

    #region 订阅操作

    #region 设置医院机构信息
	
	/// <summary>
	/// 设置医院机构信息
	/// </summary>
	[Description("设置医院机构信息")]
	[CapSubscribe("Rendanix.DataSync.Organization:Set", Group = "Organization")]
	[Produces(typeof(SetOrganizationRequest))]
    public virtual Task SetAsync(SetOrganizationRequest request, CancellationToken cancellationToken = default)
    {
		// The payload type named in the signature is what CAP binds the message body to. A
		// publisher sending a different shape on this topic does not produce a
		// SetOrganizationRequest.
		return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }
	#endregion 设置医院机构信息

	#region 设置医院机构信息同步状态
	
	/// <summary>
	/// 设置医院机构信息同步状态
	/// </summary>
	[Description("设置医院机构信息同步状态")]
	[CapSubscribe("Rendanix.DataSync.Organization:SetSyncStatus", Group = "Organization")]
	[Produces(typeof(SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
		// Only the service call lives inside the delegate. Any setup or teardown around it is the
		// base class's responsibility.
		return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }
	#endregion 设置医院机构信息同步状态

	#region 设置医院机构信息同步结果

	/// <summary>
	/// 设置医院机构信息同步结果
	/// </summary>
	[DisplayName("设置医院机构信息同步结果")]
	[CapSubscribe("Rendanix.DataSync.Organization:SetSyncResult",Group = "Organization")]
	[Produces(typeof(SyncResultRequest))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
		// The missing space after the comma in the attribute has no effect, because the topic and
		// group strings are what count.
		return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }
	#endregion 设置医院机构信息同步结果

	#region 同步医院机构信息未完成的任务

	/// <summary>
	/// 同步医院机构信息未完成的任务
	/// </summary>
	[DisplayName("同步医院机构信息未完成的任务")]
	[CapSubscribe("Rendanix.DataSync.Organization:SyncUnfinished",Group = "Organization")]
	[Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
		// A null time is forwarded as is. Any cutoff for the unfinished work is the service's
		// choice.
		return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }
	#endregion 同步医院机构信息未完成的任务

	#region 删除医院机构信息
	
	/// <summary>
	/// 删除医院机构信息
	/// </summary>
	[Description("删除医院机构信息")]
	[CapSubscribe("Rendanix.DataSync.Organization:Delete", Group = "Organization")]
	[Produces(typeof(KeyOrganizationRequest))]
    public virtual Task DeleteAsync(KeyOrganizationRequest request, CancellationToken cancellationToken = default)
    {
		// The delete key is a separate request type from the Set payload. Changing either type
		// changes what publishers must serialize for that topic.
		return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
	#endregion 删除医院机构信息

#endregion 订阅操作
}
