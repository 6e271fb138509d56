using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人转科信息请求对象
/// </summary>
public class SetPatientTransferOrgRequest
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
    /// 病人住院信息唯一标识
    /// </summary>
    public virtual long BeHospitalizedId { get; set; }

    /// <summary>
    /// 转出科室ID，机构数据唯一标识
    /// </summary>
    public virtual long FromOrgId { get; set; }

    /// <summary>
    /// 转出时间
    /// </summary>
    public virtual DateTime FromTime { get; set; }

    /// <summary>
    /// 转入科室ID，机构数据唯一标识
    /// </summary>
    public virtual long ToOrgId { get; set; }

    /// <summary>
    /// 转入科室接收时间
    /// </summary>
    public virtual DateTime ToTime { get; set; }

    /// <summary>
    /// 转科原因
    /// </summary>
    public virtual string? TransferOrgCause { get; set; }

    /// <summary>
    /// 转科操作员ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateUserId { get; set; }

    /// <summary>
    /// 转科操作人名称
    /// </summary>
    public virtual string? OperateUserName { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string? RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据转科唯一标识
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
/// 病人转科信息主键请求对象
/// </summary>
public class KeyPatientTransferOrgRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人转科信息分页请求对象
/// </summary>
public class PagePatientTransferOrgRequest : PageRequest
{
}

/// <summary>
/// 病人转科信息列表请求对象
/// </summary>
public class ListPatientTransferOrgRequest
{
}
