namespace Rendanix.Model.Request;

/// <summary>
/// 设置同步状态请求
/// </summary>
public class SetSyncStatusRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }
}

/// <summary>
/// 同步结果请求（业务平台的同步应答）
/// </summary>
public class SyncResultRequest
{
    /// <summary>
    /// 数据表名
    /// </summary>
    public virtual string? TableName { get; set; }

    /// <summary>
    /// 本平台数据 Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 业务平台 Id
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步时间
    /// </summary>
    public virtual DateTime SyncTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 结果投递的事件名
    /// </summary>
    public virtual string? ResultEventId { get; set; }
}
