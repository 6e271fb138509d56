using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置抓取任务请求对象
/// </summary>
public class SetFetchTaskRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 抓取数据适配器程序集名
    /// </summary>
    public virtual string AdapterAssemblyName { get; set; }

    /// <summary>
    /// 抓取数据适配器类型名
    /// </summary>
    public virtual string AdapterTypeName { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    public virtual string Description { get; set; }
}

/// <summary>
/// 抓取任务主键请求对象
/// </summary>
public class KeyFetchTaskRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 抓取任务分页请求对象
/// </summary>
public class PageFetchTaskRequest : PageRequest
{
    /// <summary>
    /// 租户平台 Id
    /// </summary>
    public virtual long TenantPlatformId { get; set; }
}

/// <summary>
/// 抓取任务列表请求对象
/// </summary>
public class ListFetchTaskRequest
{
    /// <summary>
    /// 租户平台 Id
    /// </summary>
    public virtual long TenantPlatformId { get; set; }
}

/// <summary>
/// 获取子任务消息
/// </summary>
public class FetchChildrenMessage
{
    /// <summary>
    /// 任务（触发器）Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 适配器类型（程序集限定名，消息中以字符串 AdapterType 传递）
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName(nameof(AdapterType))]
    public virtual string? AdapterTypeName { get; set; }

    /// <summary>
    /// 适配器类型
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Type? AdapterType => string.IsNullOrWhiteSpace(AdapterTypeName) ? null : Type.GetType(AdapterTypeName, false);

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 第三方平台地址
    /// </summary>
    public virtual string? BaseUri { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string? ProviderName { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证
    /// </summary>
    public virtual string? AppKey { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证密钥
    /// </summary>
    public virtual string? AppSecret { get; set; }
}
