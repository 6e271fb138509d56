using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置第三方平台请求对象
/// </summary>
public class SetPlatformRequest
{
    /// <summary>
    /// 主键Id（租户平台关系 Id）
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 平台名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 平台主机地址
    /// </summary>
    public virtual string HostUrl { get; set; }

    /// <summary>
    /// 适配器 Id
    /// </summary>
    public virtual long AdapterId { get; set; }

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

    /// <summary>
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; } = CollectMethod.AutomaticApplyON;
}

/// <summary>
/// 第三方平台主键请求对象
/// </summary>
public class KeyPlatformRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 第三方平台分页请求对象
/// </summary>
public class PagePlatformRequest : PageRequest
{
    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 平台 Id
    /// </summary>
    public virtual long PlatformId { get; set; }

    /// <summary>
    /// 适配器 Id
    /// </summary>
    public virtual long AdapterId { get; set; }
}

/// <summary>
/// 第三方平台列表请求对象
/// </summary>
public class ListPlatformRequest
{
    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 平台 Id
    /// </summary>
    public virtual long PlatformId { get; set; }

    /// <summary>
    /// 适配器 Id
    /// </summary>
    public virtual long AdapterId { get; set; }
}
