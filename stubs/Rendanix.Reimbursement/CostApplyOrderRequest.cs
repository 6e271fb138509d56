// Stand-in for the reimbursement service's request types (another service of the platform, not in this repository): members used only.
using Rendanix.Model;

namespace Rendanix.Reimbursement.Request;

/// <summary>
/// 设置费用报销申请单请求
/// </summary>
public class SetCostApplyOrderRequest
{
    /// <summary>
    /// 申请人
    /// </summary>
    public virtual SetApplyUserRequest? User { get; set; }
}

/// <summary>
/// 设置报销申请人请求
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
    public virtual DateTime BirthDate { get; set; }

    /// <summary>
    /// 身份证号
    /// </summary>
    public virtual string? IdCardNum { get; set; }
}

/// <summary>
/// 设置费用报销申请单明细请求
/// </summary>
public class SetCostApplyOrderDetailRequest
{
    /// <summary>
    /// 费用报销申请单Id
    /// </summary>
    public virtual long CostOrderId { get; set; }
}
