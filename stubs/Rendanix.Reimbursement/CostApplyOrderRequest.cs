// Stand-in for the reimbursement service's request types (another service of the platform, not in this repository): members used only.
// Besides the members MappingRegister names, each type carries the few same-named members that Mapster copies over from
// FinalStatementInfo / PatientCostsDetail when a record is pushed (the same data under the same name).
using Rendanix.Model;

namespace Rendanix.Reimbursement.Request;

/// <summary>
/// 设置费用报销申请单请求类（由病人费用结算单信息转换）
/// </summary>
public class SetCostApplyOrderRequest
{
    /// <summary>
    /// 申请人
    /// </summary>
    public virtual SetApplyUserRequest? User { get; set; }

    /// <summary>
    /// 业务流水号
    /// </summary>
    public virtual string? BusinessNo { get; set; }

    /// <summary>
    /// 医疗机构名称
    /// </summary>
    public virtual string? MedicalInstitutionsName { get; set; }

    /// <summary>
    /// 总金额
    /// </summary>
    public virtual decimal TotalMoney { get; set; }

    /// <summary>
    /// 统筹基金支付金额
    /// </summary>
    public virtual decimal ConsolidatedFundPay { get; set; }

    /// <summary>
    /// 其他支付金额
    /// </summary>
    public virtual decimal OtherPay { get; set; }

    /// <summary>
    /// 个人现金支付金额
    /// </summary>
    public virtual decimal OneSelfCashPay { get; set; }

    /// <summary>
    /// 个人自费金额
    /// </summary>
    public virtual decimal OneSelfPay { get; set; }

    /// <summary>
    /// 结算时间
    /// </summary>
    public virtual DateTime CutoffTime { get; set; }
}

/// <summary>
/// 设置报销申请人请求类
/// </summary>
public class SetApplyUserRequest
{
    /// <summary>
    /// 证件类型
    /// </summary>
    public virtual CardType CardType { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public virtual DateTime? BirthDate { get; set; }

    /// <summary>
    /// 身份证号
    /// </summary>
    public virtual string? IdCardNum { get; set; }
}

/// <summary>
/// 设置费用报销申请单明细请求类（由病人费用明细信息转换）
/// </summary>
public class SetCostApplyOrderDetailRequest
{
    /// <summary>
    /// 报销申请单唯一标识（即结算单的业务平台唯一标识）
    /// </summary>
    public virtual long CostOrderId { get; set; }

    /// <summary>
    /// 费用类别
    /// </summary>
    public virtual string? CostType { get; set; }

    /// <summary>
    /// 费用编码
    /// </summary>
    public virtual string? CostCode { get; set; }

    /// <summary>
    /// 费用名称
    /// </summary>
    public virtual string? CostName { get; set; }

    /// <summary>
    /// 费用医保编码
    /// </summary>
    public virtual string? MedicareCode { get; set; }

    /// <summary>
    /// 费用医保名称
    /// </summary>
    public virtual string? MedicareName { get; set; }

    /// <summary>
    /// 单价
    /// </summary>
    public virtual decimal UnitPrice { get; set; }

    /// <summary>
    /// 单位
    /// </summary>
    public virtual string? Unit { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public virtual decimal Quantity { get; set; }

    /// <summary>
    /// 总金额
    /// </summary>
    public virtual decimal TotalMoney { get; set; }

    /// <summary>
    /// 收费时间
    /// </summary>
    public virtual DateTime CostDate { get; set; }
}
