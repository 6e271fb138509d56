using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人检验明细信息请求对象
/// </summary>
public class SetPatientCheckoutDetailRequest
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
    /// 检验信息ID，病人检验信息唯一标识
    /// </summary>
    public virtual long CheckoutId { get; set; }

    /// <summary>
    /// 检验明细编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 检验明细名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 检验明细单位
    /// </summary>
    public virtual string Unit { get; set; }

    /// <summary>
    /// 检验明细参考值范围
    /// </summary>
    public virtual string ReferenceValue { get; set; }

    /// <summary>
    /// 检验明细结果值
    /// </summary>
    public virtual string CheckoutValue { get; set; }

    /// <summary>
    /// 高低标识
    /// </summary>
    public virtual HighLowFlag HighLowFlag { get; set; } = HighLowFlag.EMPTY;

    /// <summary>
    /// 检验报告时间
    /// </summary>
    public virtual DateTime ReportTime { get; set; }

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
    /// 三方厂家数据病人检验明细信息唯一标识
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
/// 病人检验明细信息主键请求对象
/// </summary>
public class KeyPatientCheckoutDetailRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人检验明细信息分页请求对象
/// </summary>
public class PagePatientCheckoutDetailRequest : PageRequest
{
}

/// <summary>
/// 病人检验明细信息列表请求对象
/// </summary>
public class ListPatientCheckoutDetailRequest
{
}
