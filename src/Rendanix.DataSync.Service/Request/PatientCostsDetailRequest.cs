using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人费用明细信息请求类
/// </summary>
public class SetPatientCostsDetailRequest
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
    /// 费用产生科室ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 费用产生科室名称
    /// </summary>
    public virtual string OrgName { get; set; }

    /// <summary>
    /// 费用类别
    /// </summary>
    public virtual string CostType { get; set; }

    /// <summary>
    /// 费用编码
    /// </summary>
    public virtual string CostCode { get; set; }

    /// <summary>
    /// 费用名称
    /// </summary>
    public virtual string CostName { get; set; }

    /// <summary>
    /// 费用医保编码
    /// </summary>
    public virtual string MedicareCode { get; set; }

    /// <summary>
    /// 费用医保名称
    /// </summary>
    public virtual string MedicareName { get; set; }

    /// <summary>
    /// 单价
    /// </summary>
    public virtual decimal UnitPrice { get; set; }

    /// <summary>
    /// 单位
    /// </summary>
    public virtual string Unit { get; set; }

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
    /// 收费时间
    /// </summary>
    public virtual DateTime CostDate { get; set; }

    /// <summary>
    /// 收费人员ID，操作员数据唯一标识
    /// </summary>
    public virtual long CostUserId { get; set; }

    /// <summary>
    /// 收费人员名称
    /// </summary>
    public virtual string CostUserName { get; set; }

    /// <summary>
    /// 费用来源
    /// </summary>
    public virtual CostsRootIn CostsRootIn { get; set; }

    /// <summary>
    /// 住院病人或门诊病人数据ID
    /// </summary>
    public virtual long PatientId { get; set; }

    /// <summary>
    /// 身份证号
    /// </summary>
    public virtual string IdCardNum { get; set; }

    /// <summary>
    /// 结算单唯一标识
    /// </summary>
    public virtual long FinalStatementId { get; set; }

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
    /// 三方厂家住院费用明细数据唯一标识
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
/// 病人费用明细信息主键请求类
/// </summary>
public class KeyPatientCostsDetailRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人费用明细信息分页请求类
/// </summary>
public class PagePatientCostsDetailRequest : PageRequest
{
}

/// <summary>
/// 病人费用明细信息列表请求类
/// </summary>
public class ListPatientCostsDetailRequest
{
}
