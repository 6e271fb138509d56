namespace Rendanix.Model;

/// <summary>
/// 同步结果（投递到调用方的结果队列）
/// </summary>
public class SyncResult
{
    /// <summary>
    /// 数据表名
    /// </summary>
    public virtual string? TableName { get; set; }

    /// <summary>
    /// 调用方数据 Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 本平台业务 Id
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
    /// 同步成功
    /// </summary>
    public static SyncResult Success(string? tableName, long id, long businessId)
        => new() { TableName = tableName, Id = id, BusinessId = businessId, SyncStatus = SyncStatus.Success };

    /// <summary>
    /// 同步失败
    /// </summary>
    public static SyncResult Fail(string? tableName, long id, long businessId)
        => new() { TableName = tableName, Id = id, BusinessId = businessId, SyncStatus = SyncStatus.Fail };
}
