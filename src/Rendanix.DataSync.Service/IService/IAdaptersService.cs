using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 数据拉取/推送适配器服务接口
/// </summary>
public interface IAdaptersService : ITransient
{
    /// <summary>
    /// 获取数据拉取/推送适配器分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IPagedList<AdaptersItemResponse>> PageAsync(PageAdaptersRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取数据拉取/推送适配器列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<IEnumerable<AdaptersItemResponse>> GetListAsync(ListAdaptersRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条数据拉取/推送适配器对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<AdaptersResponse> GetAsync(KeyAdaptersRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置数据拉取/推送适配器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SetAsync(SetAdaptersRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步数据拉取/推送适配器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> SyncAsync(SyncRequest<SetAdaptersRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除数据拉取/推送适配器
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyAdaptersRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 数据拉取/推送适配器订阅服务接口
/// </summary>
public interface IAdaptersSubscriberService : ISingleton
{
}
