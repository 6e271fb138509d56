using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置医嘱频次信息请求参数
/// </summary>
public class SetFrequencyInfoRequest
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
    /// 频次编码，对应医嘱信息中的频次值
    /// </summary>
    public virtual string FrequencyCode { get; set; }

    /// <summary>
    /// 频次说明
    /// </summary>
    public virtual string Explain { get; set; }

    /// <summary>
    /// 周期内执行次数
    /// </summary>
    public virtual int ExecutedCounter { get; set; }

    /// <summary>
    /// 频次周期
    /// </summary>
    public virtual int FreqInterval { get; set; }

    /// <summary>
    /// 频次周期单位
    /// </summary>
    public virtual FreqIntervalUnit FreqIntervalUnit { get; set; }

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
    /// 三方厂家数据频次唯一标识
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
/// 医嘱频次信息关键字请求参数
/// </summary>
public class KeyFrequencyInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
