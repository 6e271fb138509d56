using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 机构与操作员关系信息服务接口
/// </summary>
public interface IOrgUserRelationService : ITransient
{
    /// <summary>
    /// 获取机构与操作员关系信息分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IPagedList<OrgUserRelationItemResponse>> PageAsync(PageOrgUserRelationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取机构与操作员关系信息列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<IEnumerable<OrgUserRelationItemResponse>> GetListAsync(ListOrgUserRelationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条机构与操作员关系信息对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<OrgUserRelationResponse> GetAsync(KeyOrgUserRelationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置机构与操作员关系信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetOrgUserRelationRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置机构与操作员关系信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置机构与操作员关系信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步机构与操作员关系信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除机构与操作员关系信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyOrgUserRelationRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 机构与操作员关系信息订阅服务接口
/// </summary>
public interface IOrgUserRelationSubscriberService : ISingleton
{
}
