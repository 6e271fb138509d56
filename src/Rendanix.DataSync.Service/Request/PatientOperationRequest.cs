using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人手术记录信息请求参数
/// </summary>
public class SetPatientOperationRequest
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
    /// 病人所属机构ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 手术申请单编码
    /// </summary>
    public virtual string OperationCode { get; set; }

    /// <summary>
    /// 开始手术时间
    /// </summary>
    public virtual DateTime BeginDate { get; set; }

    /// <summary>
    /// 结束手术时间
    /// </summary>
    public virtual DateTime EndDate { get; set; }

    /// <summary>
    /// 手术名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 手术编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 主刀医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateUserId { get; set; }

    /// <summary>
    /// 主刀医生名称
    /// </summary>
    public virtual string OperateUserName { get; set; }

    /// <summary>
    /// 预定手术时间
    /// </summary>
    public virtual DateTime ReserveDate { get; set; }

    /// <summary>
    /// 术前诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 是否撤销手术
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 手术撤销时间
    /// </summary>
    public virtual DateTime RepealDate { get; set; }

    /// <summary>
    /// 手术撤销原因
    /// </summary>
    public virtual string RepealCause { get; set; }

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
    /// 三方厂家数据手术记录唯一标识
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
/// 病人手术记录信息关键字请求参数
/// </summary>
public class KeyPatientOperationRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人手术记录信息分页查询请求参数
/// </summary>
public class PagePatientOperationRequest : PageRequest
{
}

/// <summary>
/// 病人手术记录信息列表查询请求参数
/// </summary>
public class ListPatientOperationRequest
{
}
