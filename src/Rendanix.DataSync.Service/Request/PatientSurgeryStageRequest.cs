using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人手术排台信息请求参数
/// </summary>
public class SetPatientSurgeryStageRequest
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
    /// 手术前临床诊断结果
    /// </summary>
    public virtual string? Diagenose { get; set; }

    /// <summary>
    /// 手术名称
    /// </summary>
    public virtual string? SurgeryName { get; set; }

    /// <summary>
    /// 手术申请时间
    /// </summary>
    public virtual DateTime ApplicatTime { get; set; }

    /// <summary>
    /// 手术排台时间
    /// </summary>
    public virtual DateTime StageTime { get; set; }

    /// <summary>
    /// 手术时间
    /// </summary>
    public virtual DateTime SurgeryTime { get; set; }

    /// <summary>
    /// 手术排台台次
    /// </summary>
    public virtual int SurgerySerial { get; set; }

    /// <summary>
    /// 当前进行手术排台台次
    /// </summary>
    public virtual int NowSerial { get; set; }

    /// <summary>
    /// 手术部位
    /// </summary>
    public virtual string? SurgeryPart { get; set; }

    /// <summary>
    /// 麻醉方式
    /// </summary>
    public virtual NarcosisType NarcosisType { get; set; }

    /// <summary>
    /// 是否撤销
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 撤销原因
    /// </summary>
    public virtual string? RepealCause { get; set; }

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
    /// 三方厂家数据病人手术排台信息唯一标识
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
/// 病人手术排台信息关键字请求参数
/// </summary>
public class KeyPatientSurgeryStageRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
