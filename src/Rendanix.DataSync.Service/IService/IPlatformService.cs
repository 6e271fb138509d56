using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 第三方平台服务接口
/// </summary>
public interface IPlatformService : ITransient
{
    /// <summary>
    /// 获取第三方平台分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<PlatformItemResponse>> PageAsync(PagePlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取第三方平台列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<PlatformItemResponse>> GetListAsync(ListPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条第三方平台对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<PlatformResponse> GetAsync(KeyPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置第三方平台
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetPlatformRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置第三方平台采集方式
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetCollectMethodAsync(SetCollectMethodRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步第三方平台
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetPlatformRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除第三方平台
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyPlatformRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 第三方平台订阅服务接口
/// </summary>
public interface IPlatformSubscriberService : ISingleton
{
}
