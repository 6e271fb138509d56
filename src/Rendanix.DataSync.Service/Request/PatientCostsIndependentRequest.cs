using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人费用明细信息表【独立】请求类
/// </summary>
public class SetPatientCostsIndependentRequest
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
    /// 医疗结构名称
    /// </summary>
    public virtual string HospitalName { get; set; } = default!;

    /// <summary>
    /// 医疗机构代码
    /// </summary>
    public virtual string HospitalCode { get; set; } = default!;

    /// <summary>
    /// 费用产生科室名称
    /// </summary>
    public virtual string OrgName { get; set; } = default!;

    /// <summary>
    /// 费用类别
    /// </summary>
    public virtual string CostType { get; set; } = default!;

    /// <summary>
    /// 费用编码
    /// </summary>
    public virtual string CostCode { get; set; } = default!;

    /// <summary>
    /// 费用名称
    /// </summary>
    public virtual string CostName { get; set; } = default!;

    /// <summary>
    /// 费用医保编码
    /// </summary>
    public virtual string MedicareCode { get; set; } = default!;

    /// <summary>
    /// 费用医保名称
    /// </summary>
    public virtual string MedicareName { get; set; } = default!;

    /// <summary>
    /// 单价
    /// </summary>
    public virtual decimal UnitPrice { get; set; }

    /// <summary>
    /// 单位
    /// </summary>
    public virtual string Unit { get; set; } = default!;

    /// <summary>
    /// 数量
    /// </summary>
    public virtual decimal Quantity { get; set; }

    /// <summary>
    /// 总金额
    /// </summary>
    public virtual decimal TotalMoney { get; set; }

    /// <summary>
    /// 医保类别
    /// </summary>
    public virtual MedicareType MedicareType { get; set; }

    /// <summary>
    /// 已经报销金额
    /// </summary>
    public virtual decimal YetBackMoney { get; set; }

    /// <summary>
    /// 支付方式
    /// </summary>
    public virtual PaymentMethod PaymentMethod { get; set; }

    /// <summary>
    /// 收费产生时间
    /// </summary>
    public virtual DateTime CostDate { get; set; }

    /// <summary>
    /// 费用结算时间
    /// </summary>
    public virtual DateTime CutoffTime { get; set; }

    /// <summary>
    /// 消费方式
    /// </summary>
    public virtual string ConsumptionType { get; set; } = default!;

    /// <summary>
    /// 收费人员名称
    /// </summary>
    public virtual string CostUserName { get; set; } = default!;

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; } = default!;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; } = default!;

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = default!;

    /// <summary>
    /// 三方厂家住院费用明细数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; } = default!;

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; } = default!;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 业务流水号（同一次的费用信息的业务流水号应该一致
    /// </summary>
    public virtual string BusinessSerialNo { get; set; } = default!;
}

/// <summary>
/// 病人费用明细信息表【独立】主键请求类
/// </summary>
public class KeyPatientCostsIndependentRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
