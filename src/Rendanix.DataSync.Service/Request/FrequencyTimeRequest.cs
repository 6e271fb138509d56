using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置医嘱频次执行时间节点信息请求参数
/// </summary>
public class SetFrequencyTimeRequest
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
    /// 医嘱频次信息 Id
    /// </summary>
    public virtual long FrequencyId { get; set; }

    /// <summary>
    /// 所属科室ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 时间节点
    /// </summary>
    public virtual string TimeNode { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据频次唯一标识
    /// </summary>
    public virtual string OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 医嘱频次执行时间节点信息关键字请求参数
/// </summary>
public class KeyFrequencyTimeRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 医嘱频次执行时间节点信息分页查询请求参数
/// </summary>
public class PageFrequencyTimeRequest : PageRequest
{
}

/// <summary>
/// 医嘱频次执行时间节点信息列表查询请求参数
/// </summary>
public class ListFrequencyTimeRequest
{
}
