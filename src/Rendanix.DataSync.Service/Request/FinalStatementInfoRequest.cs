using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人费用结算单信息请求类
/// </summary>
public class SetFinalStatementInfoRequest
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
    /// 住院病人或门诊病人数据ID
    /// </summary>
    public virtual long PatientId { get; set; }

    /// <summary>
    /// 身份证号
    /// </summary>
    public virtual string IdCardNum { get; set; }

    /// <summary>
    /// 就诊/住院科室ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 就诊/住院科室名称
    /// </summary>
    public virtual string OrgName { get; set; }

    /// <summary>
    /// 费用来源
    /// </summary>
    public virtual CostsRootIn CostsRootIn { get; set; }

    /// <summary>
    /// 业务流水号
    /// </summary>
    public virtual string BusinessNo { get; set; }

    /// <summary>
    /// 医疗机构类型
    /// </summary>
    public virtual string MedicalInstitutionsType { get; set; }

    /// <summary>
    /// 医疗机构名称
    /// </summary>
    public virtual string MedicalInstitutionsName { get; set; }

    /// <summary>
    /// 医疗保险类型
    /// </summary>
    public virtual string MedicalInsuranceType { get; set; }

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
    /// 复核人
    /// </summary>
    public virtual string Reviewer { get; set; }

    /// <summary>
    /// 收款人
    /// </summary>
    public virtual string Payee { get; set; }

    /// <summary>
    /// 结算时间
    /// </summary>
    public virtual DateTime CutoffTime { get; set; }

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
/// 病人费用结算单信息主键请求类
/// </summary>
public class KeyFinalStatementInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
