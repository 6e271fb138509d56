using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置机构负责人信息请求对象
/// </summary>
public class SetOrgLeaderInfoRequest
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
    /// 级别（数字越小，级别越高）
    /// </summary>
    public virtual int Level { get; set; }

    /// <summary>
    /// 操作员类型（-1：其他；0：护士；1：医生）
    /// </summary>
    public virtual UserType UserType { get; set; }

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
/// 机构负责人信息主键请求对象
/// </summary>
public class KeyOrgLeaderInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 获取机构负责人信息分页列表请求对象
/// </summary>
public class PageOrgLeaderInfoRequest : PageRequest
{
}

/// <summary>
/// 获取机构负责人信息列表请求对象
/// </summary>
public class ListOrgLeaderInfoRequest
{
}
