// Stand-in for the SqlSugarCore package (not served): ISugarQueryable<T> (and 2 to 5 left-joined tables), handing the work to EF Core + Npgsql.
using System.Linq.Expressions;
using Mapster;
using Microsoft.EntityFrameworkCore;

namespace SqlSugar;

/// <summary>
/// 单表查询
/// </summary>
public interface ISugarQueryable<T>
{
    /// <summary>
    /// This interface has only the members listed here. SqlSugar's ISugarQueryable also offers many
    /// others, such as GroupBy and ToPageListAsync, and none of them exist in this stub.
    /// </summary>
    ISugarQueryable<T> Where(Expression<Func<T, bool>> expression);

    ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

    ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T> OrderByDescending(Expression<Func<T, object>> expression);

    ISugarQueryable<T> Skip(int num);

    ISugarQueryable<T> Take(int num);

    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression);

    /// <summary>
    /// 按属性名投影（Mapster ProjectToType）
    /// </summary>
    ISugarQueryable<TResult> Select<TResult>();

    ISugarQueryable<T, T2> LeftJoin<T2>(Expression<Func<T, T2, bool>> joinExpression);

    /// <summary>
    /// 第一条，没有时为 default
    /// </summary>
    Task<T> FirstAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 满足条件的第一条，没有时为 default
    /// </summary>
    Task<T> FirstAsync(Expression<Func<T, bool>> expression, CancellationToken cancellationToken = default);

    Task<List<T>> ToListAsync(CancellationToken cancellationToken = default);

    Task<bool> AnyAsync(CancellationToken cancellationToken = default);

    Task<int> CountAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// 2 表左连接查询
/// </summary>
public interface ISugarQueryable<T, T2>
{
    /// <summary>
    /// In SqlSugar, a joined queryable also inherits the single-table members. These joined
    /// interfaces have no Skip, Take or execution calls, so a query over joins must end in Select
    /// to an ISugarQueryable&lt;TResult&gt; before it can run.
    /// </summary>
    ISugarQueryable<T, T2> Where(Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> expression);

    ISugarQueryable<T, T2> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2> WhereIF(bool isWhere, Expression<Func<T, T2, bool>> expression);

    ISugarQueryable<T, T2> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2> OrderBy(Expression<Func<T, T2, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2> OrderByDescending(Expression<Func<T, object>> expression);

    ISugarQueryable<T, T2> OrderByDescending(Expression<Func<T, T2, object>> expression);

    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> expression);

    ISugarQueryable<T, T2, T3> LeftJoin<T3>(Expression<Func<T, T2, T3, bool>> joinExpression);
}

/// <summary>
/// 3 表左连接查询
/// </summary>
public interface ISugarQueryable<T, T2, T3>
{
    ISugarQueryable<T, T2, T3> Where(Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3> Where(Expression<Func<T, T2, T3, bool>> expression);

    ISugarQueryable<T, T2, T3> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3> WhereIF(bool isWhere, Expression<Func<T, T2, T3, bool>> expression);

    ISugarQueryable<T, T2, T3> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3> OrderBy(Expression<Func<T, T2, T3, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3> OrderByDescending(Expression<Func<T, object>> expression);

    ISugarQueryable<T, T2, T3> OrderByDescending(Expression<Func<T, T2, T3, object>> expression);

    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, TResult>> expression);

    ISugarQueryable<T, T2, T3, T4> LeftJoin<T4>(Expression<Func<T, T2, T3, T4, bool>> joinExpression);
}

/// <summary>
/// 4 表左连接查询
/// </summary>
public interface ISugarQueryable<T, T2, T3, T4>
{
    ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, T2, T3, T4, bool>> expression);

    ISugarQueryable<T, T2, T3, T4> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3, T4> WhereIF(bool isWhere, Expression<Func<T, T2, T3, T4, bool>> expression);

    ISugarQueryable<T, T2, T3, T4> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3, T4> OrderBy(Expression<Func<T, T2, T3, T4, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3, T4> OrderByDescending(Expression<Func<T, object>> expression);

    ISugarQueryable<T, T2, T3, T4> OrderByDescending(Expression<Func<T, T2, T3, T4, object>> expression);

    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, TResult>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> LeftJoin<T5>(Expression<Func<T, T2, T3, T4, T5, bool>> joinExpression);
}

/// <summary>
/// 5 表左连接查询
/// </summary>
public interface ISugarQueryable<T, T2, T3, T4, T5>
{
    ISugarQueryable<T, T2, T3, T4, T5> Where(Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> Where(Expression<Func<T, T2, T3, T4, T5, bool>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> WhereIF(bool isWhere, Expression<Func<T, bool>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> WhereIF(bool isWhere, Expression<Func<T, T2, T3, T4, T5, bool>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3, T4, T5> OrderBy(Expression<Func<T, T2, T3, T4, T5, object>> expression, OrderByType orderByType = OrderByType.Asc);

    ISugarQueryable<T, T2, T3, T4, T5> OrderByDescending(Expression<Func<T, object>> expression);

    ISugarQueryable<T, T2, T3, T4, T5> OrderByDescending(Expression<Func<T, T2, T3, T4, T5, object>> expression);

    /// <summary>
    /// Joins stop at five tables in this stub, so this interface has no LeftJoin. SqlSugar's
    /// queryables accept more joined tables.
    /// </summary>
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, T5, TResult>> expression);
}

/// <summary>
/// 左连接的一行：T1..T5 依次为各表实体（未连上的表为 null）
/// </summary>
public sealed class JoinRow<TTable1, TTable2, TTable3, TTable4, TTable5>
{
    public TTable1 T1 { get; set; } = default!;

    public TTable2 T2 { get; set; } = default!;

    public TTable3 T3 { get; set; } = default!;

    public TTable4 T4 { get; set; } = default!;

    public TTable5 T5 { get; set; } = default!;
}

/// <summary>
/// 查询的共同部分：EF IQueryable（元素为实体或 JoinRow）与各表的 lambda 改写
/// </summary>
internal abstract class SugarQueryableBase(DbContext db, IQueryable query, Type[] tables)
{
    protected readonly DbContext Db = db;

    protected IQueryable Query = query;

    protected readonly Type[] Tables = tables;

    /// <summary>
    /// 第 i 张表在行中的取值：单表即行本身，多表为 row.T{i+1}
    /// </summary>
    private Expression Access(Expression row, int i) => Tables.Length == 1 ? row : Expression.Property(row, "T" + (i + 1));

    /// <summary>
    /// 把 (a, b, ...) => body 改写为 row => body；投影时连接表（非首表）的值类型成员读作 (V?)x ?? default(V)
    /// </summary>
    private LambdaExpression Rewrite(LambdaExpression lambda, bool projection, Type? resultType = null)
    {
        var row = Expression.Parameter(Query.ElementType, "row");
        var map = lambda.Parameters.Select((p, i) => (p, Access(row, i))).ToDictionary(x => x.p, x => x.Item2);
        var body = new Rewriter(map, lambda.Parameters.Skip(1).ToHashSet(), projection).Visit(lambda.Body);
        return resultType == null
            ? Expression.Lambda(body, row)
            : Expression.Lambda(typeof(Func<,>).MakeGenericType(row.Type, resultType), body, row);
    }

    protected void AddWhere(LambdaExpression predicate) => Query = Call(nameof(Queryable.Where), Query, Rewrite(predicate, false));

    /// <summary>
    /// 排序：new { a.X, a.Y } 依次按每个成员；已排序时接着 ThenBy
    /// </summary>
    protected void AddOrder(LambdaExpression key, bool descending)
    {
        var lambda = Rewrite(key, false);
        var body = StripToObject(lambda.Body);
        IEnumerable<Expression> keys = body is NewExpression { Members: not null } n ? n.Arguments : [body];
        foreach (var k in keys)
        {
            var ordered = typeof(IOrderedQueryable).IsAssignableFrom(Query.Expression.Type);
            var method = (ordered ? "ThenBy" : "OrderBy") + (descending ? "Descending" : "");
            Query = Call(method, Query, Expression.Lambda(k, lambda.Parameters), k.Type);
        }
    }

    protected ISugarQueryable<TResult> SelectCore<TResult>(LambdaExpression selector) =>
        new SugarQueryable<TResult>(Db, (IQueryable<TResult>)Call(nameof(Queryable.Select), Query, Rewrite(selector, true, typeof(TResult)), typeof(TResult)));

    /// <summary>
    /// 左连接：SelectMany(row => set.Where(on).DefaultIfEmpty(), (row, b) => new JoinRow { T1.., Tn = b })
    /// </summary>
    protected (IQueryable Query, Type[] Tables) JoinCore(Type joined, LambdaExpression on)
    {
        Type[] tables = [.. Tables, joined];
        var rowType = typeof(JoinRow<,,,,>).MakeGenericType([.. tables, .. Enumerable.Repeat(typeof(object), 5 - tables.Length)]);
        var row = Expression.Parameter(Query.ElementType, "row");
        var b = on.Parameters[^1];
        var map = on.Parameters.SkipLast(1).Select((p, i) => (p, Access(row, i))).ToDictionary(x => x.p, x => x.Item2);
        var set = ((IQueryable)typeof(SugarQueryableBase).GetMethod(nameof(SetOf), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
            .MakeGenericMethod(joined).Invoke(null, [Db])!).Expression;
        var matched = Expression.Call(typeof(Queryable), nameof(Queryable.Where), [joined], set,
            Expression.Quote(Expression.Lambda(new Rewriter(map, [], false).Visit(on.Body), b)));
        var collection = Expression.Lambda(typeof(Func<,>).MakeGenericType(row.Type, typeof(IEnumerable<>).MakeGenericType(joined)),
            Expression.Call(typeof(Queryable), nameof(Queryable.DefaultIfEmpty), [joined], matched), row);
        var item = Expression.Parameter(joined, "b");
        var result = Expression.Lambda(Expression.MemberInit(Expression.New(rowType),
            tables.Select((_, i) => Expression.Bind(rowType.GetProperty("T" + (i + 1))!, i < Tables.Length ? Access(row, i) : item))), row, item);
        var call = Expression.Call(typeof(Queryable), nameof(Queryable.SelectMany), [row.Type, joined, rowType],
            Query.Expression, Expression.Quote(collection), Expression.Quote(result));
        return (Query.Provider.CreateQuery(call), tables);
    }

    private static IQueryable<TEntity> SetOf<TEntity>(DbContext db) where TEntity : class => db.Set<TEntity>();

    private static IQueryable Call(string method, IQueryable source, LambdaExpression lambda, params Type[] typeArguments) =>
        source.Provider.CreateQuery(Expression.Call(typeof(Queryable), method, [source.ElementType, .. typeArguments],
            source.Expression, Expression.Quote(lambda)));

    internal static Expression StripToObject(Expression e) =>
        e is UnaryExpression { NodeType: ExpressionType.Convert, Type: var t } u && t == typeof(object) ? u.Operand : e;

    /// <summary>
    /// 参数换成行成员；SqlFunc.IsNullOrEmpty 换成 string.IsNullOrEmpty
    /// </summary>
    private sealed class Rewriter(Dictionary<ParameterExpression, Expression> map, HashSet<ParameterExpression> joined, bool projection)
        : ExpressionVisitor
    {
        protected override Expression VisitParameter(ParameterExpression node) => map.TryGetValue(node, out var e) ? e : node;

        protected override Expression VisitMember(MemberExpression node)
        {
            var visited = base.VisitMember(node);
            if (projection && node.Expression is ParameterExpression p && joined.Contains(p)
                && node.Type.IsValueType && Nullable.GetUnderlyingType(node.Type) == null)
            {
                return Expression.Coalesce(Expression.Convert(visited, typeof(Nullable<>).MakeGenericType(node.Type)), Expression.Default(node.Type));
            }
            return visited;
        }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.DeclaringType != typeof(SqlFunc) || node.Method.Name != nameof(SqlFunc.IsNullOrEmpty))
                return base.VisitMethodCall(node);
            var arg = StripToObject(Visit(node.Arguments[0]));
            return arg.Type == typeof(string)
                ? Expression.Call(typeof(string).GetMethod(nameof(string.IsNullOrEmpty), [typeof(string)])!, arg)
                : Expression.Equal(Expression.Convert(arg, typeof(object)), Expression.Constant(null));
        }
    }
}

/// <summary>
/// 单表查询（查询不跟踪实体）
/// </summary>
internal sealed class SugarQueryable<T>(DbContext db, IQueryable<T> query) : SugarQueryableBase(db, query, [typeof(T)]), ISugarQueryable<T>
{
    private IQueryable<T> Typed => (IQueryable<T>)Query;

    public ISugarQueryable<T> Where(Expression<Func<T, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T> OrderByDescending(Expression<Func<T, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<T> Skip(int num) { Query = Typed.Skip(num); return this; }

    public ISugarQueryable<T> Take(int num) { Query = Typed.Take(num); return this; }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> expression) => SelectCore<TResult>(expression);

    public ISugarQueryable<TResult> Select<TResult>() => new SugarQueryable<TResult>(Db, Typed.ProjectToType<TResult>());

    public ISugarQueryable<T, T2> LeftJoin<T2>(Expression<Func<T, T2, bool>> joinExpression)
    {
        var (query, tables) = JoinCore(typeof(T2), joinExpression);
        return new SugarQueryable<T, T2>(Db, query, tables);
    }

    public async Task<T> FirstAsync(CancellationToken cancellationToken = default) => (await Typed.FirstOrDefaultAsync(cancellationToken))!;

    public Task<T> FirstAsync(Expression<Func<T, bool>> expression, CancellationToken cancellationToken = default) => Where(expression).FirstAsync(cancellationToken);

    public Task<List<T>> ToListAsync(CancellationToken cancellationToken = default) => Typed.ToListAsync(cancellationToken);

    public Task<bool> AnyAsync(CancellationToken cancellationToken = default) => Typed.AnyAsync(cancellationToken);

    public Task<int> CountAsync(CancellationToken cancellationToken = default) => Typed.CountAsync(cancellationToken);
}

internal sealed class SugarQueryable<T, T2>(DbContext db, IQueryable query, Type[] tables)
    : SugarQueryableBase(db, query, tables), ISugarQueryable<T, T2>
{
    public ISugarQueryable<T, T2> Where(Expression<Func<T, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2> WhereIF(bool isWhere, Expression<Func<T, T2, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2> OrderBy(Expression<Func<T, T2, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2> OrderByDescending(Expression<Func<T, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<T, T2> OrderByDescending(Expression<Func<T, T2, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> expression) => SelectCore<TResult>(expression);

    public ISugarQueryable<T, T2, T3> LeftJoin<T3>(Expression<Func<T, T2, T3, bool>> joinExpression)
    {
        var (query, tables) = JoinCore(typeof(T3), joinExpression);
        return new SugarQueryable<T, T2, T3>(Db, query, tables);
    }
}

internal sealed class SugarQueryable<T, T2, T3>(DbContext db, IQueryable query, Type[] tables)
    : SugarQueryableBase(db, query, tables), ISugarQueryable<T, T2, T3>
{
    public ISugarQueryable<T, T2, T3> Where(Expression<Func<T, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3> Where(Expression<Func<T, T2, T3, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3> WhereIF(bool isWhere, Expression<Func<T, T2, T3, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3> OrderBy(Expression<Func<T, T2, T3, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3> OrderByDescending(Expression<Func<T, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<T, T2, T3> OrderByDescending(Expression<Func<T, T2, T3, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, TResult>> expression) => SelectCore<TResult>(expression);

    public ISugarQueryable<T, T2, T3, T4> LeftJoin<T4>(Expression<Func<T, T2, T3, T4, bool>> joinExpression)
    {
        var (query, tables) = JoinCore(typeof(T4), joinExpression);
        return new SugarQueryable<T, T2, T3, T4>(Db, query, tables);
    }
}

internal sealed class SugarQueryable<T, T2, T3, T4>(DbContext db, IQueryable query, Type[] tables)
    : SugarQueryableBase(db, query, tables), ISugarQueryable<T, T2, T3, T4>
{
    public ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, T2, T3, T4, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4> WhereIF(bool isWhere, Expression<Func<T, T2, T3, T4, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3, T4> OrderBy(Expression<Func<T, T2, T3, T4, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3, T4> OrderByDescending(Expression<Func<T, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<T, T2, T3, T4> OrderByDescending(Expression<Func<T, T2, T3, T4, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, TResult>> expression) => SelectCore<TResult>(expression);

    public ISugarQueryable<T, T2, T3, T4, T5> LeftJoin<T5>(Expression<Func<T, T2, T3, T4, T5, bool>> joinExpression)
    {
        var (query, tables) = JoinCore(typeof(T5), joinExpression);
        return new SugarQueryable<T, T2, T3, T4, T5>(Db, query, tables);
    }
}

internal sealed class SugarQueryable<T, T2, T3, T4, T5>(DbContext db, IQueryable query, Type[] tables)
    : SugarQueryableBase(db, query, tables), ISugarQueryable<T, T2, T3, T4, T5>
{
    public ISugarQueryable<T, T2, T3, T4, T5> Where(Expression<Func<T, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> Where(Expression<Func<T, T2, T3, T4, T5, bool>> expression) { AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> WhereIF(bool isWhere, Expression<Func<T, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> WhereIF(bool isWhere, Expression<Func<T, T2, T3, T4, T5, bool>> expression) { if (isWhere) AddWhere(expression); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> OrderBy(Expression<Func<T, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> OrderBy(Expression<Func<T, T2, T3, T4, T5, object>> expression, OrderByType orderByType = OrderByType.Asc) { AddOrder(expression, orderByType == OrderByType.Desc); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> OrderByDescending(Expression<Func<T, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<T, T2, T3, T4, T5> OrderByDescending(Expression<Func<T, T2, T3, T4, T5, object>> expression) { AddOrder(expression, true); return this; }

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, T5, TResult>> expression) => SelectCore<TResult>(expression);
}
