using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置医院机构信息请求对象
/// </summary>
public class SetOrganizationRequest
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
    /// 父Id
    /// </summary>
    public virtual long ParentId { get; set; }

    /// <summary>
    /// 名称（生成检索码）
    /// </summary>
    public virtual string Name { get; set; } = string.Empty;

    /// <summary>
    /// 机构类别（0：无；1：行政职能科室；2：后勤科室；3：门诊科室；4：病区科室；5：药剂部门；6：医技科室；7：科研科室；8：仓库科室；99：其他科室）【注意：推送业务数据时需要和系统内部的字典数据对码】
    /// </summary>
    public virtual int OrgType { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int OrderNo { get; set; }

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
    /// 三方厂家数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; } = string.Empty;

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; } = string.Empty;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 医院机构信息主键请求对象
/// </summary>
public class KeyOrganizationRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 获取医院机构信息分页列表请求对象
/// </summary>
public class PageOrganizationRequest : PageRequest
{
}

/// <summary>
/// 获取医院机构信息列表请求对象
/// </summary>
public class ListOrganizationRequest
{
}
