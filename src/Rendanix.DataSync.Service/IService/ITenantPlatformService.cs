using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 租户平台关系服务接口
/// </summary>
public interface ITenantPlatformService : ITransient
{
    /// <summary>
    /// 获取租户平台关系分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<TenantPlatformItemResponse>> PageAsync(PageTenantPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取租户平台关系列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<TenantPlatformItemResponse>> GetListAsync(ListTenantPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条租户平台关系对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<TenantPlatformResponse> GetAsync(KeyTenantPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置租户平台关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetTenantPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置租户平台启/禁用状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步租户平台关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetTenantPlatformRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除租户平台关系
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyTenantPlatformRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 租户平台关系订阅服务接口
/// </summary>
public interface ITenantPlatformSubscriberService : ISingleton
{
}
