using System.ComponentModel;
using Rendanix.DataSync.Request;
using DotNetCore.CAP;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.Model.Request;
using Rendanix.Service;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 操作员用户订阅服务类
/// </summary>
[Description("操作员用户订阅服务类")]
[DisplayName("操作员用户订阅服务类")]
public class UserInfoSubscriberService : BaseCapSubscribe<IUserInfoService>, IUserInfoSubscriberService
{
    /// <summary>
    /// 默认构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    public UserInfoSubscriberService(IServiceScopeFactory scopeFactory) : base(scopeFactory)
    {
    }

    /// <summary>
    /// 设置操作员用户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户")]
    [ProducesAttribute(typeof(SetUserInfoRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:Set", Group = nameof(UserInfo))]
    public virtual Task SetAsync(SetUserInfoRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户性别
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户性别")]
    [ProducesAttribute(typeof(SetGenderRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetGender", Group = nameof(UserInfo))]
    public virtual Task SetGenderAsync(SetGenderRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetGenderAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户证件类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户证件类型")]
    [ProducesAttribute(typeof(SetCardTypeRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetCardType", Group = nameof(UserInfo))]
    public virtual Task SetCardTypeAsync(SetCardTypeRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetCardTypeAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户文化程度
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户文化程度")]
    [ProducesAttribute(typeof(SetCultureLevelRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetCultureLevel", Group = nameof(UserInfo))]
    public virtual Task SetCultureLevelAsync(SetCultureLevelRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetCultureLevelAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户政治面貌
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户政治面貌")]
    [ProducesAttribute(typeof(SetPoliticalStatusRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetPoliticalStatus", Group = nameof(UserInfo))]
    public virtual Task SetPoliticalStatusAsync(SetPoliticalStatusRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetPoliticalStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户在职状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户在职状态")]
    [ProducesAttribute(typeof(SetWorkStatusRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetWorkStatus", Group = nameof(UserInfo))]
    public virtual Task SetWorkStatusAsync(SetWorkStatusRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetWorkStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户操作员类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户操作员类型")]
    [ProducesAttribute(typeof(SetUserTypeRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetUserType", Group = nameof(UserInfo))]
    public virtual Task SetUserTypeAsync(SetUserTypeRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetUserTypeAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("设置操作员用户同步状态")]
    [ProducesAttribute(typeof(SetSyncStatusRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetSyncStatus", Group = nameof(UserInfo))]
    public virtual Task SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetSyncStatusAsync(request, cancellationToken));

    /// <summary>
    /// 设置操作员用户同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置操作员用户同步结果")]
    [ProducesAttribute(typeof(SyncResultRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SetSyncResult", Group = nameof(UserInfo))]
    public virtual Task SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SetSyncResultAsync(request, cancellationToken));

    /// <summary>
    /// 同步操作员用户未完成的任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步操作员用户未完成的任务")]
    [ProducesAttribute(typeof(DateTime?))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:SyncUnfinished", Group = nameof(UserInfo))]
    public virtual Task SyncUnfinishedAsync(DateTime? request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.SyncUnfinishedAsync(request, cancellationToken));

    /// <summary>
    /// 删除操作员用户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [Description("删除操作员用户")]
    [ProducesAttribute(typeof(KeyUserInfoRequest))]
    [CapSubscribe($"{nameof(Rendanix)}.{nameof(DataSync)}.UserInfo:Delete", Group = nameof(UserInfo))]
    public virtual Task DeleteAsync(KeyUserInfoRequest request, CancellationToken cancellationToken = default)
        => ExecuteAsync(service => service.DeleteAsync(request, cancellationToken));
}
