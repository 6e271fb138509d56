namespace Rendanix.DataSync.Response;

/// <summary>
/// 同步项响应对象
/// </summary>
public class SyncItemsResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 对应数据表
    /// </summary>
    public virtual string TableName { get; set; }

    /// <summary>
    /// 对应数据表中的主键 Id
    /// </summary>
    public virtual long TableId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 数据MD5
    /// </summary>
    public virtual string DataMD5 { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; }
}

/// <summary>
/// 同步项列表项响应对象
/// </summary>
public class SyncItemsItemResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 对应数据表
    /// </summary>
    public virtual string TableName { get; set; }

    /// <summary>
    /// 对应数据表中的主键 Id
    /// </summary>
    public virtual long TableId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 数据MD5
    /// </summary>
    public virtual string DataMD5 { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; }
}
