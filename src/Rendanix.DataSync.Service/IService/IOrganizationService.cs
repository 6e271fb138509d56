using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 医院机构信息服务接口
/// </summary>
public interface IOrganizationService : ITransient
{
    /// <summary>
    /// 获取医院机构信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<OrganizationItemResponse>> PageAsync(PageOrganizationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取医院机构信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<OrganizationItemResponse>> GetListAsync(ListOrganizationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条医院机构信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<OrganizationResponse> GetAsync(KeyOrganizationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医院机构信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetOrganizationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医院机构信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置医院机构信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步医院机构信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除医院机构信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyOrganizationRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 医院机构信息订阅服务接口
/// </summary>
public interface IOrganizationSubscriberService : ISingleton
{
}
