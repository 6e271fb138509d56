namespace Rendanix.Model.Request;

/// <summary>
/// 分页请求基类
/// </summary>
public class PageRequest
{
    /// <summary>
    /// 页码（从 1 开始）
    /// </summary>
    public virtual int PageIndex { get; set; } = 1;

    /// <summary>
    /// 每页条数
    /// </summary>
    public virtual int PageSize { get; set; } = 20;

    /// <summary>
    /// 排序字段
    /// </summary>
    public virtual string? OrderField { get; set; }

    /// <summary>
    /// 是否升序
    /// </summary>
    public virtual bool? IsAsc { get; set; }
}
