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
