using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 病人检验明细信息响应对象
/// </summary>
public class PatientCheckoutDetailResponse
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
    public virtual HighLowFlag HighLowFlag { get; set; }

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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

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

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}

/// <summary>
/// 病人检验明细信息列表项响应对象
/// </summary>
public class PatientCheckoutDetailItemResponse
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
    public virtual HighLowFlag HighLowFlag { get; set; }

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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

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

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}
