namespace Rendanix.Model.Request;

/// <summary>
/// 同步请求（平台间同步数据的消息体）
/// </summary>
/// <typeparam name="T">数据类型</typeparam>
public class SyncRequest<T>
{
    /// <summary>
    /// 发送方数据 Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 数据表名
    /// </summary>
    public virtual string? TableName { get; set; }

    /// <summary>
    /// 接收方业务 Id（大于 0 时表示接收方已有该数据）
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 是否删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 结果投递的事件名
    /// </summary>
    public virtual string? ResultEventId { get; set; }

    /// <summary>
    /// 数据
    /// </summary>
    public virtual T? Data { get; set; }
}
