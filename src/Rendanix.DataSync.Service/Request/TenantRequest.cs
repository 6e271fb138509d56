using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置租户请求对象
/// </summary>
public class SetTenantRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 机构名称
    /// </summary>
    public virtual string Name { get; set; }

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
/// 租户主键请求对象
/// </summary>
public class KeyTenantRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 租户分页请求对象
/// </summary>
public class PageTenantRequest : PageRequest
{
}

/// <summary>
/// 租户列表请求对象
/// </summary>
public class ListTenantRequest
{
}
