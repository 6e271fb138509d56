using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人住院信息请求对象
/// </summary>
public class SetPatientBeHospitalizedRequest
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
    /// 床位唯一标识
    /// </summary>
    public virtual long BedId { get; set; }

    /// <summary>
    /// 床位名称
    /// </summary>
    public virtual string BedName { get; set; }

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
    /// 入院机构ID，机构数据唯一标识
    /// </summary>
    public virtual long InOrgId { get; set; }

    /// <summary>
    /// 入院机构名称
    /// </summary>
    public virtual string InOrgName { get; set; }

    /// <summary>
    /// 办理入院时间
    /// </summary>
    public virtual DateTime InHospatilDate { get; set; }

    /// <summary>
    /// 入科时间
    /// </summary>
    public virtual DateTime InOrgDate { get; set; }

    /// <summary>
    /// 入院类别
    /// </summary>
    public virtual string InType { get; set; }

    /// <summary>
    /// 办理入院操作员ID，操作员数据唯一标识
    /// </summary>
    public virtual long InUserId { get; set; }

    /// <summary>
    /// 办理入院操作员名称
    /// </summary>
    public virtual string InUserName { get; set; }

    /// <summary>
    /// 腕带二维码号码
    /// </summary>
    public virtual string WristbandNo { get; set; }

    /// <summary>
    /// 住院号
    /// </summary>
    public virtual string AD { get; set; }

    /// <summary>
    /// 住院次数
    /// </summary>
    public virtual int ADNumber { get; set; }

    /// <summary>
    /// 责任护士ID，操作员数据唯一标识
    /// </summary>
    public virtual long DutyNurseId { get; set; }

    /// <summary>
    /// 责任护士名称
    /// </summary>
    public virtual string DutyNurseName { get; set; }

    /// <summary>
    /// 责任医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long DutyDoctorId { get; set; }

    /// <summary>
    /// 责任医生名称
    /// </summary>
    public virtual string DutyDoctorName { get; set; }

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
    /// 护理级别
    /// </summary>
    public virtual NurseLevel NurseLevel { get; set; }

    /// <summary>
    /// 护理级别中文
    /// </summary>
    public virtual string NurseLevelValue { get; set; }

    /// <summary>
    /// 病情状态
    /// </summary>
    public virtual PathosisStatus PathosisStatus { get; set; }

    /// <summary>
    /// 病人类别
    /// </summary>
    public virtual PatientType PatientType { get; set; }

    /// <summary>
    /// 出院机构ID，机构数据唯一标识
    /// </summary>
    public virtual long OutOrgId { get; set; }

    /// <summary>
    /// 出院机构名称
    /// </summary>
    public virtual string OutOrgName { get; set; }

    /// <summary>
    /// 办理出院操作员ID，操作员数据唯一标识
    /// </summary>
    public virtual long OutUserId { get; set; }

    /// <summary>
    /// 办理出院操作员名称，操作员数据唯一标识
    /// </summary>
    public virtual string OutUserName { get; set; }

    /// <summary>
    /// 出科时间
    /// </summary>
    public virtual DateTime OutOrgDate { get; set; }

    /// <summary>
    /// 出院时间
    /// </summary>
    public virtual DateTime OutHospatilDate { get; set; }

    /// <summary>
    /// 死亡时间
    /// </summary>
    public virtual DateTime DieDate { get; set; }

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
/// 病人住院信息主键请求对象
/// </summary>
public class KeyPatientBeHospitalizedRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人住院信息分页请求对象
/// </summary>
public class PagePatientBeHospitalizedRequest : PageRequest
{
}

/// <summary>
/// 病人住院信息列表请求对象
/// </summary>
public class ListPatientBeHospitalizedRequest
{
}
