namespace Rendanix.Model;

/// <summary>
/// 分页列表
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IPagedList<T>
{
    /// <summary>
    /// 当前页码（从 1 开始）
    /// </summary>
    int PageIndex { get; }

    /// <summary>
    /// 每页条数
    /// </summary>
    int PageSize { get; }

    /// <summary>
    /// 总条数
    /// </summary>
    int TotalCount { get; }

    /// <summary>
    /// 总页数
    /// </summary>
    int TotalPages { get; }

    /// <summary>
    /// 当前页数据
    /// </summary>
    IList<T> Items { get; }
}

/// <summary>
/// 分页列表
/// </summary>
/// <typeparam name="T"></typeparam>
public class PagedList<T> : IPagedList<T>
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public PagedList(IList<T> items, int pageIndex, int pageSize, int totalCount)
    {
        Items = items;
        PageIndex = pageIndex;
        PageSize = pageSize;
        TotalCount = totalCount;
        TotalPages = pageSize > 0 ? (totalCount + pageSize - 1) / pageSize : 0;
    }

    /// <inheritdoc/>
    public int PageIndex { get; }

    /// <inheritdoc/>
    public int PageSize { get; }

    /// <inheritdoc/>
    public int TotalCount { get; }

    /// <inheritdoc/>
    public int TotalPages { get; }

    /// <inheritdoc/>
    public IList<T> Items { get; }
}
