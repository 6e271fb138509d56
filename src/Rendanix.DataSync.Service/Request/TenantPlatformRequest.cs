using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置租户平台关系请求对象
/// </summary>
public class SetTenantPlatformRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 平台 Id
    /// </summary>
    public virtual long PlatformId { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证
    /// </summary>
    public virtual string AppKey { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证密钥
    /// </summary>
    public virtual string AppSecret { get; set; }

    /// <summary>
    /// 已禁用
    /// </summary>
    public virtual bool Disabled { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }
}

/// <summary>
/// 租户平台关系主键请求对象
/// </summary>
public class KeyTenantPlatformRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 租户平台关系分页请求对象
/// </summary>
public class PageTenantPlatformRequest : PageRequest
{
}

/// <summary>
/// 租户平台关系列表请求对象
/// </summary>
public class ListTenantPlatformRequest
{
}
