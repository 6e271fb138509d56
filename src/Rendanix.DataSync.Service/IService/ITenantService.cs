using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 租户服务接口
/// </summary>
public interface ITenantService : ITransient
{
    /// <summary>
    /// 获取租户分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<TenantItemResponse>> PageAsync(PageTenantRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取租户列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<TenantItemResponse>> GetListAsync(ListTenantRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条租户对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<TenantResponse> GetAsync(KeyTenantRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置租户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetTenantRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步租户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetTenantRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除租户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyTenantRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 租户订阅服务接口
/// </summary>
public interface ITenantSubscriberService : ISingleton
{
}
