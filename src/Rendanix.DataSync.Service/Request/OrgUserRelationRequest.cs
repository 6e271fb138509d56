using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置机构与操作员关系信息请求对象
/// </summary>
public class SetOrgUserRelationRequest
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
    /// 机构唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 操作员数据唯一标识
    /// </summary>
    public virtual long UserId { get; set; }

    /// <summary>
    /// 是否是直属机构
    /// </summary>
    public virtual bool IsDirect { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; } = string.Empty;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; } = string.Empty;

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = string.Empty;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 机构与操作员关系信息主键请求对象
/// </summary>
public class KeyOrgUserRelationRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 获取机构与操作员关系信息分页列表请求对象
/// </summary>
public class PageOrgUserRelationRequest : PageRequest
{
}

/// <summary>
/// 获取机构与操作员关系信息列表请求对象
/// </summary>
public class ListOrgUserRelationRequest
{
}
