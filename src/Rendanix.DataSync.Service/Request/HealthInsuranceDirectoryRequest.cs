namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置医保报销目录信息请求类
/// </summary>
public class SetHealthInsuranceDirectoryRequest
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
    /// 分类编码
    /// </summary>
    public virtual string ClassificationCode { get; set; }

    /// <summary>
    /// 分类名称
    /// </summary>
    public virtual string ClassificationName { get; set; }

    /// <summary>
    /// 药品类别
    /// </summary>
    public virtual string DrugType { get; set; }

    /// <summary>
    /// 项目编码
    /// </summary>
    public virtual string ItemCoding { get; set; }

    /// <summary>
    /// 项目名称
    /// </summary>
    public virtual string ItemName { get; set; }

    /// <summary>
    /// 报销比例
    /// </summary>
    public virtual string Ratio { get; set; }

    /// <summary>
    /// 是否停用
    /// </summary>
    public virtual bool IsStop { get; set; }

    /// <summary>
    /// 启用时间
    /// </summary>
    public virtual DateTime ActiveTime { get; set; }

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
/// 医保报销目录信息主键请求类
/// </summary>
public class KeyHealthInsuranceDirectoryRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
