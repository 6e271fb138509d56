using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人医嘱信息请求参数
/// </summary>
public class SetDoctorAdviceRequest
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
    /// 开立科室ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 医嘱分组编码
    /// </summary>
    public virtual string GroupCode { get; set; }

    /// <summary>
    /// 医嘱瓶签二维码编号
    /// </summary>
    public virtual string LabelCode { get; set; }

    /// <summary>
    /// 医嘱项目
    /// </summary>
    public virtual string AdviceObject { get; set; }

    /// <summary>
    /// 医嘱项目代码
    /// </summary>
    public virtual string AdviceObjectCode { get; set; }

    /// <summary>
    /// 医嘱内容
    /// </summary>
    public virtual string AdviceContent { get; set; }

    /// <summary>
    /// 医嘱周期类别
    /// </summary>
    public virtual DoctorAdvicePeriodType AdvicePeriodType { get; set; }

    /// <summary>
    /// 医嘱类别
    /// </summary>
    public virtual string AdviceType { get; set; }

    /// <summary>
    /// 用法/用药途径
    /// </summary>
    public virtual string Usage { get; set; }

    /// <summary>
    /// 用药频次
    /// </summary>
    public virtual string Frequency { get; set; }

    /// <summary>
    /// 剂量
    /// </summary>
    public virtual decimal? Dose { get; set; }

    /// <summary>
    /// 计量单位
    /// </summary>
    public virtual string DoseUnit { get; set; }

    /// <summary>
    /// 是否是抗生素药品
    /// </summary>
    public virtual bool IsAntibioticMedicine { get; set; }

    /// <summary>
    /// 开医嘱医生ID
    /// </summary>
    public virtual long EnterDoctorId { get; set; }

    /// <summary>
    /// 开医嘱医生名称
    /// </summary>
    public virtual string EnterDoctorName { get; set; }

    /// <summary>
    /// 开医嘱时间
    /// </summary>
    public virtual DateTime EnterDate { get; set; }

    /// <summary>
    /// 医嘱开始执行时间
    /// </summary>
    public virtual DateTime BeginExecuteDate { get; set; }

    /// <summary>
    /// 医嘱开始执行人ID
    /// </summary>
    public virtual long BeginExecuteId { get; set; }

    /// <summary>
    /// 医嘱开始执行人名称
    /// </summary>
    public virtual string BeginExecuteName { get; set; }

    /// <summary>
    /// 停医嘱医生ID
    /// </summary>
    public virtual long StopDoctorId { get; set; }

    /// <summary>
    /// 停医嘱医生名称
    /// </summary>
    public virtual string StopDoctorName { get; set; }

    /// <summary>
    /// 停医嘱时间
    /// </summary>
    public virtual DateTime StopDate { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 医嘱备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据医嘱唯一标识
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
/// 病人医嘱信息关键字请求参数
/// </summary>
public class KeyDoctorAdviceRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人医嘱信息分页查询请求参数
/// </summary>
public class PageDoctorAdviceRequest : PageRequest
{
}

/// <summary>
/// 病人医嘱信息列表查询请求参数
/// </summary>
public class ListDoctorAdviceRequest
{
}
