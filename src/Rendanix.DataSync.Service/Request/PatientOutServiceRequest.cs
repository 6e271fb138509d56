using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人门诊信息请求对象
/// </summary>
public class SetPatientOutServiceRequest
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
    /// 病人唯一标识
    /// </summary>
    public virtual long PatientId { get; set; }

    /// <summary>
    /// 机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 病人年龄
    /// </summary>
    public virtual string Age { get; set; }

    /// <summary>
    /// 诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 诊断结果编码
    /// </summary>
    public virtual string DiagenoseCode { get; set; }

    /// <summary>
    /// 就诊次数
    /// </summary>
    public virtual int OutServiceNumber { get; set; }

    /// <summary>
    /// 就诊医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long DutyDoctorId { get; set; }

    /// <summary>
    /// 就诊医生名称
    /// </summary>
    public virtual string DutyDoctorName { get; set; }

    /// <summary>
    /// 挂号时间
    /// </summary>
    public virtual DateTime RegistrationTime { get; set; }

    /// <summary>
    /// 就诊时间
    /// </summary>
    public virtual DateTime ClinicTime { get; set; }

    /// <summary>
    /// 病人职业
    /// </summary>
    public virtual string Job { get; set; }

    /// <summary>
    /// 病人联系电话
    /// </summary>
    public virtual string LinkPhone { get; set; }

    /// <summary>
    /// 病人联系地址
    /// </summary>
    public virtual string Address { get; set; }

    /// <summary>
    /// 紧急联系电话
    /// </summary>
    public virtual string UrgencyPhone { get; set; }

    /// <summary>
    /// 病人类别
    /// </summary>
    public virtual PatientType PatientType { get; set; }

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
    /// 三方厂家数据病人唯一标识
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
/// 病人门诊信息主键请求对象
/// </summary>
public class KeyPatientOutServiceRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人门诊信息分页请求对象
/// </summary>
public class PagePatientOutServiceRequest : PageRequest
{
}

/// <summary>
/// 病人门诊信息列表请求对象
/// </summary>
public class ListPatientOutServiceRequest
{
}
