using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置同步项请求对象
/// </summary>
public class SetSyncItemsRequest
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
    /// 数据MD5（用于判断数据有无发生变更）
    /// </summary>
    public virtual string DataMD5 { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; }
}

/// <summary>
/// 同步项主键请求对象
/// </summary>
public class KeySyncItemsRequest
{
    /// <summary>
    /// 主键
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 同步项分页请求对象
/// </summary>
public class PageSyncItemsRequest : PageRequest
{
}

/// <summary>
/// 同步项列表请求对象
/// </summary>
public class ListSyncItemsRequest
{
}

/// <summary>
/// 按三方数据唯一标识获取同步项请求对象
/// </summary>
public class GetOutRequest
{
    /// <summary>
    /// 对应数据表
    /// </summary>
    public virtual string TableName { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; }
}

/// <summary>
/// 获取业务平台唯一标识请求对象
/// </summary>
public class GetBusinessIdRequest
{
    /// <summary>
    /// 对应数据表
    /// </summary>
    public virtual string TableName { get; set; }

    /// <summary>
    /// 对应数据表中的主键 Id
    /// </summary>
    public virtual long TableId { get; set; }
}

/// <summary>
/// 设置业务平台唯一标识请求对象
/// </summary>
public class SetBusinessIdRequest
{
    /// <summary>
    /// 对应数据表
    /// </summary>
    public virtual string TableName { get; set; }

    /// <summary>
    /// 对应数据表中的主键 Id
    /// </summary>
    public virtual long TableId { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }
}
