using Furion.DependencyInjection;
using Rendanix.DataSync.Request;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 操作员用户服务接口
/// </summary>
public interface IUserInfoService : ITransient
{
    /// <summary>
    /// 设置操作员用户
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetAsync(SetUserInfoRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户性别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetGenderAsync(SetGenderRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户证件类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetCardTypeAsync(SetCardTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户文化程度
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetCultureLevelAsync(SetCultureLevelRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户政治面貌
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetPoliticalStatusAsync(SetPoliticalStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户在职状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetWorkStatusAsync(SetWorkStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户操作员类型
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetUserTypeAsync(SetUserTypeRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置操作员用户同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步操作员用户未完成的任务
    /// </summary>
    /// <param name="dateTime">同步小于等于这个时间的数据</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除操作员用户
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns></returns>
    Task<bool> DeleteAsync(KeyUserInfoRequest request, CancellationToken cancellationToken = default);
}

/// <summary>
/// 操作员用户订阅服务接口
/// </summary>
public interface IUserInfoSubscriberService : ISingleton
{
}
