using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 机构与操作员关系信息响应对象
/// </summary>
public class OrgUserRelationResponse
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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = string.Empty;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 同步状态（0：未同步；1：同步成功；2：同步失败）
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}

/// <summary>
/// 机构与操作员关系信息列表项响应对象
/// </summary>
public class OrgUserRelationItemResponse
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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = string.Empty;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 同步状态（0：未同步；1：同步成功；2：同步失败）
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}
