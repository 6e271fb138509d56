/*
 * Adds request-driven sorting and paging to SqlSugar queries. OrderBuilder resolves a sort name to
 * a property of T by reflection. It tries the request's field first, then a chain of defaults. The
 * paging methods normalize the page index and size, count the whole query, then fetch one page,
 * optionally projecting the rows, and wrap both results in a PagedList.
 */
using System.Linq.Expressions;
using Mapster;
using Rendanix.Model;
using Rendanix.Model.Request;
using SqlSugar;

namespace Rendanix.DataAccess.SqlSugar;

/// <summary>
/// 查询扩展：排序、分页
/// </summary>
public static class SugarQueryableExtensions
{
    /// <summary>
    /// 排序：有 request.OrderField 时按它（request.IsAsc 为 true 时升序，否则降序）；
    /// 否则按 orderBy / orderColumn / defaultOrderField（defaultIsAsc 为 true 时升序，否则降序）
    /// </summary>
    /// <typeparam name="T">实体类型</typeparam>
    /// <param name="queryable">查询</param>
    /// <param name="request">分页请求</param>
    /// <param name="orderBy">默认排序字段</param>
    /// <param name="defaultOrderField">默认排序字段（前两者都没有时使用）</param>
    /// <param name="defaultIsAsc">默认排序是否升序</param>
    /// <param name="orderColumn">默认排序字段</param>
    /// <returns></returns>
    public static ISugarQueryable<T> OrderBuilder<T>(this ISugarQueryable<T> queryable, PageRequest request, string? orderBy = null,
        string? defaultOrderField = "Id", bool defaultIsAsc = false, string? orderColumn = null)
    {
        // request may be null, and then the defaults are used. A request field that names no
        // usable property also falls through to the defaults instead of failing.
        if (TryOrderBy(queryable, request?.OrderField, request?.IsAsc == true)) return queryable;
        // Priority is orderBy, then orderColumn, then defaultOrderField. For example, orderBy null
        // and orderColumn "CreateTime" sorts by CreateTime using defaultIsAsc. If the chosen name
        // matches no property, no order is applied.
        var field = !string.IsNullOrWhiteSpace(orderBy) ? orderBy : !string.IsNullOrWhiteSpace(orderColumn) ? orderColumn : defaultOrderField;
        TryOrderBy(queryable, field, defaultIsAsc);
        return queryable;
    }

    /// <summary>
    /// 分页：跳过 (PageIndex - 1) * PageSize 条，取 PageSize 条，并统计总条数
    /// </summary>
    /// <typeparam name="T">数据类型</typeparam>
    /// <param name="queryable">查询</param>
    /// <param name="request">分页请求</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns></returns>
    public static async Task<IPagedList<T>> ToPagedListAsync<T>(this ISugarQueryable<T> queryable, PageRequest request, CancellationToken cancellationToken = default)
    {
        var (pageIndex, pageSize) = PageOf(request);
        // The count runs on the unpaged query, so TotalCount is the full number of matches. It is
        // a separate query from the page fetch.
        var totalCount = await queryable.CountAsync(cancellationToken);
        // Example: PageIndex 3 and PageSize 20 skip 40 rows and take rows 41 to 60. A page past
        // the end gives an empty list with the real TotalCount.
        var items = await queryable.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToListAsync(cancellationToken);
        return new PagedList<T>(items, pageIndex, pageSize, totalCount);
    }

    /// <summary>
    /// 分页并按属性名投影为 TResult（Mapster）
    /// </summary>
    /// <typeparam name="TEntity">实体类型</typeparam>
    /// <typeparam name="TResult">结果类型</typeparam>
    /// <param name="queryable">查询</param>
    /// <param name="request">分页请求</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns></returns>
    public static async Task<IPagedList<TResult>> ToPagedListAsync<TEntity, TResult>(this ISugarQueryable<TEntity> queryable, PageRequest request, CancellationToken cancellationToken = default)
    {
        var (pageIndex, pageSize) = PageOf(request);
        var totalCount = await queryable.CountAsync(cancellationToken);
        // The projection is applied after Skip/Take, so only the rows of this page are mapped to
        // TResult, by matching property names.
        var items = await queryable.Skip((pageIndex - 1) * pageSize).Take(pageSize).Select<TResult>().ToListAsync(cancellationToken);
        return new PagedList<TResult>(items, pageIndex, pageSize, totalCount);
    }

    /// <summary>
    /// 按属性名（不区分大小写）排序；没有该属性时不排序
    /// </summary>
    private static bool TryOrderBy<T>(ISugarQueryable<T> queryable, string? field, bool isAsc)
    {
        if (string.IsNullOrWhiteSpace(field)) return false;
        // The match is case-insensitive on the trimmed name. Only value-type or string properties
        // qualify, so collection and navigation properties are never used as sort keys.
        var property = typeof(T).GetProperties().FirstOrDefault(p => string.Equals(p.Name, field.Trim(), StringComparison.OrdinalIgnoreCase)
                                                                     && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)));
        if (property == null) return false;
        var x = Expression.Parameter(typeof(T), "x");
        // Builds x => (object)x.Prop. The boxing Convert lets a single Func<T, object> type serve
        // every property type.
        var key = Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.Property(x, property), typeof(object)), x);
        queryable.OrderBy(key, isAsc ? OrderByType.Asc : OrderByType.Desc);
        return true;
    }

    /// <summary>
    /// A PageIndex below 1 becomes 1, and a missing or non-positive PageSize becomes 20. For
    /// example, PageIndex 0 with PageSize 0, or a null request, gives (1, 20).
    /// </summary>
    private static (int PageIndex, int PageSize) PageOf(PageRequest request) =>
        (Math.Max(1, request?.PageIndex ?? 1), request?.PageSize > 0 ? request.PageSize : 20);
}
