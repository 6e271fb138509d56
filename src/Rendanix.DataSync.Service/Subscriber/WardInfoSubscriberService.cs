using System.ComponentModel;
using Rendanix.DataSync.Request;
using DotNetCore.CAP;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.Model.Request;
using Rendanix.Service;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病房信息订阅服务类
/// </summary>
[Description("病房信息订阅服务类")]
[DisplayName("病房信息订阅服务类")]
public class WardInfoSubscriberService : BaseCapSubscribe<IWardInfoService>, IWardInfoSubscriberService
{
    /// <summary>
    /// 默认构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public WardInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    /// <summary>
    /// 设置病房信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病房信息")]
    [ProducesAttribute(typeof(SetWardInfoRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.WardInfo:Set", Group = nameof(WardInfo))]
    public virtual Task SetAsync(SetWardInfoRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置病房信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置病房信息同步状态")]
    [ProducesAttribute(typeof(SetSyncStatusRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.WardInfo:SetSyncStatus", Group = nameof(WardInfo))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置病房信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病房信息同步结果")]
    [ProducesAttribute(typeof(SyncResultRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.WardInfo:SetSyncResult", Group = nameof(WardInfo))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步病房信息未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步病房信息未完成的任务")]
    [ProducesAttribute(typeof(DateTime?))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.WardInfo:SyncUnfinished", Group = nameof(WardInfo))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除病房信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除病房信息")]
    [ProducesAttribute(typeof(KeyWardInfoRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.WardInfo:Delete", Group = nameof(WardInfo))]
    public virtual Task DeleteAsync(KeyWardInfoRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
