using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置床位信息请求对象
/// </summary>
public class SetBedInfoRequest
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
    /// 床位名称
    /// </summary>
    public virtual string? BedName { get; set; }

    /// <summary>
    /// 床位状态（0：使用中；1：未使用）【该值表示数据库中床位是否与科室实际摆床一致，比如：数据库有80张床位，而科室实际只摆了60张床位，说明其中有20张床位未使用】
    /// </summary>
    public virtual BedStatus BedStatus { get; set; }

    /// <summary>
    /// 床位价格（单位：分）
    /// </summary>
    public virtual int BedPrice { get; set; }

    /// <summary>
    /// 病房唯一标识
    /// </summary>
    public virtual long WardId { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int OrderNo { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string? RetrievalCode { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string? ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据床位唯一标识
    /// </summary>
    public virtual string? OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string? OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string? Remark { get; set; }
}

/// <summary>
/// 床位信息主键请求对象
/// </summary>
public class KeyBedInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
