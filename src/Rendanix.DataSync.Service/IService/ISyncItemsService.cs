using Furion.DependencyInjection;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 同步项服务接口（设置同步项、MD5 与业务平台唯一标识的读写继承自 <see cref="ISyncItemsClient"/>）
/// </summary>
public interface ISyncItemsService : ITransient, ISyncItemsClient
{
    /// <summary>
    /// 获取同步项分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<SyncItemsItemResponse>> PageAsync(PageSyncItemsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取同步项列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<SyncItemsItemResponse>> GetListAsync(ListSyncItemsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条同步项对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<SyncItemsResponse> GetAsync(KeySyncItemsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步同步项
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetSyncItemsRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除同步项
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeySyncItemsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取在本平台 Id
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<long> GetIdAsync(GetOutRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 同步项订阅服务接口
/// </summary>
public interface ISyncItemsSubscriberService : ISingleton
{
}
