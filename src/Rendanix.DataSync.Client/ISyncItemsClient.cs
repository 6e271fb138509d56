using Rendanix.DataSync.Request;

namespace Rendanix.DataSync.Client;

/// <summary>
/// 同步项客户端（各业务数据服务读写同步项：数据 MD5、源数据 MD5、业务平台唯一标识）
/// </summary>
public interface ISyncItemsClient
{
    /// <summary>
    /// 设置同步项
    /// </summary>
    /// <param name="request">设置请求对象</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
    /// <returns>是否成功</returns>
    Task<bool> SetAsync(SetSyncItemsRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取数据MD5
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
    /// <returns>数据MD5</returns>
    Task<string> GetMD5Async(GetOutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取源数据MD5
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
    /// <returns>源数据MD5</returns>
    Task<string> GetOriginMd5Async(GetOutRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取业务平台 Id
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
    /// <returns>业务平台 Id</returns>
    Task<long> GetBusinessIdAsync(GetBusinessIdRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置业务平台唯一标识
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
    /// <returns>是否成功</returns>
    Task<bool> SetBusinessIdAsync(SetBusinessIdRequest request, CancellationToken cancellationToken = default);
}
