namespace Rendanix.DataSync.Service;

/// <summary>
/// 获取子任务适配器（插件程序集实现，按类型解析）
/// </summary>
public interface IFetchChildrenAdapter
{
    /// <summary>
    /// 租户Id
    /// </summary>
    long TenantId { get; set; }

    /// <summary>
    /// 第三方平台地址
    /// </summary>
    string? BaseUri { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    string? ProviderName { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证
    /// </summary>
    string? AppKey { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证密钥
    /// </summary>
    string? AppSecret { get; set; }

    /// <summary>
    /// 执行获取子任务
    /// </summary>
    /// <param name="id">任务（触发器）Id</param>
    /// <param name="cancellationToken"></param>
    /// <returns>是否成功</returns>
    Task<bool> ExecuteAsync(long id, CancellationToken cancellationToken = default);
}
