/*
 * Subscribes to bed-info topics and forwards each message to the matching IBedInfoService method
 * through the base ExecuteAsync. These cover set, bed status, sync status, sync result,
 * unfinished-sync and delete. Every subscription names the group "BedInfo". Under CAP's grouping,
 * each message on these topics is delivered once to that group instead of once per subscriber
 * instance. The constructor only passes the scope factory to the base class, and no handler adds
 * logic of its own.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Rendanix.Service;
using Rendanix.DataSync.Request;
using DotNetCore.CAP;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 床位信息订阅服务类
/// </summary>
[Description("床位信息订阅服务类"), DisplayName("床位信息订阅服务类")]
public class BedInfoSubscriberService: BaseCapSubscribe<IBedInfoService>,IBedInfoSubscriberService
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public BedInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    /// <summary>
    /// 设置床位信息
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:Set", Group = "BedInfo")]
    [Description("设置床位信息")]
    [Produces(typeof(Request.SetBedInfoRequest))]
    public virtual Task SetAsync(Request.SetBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SetAsync(request, cancellationToken));
    }

    /// <summary>
    /// 设置床位信息床位状态
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:SetBedStatus", Group = "BedInfo")]
    [Description("设置床位信息床位状态")]
    [Produces(typeof(Rendanix.Model.Request.SetBedStatusRequest))]
    public virtual Task SetBedStatusAsync(Rendanix.Model.Request.SetBedStatusRequest request, CancellationToken cancellationToken = default)
    {
        // The bed status request type comes from the shared model namespace rather than the
        // DataSync request namespace.
        return ExecuteAsync(service => service.SetBedStatusAsync(request, cancellationToken));
    }

    /// <summary>
    /// 设置床位信息同步状态
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:SetSyncStatus", Group = "BedInfo")]
    [Description("设置床位信息同步状态")]
    [Produces(typeof(Rendanix.Model.Request.SetSyncStatusRequest))]
    public virtual Task SetSyncStatusAsync(Rendanix.Model.Request.SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        return ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));
    }

    /// <summary>
    /// 设置床位信息同步结果
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:SetSyncResult", Group = "BedInfo")]
    [DisplayName("设置床位信息同步结果")]
    [Produces(typeof(Rendanix.Model.Request.SyncResultRequest))]
    public virtual Task SetSyncResultAsync(Rendanix.Model.Request.SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        // This is the kind of topic a sync publisher names as its ResultEventId, as
        // WardInfoService does for wards.
        return ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));
    }

    /// <summary>
    /// 同步床位信息未完成的任务
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:SyncUnfinished", Group = "BedInfo")]
    [DisplayName("同步床位信息未完成的任务")]
    [Produces(typeof(DateTime?))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
    {
        // The payload is a bare nullable DateTime, forwarded unchanged as the cut-off for
        // unfinished rows.
        return ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));
    }

    /// <summary>
    /// 删除床位信息
    /// </summary>
    [CapSubscribe("Rendanix.DataSync.BedInfo:Delete", Group = "BedInfo")]
    [Description("删除床位信息")]
    [Produces(typeof(Request.KeyBedInfoRequest))]
    public virtual Task DeleteAsync(Request.KeyBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        // The key request is forwarded as is, so how a missing row is handled rests with the
        // service.
        return ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
    }
}
