using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 第三方平台响应对象
/// </summary>
public class PlatformResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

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
    /// 适配器程序集名
    /// </summary>
    public virtual string AssemblyName { get; set; }

    /// <summary>
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}

/// <summary>
/// 第三方平台列表项响应对象
/// </summary>
public class PlatformItemResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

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
    /// 适配器程序集名
    /// </summary>
    public virtual string AssemblyName { get; set; }

    /// <summary>
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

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
    /// 租户平台 Id
    /// </summary>
    public virtual long TenantPlatformId { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}
