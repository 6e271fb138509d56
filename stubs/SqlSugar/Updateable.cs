// Stand-in for the SqlSugarCore package (not served): IUpdateable<T> / IInsertable<T> / IDeleteable<T>, handing the work to EF Core + Npgsql
// (ExecuteUpdate / ExecuteDelete, so untracked entities are written without attaching them).
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace SqlSugar;

/// <summary>
/// 更新
/// </summary>
public interface IUpdateable<T> where T : class
{
    /// <summary>
    /// 先对实体执行 action
    /// </summary>
    IUpdateable<T> ReSetValue(Action<T> setValueExpression);

    /// <summary>
    /// ignoreAllNullColumns：值为 null 的列不更新（IsOnlyIgnoreUpdate 列总不更新）
    /// </summary>
    IUpdateable<T> IgnoreColumns(bool ignoreAllNullColumns, bool isOffIdentity = false, bool ignoreAllDefaultValue = false, bool ignoreAllObjectColumns = false);

    /// <summary>
    /// 只更新这些列（属性名）
    /// </summary>
    IUpdateable<T> UpdateColumns(params string[] columns);

    /// <summary>
    /// x => x.P == value：把 P 设为 value
    /// </summary>
    IUpdateable<T> SetColumns(Expression<Func<T, bool>> columns);

    IUpdateable<T> SetColumnsIF(bool isUpdateColumns, Expression<Func<T, bool>> columns);

    IUpdateable<T> Where(Expression<Func<T, bool>> expression);

    /// <summary>
    /// 更新的行数
    /// </summary>
    Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default);

    Task<bool> ExecuteCommandHasChangeAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// 插入
/// </summary>
public interface IInsertable<T> where T : class
{
    Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// 删除
/// </summary>
public interface IDeleteable<T> where T : class
{
    IDeleteable<T> Where(Expression<Func<T, bool>> expression);

    Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default);
}

internal sealed class SugarUpdateable<T>(DbContext db, T? entity) : IUpdateable<T> where T : class
{
    private static readonly MethodInfo SetPropertyMethod = typeof(UpdateSettersBuilder<T>).GetMethods()
        .Single(m => m.Name == nameof(UpdateSettersBuilder<T>.SetProperty) && m.GetParameters()[1].ParameterType.IsGenericParameter);

    private readonly List<(PropertyInfo Property, object? Value)> _sets = [];
    private readonly List<Expression<Func<T, bool>>> _wheres = [];
    private bool _ignoreNull;
    private bool _ignoreDefault;
    private string[]? _only;

    public IUpdateable<T> ReSetValue(Action<T> setValueExpression)
    {
        if (entity != null) setValueExpression(entity);
        return this;
    }

    /// <summary>
    /// isOffIdentity and ignoreAllObjectColumns are accepted but have no effect in this stub; only
    /// the null and default-value flags are kept, unlike SqlSugar, which acts on all four.
    /// </summary>
    public IUpdateable<T> IgnoreColumns(bool ignoreAllNullColumns, bool isOffIdentity = false, bool ignoreAllDefaultValue = false, bool ignoreAllObjectColumns = false)
    {
        _ignoreNull = ignoreAllNullColumns;
        _ignoreDefault = ignoreAllDefaultValue;
        return this;
    }

    public IUpdateable<T> UpdateColumns(params string[] columns)
    {
        _only = columns;
        return this;
    }

    public IUpdateable<T> SetColumns(Expression<Func<T, bool>> columns)
    {
        if (columns.Body is not BinaryExpression { NodeType: ExpressionType.Equal } equal
            || StripConvert(equal.Left) is not MemberExpression { Member: PropertyInfo property })
            throw new NotSupportedException($"SetColumns 只支持 x => x.P == value：{columns}");
        // The right-hand side is compiled and run once in memory, so it can only use captured
        // values; a right side that reads the row, such as x.Num == x.Num + 1, fails here, while
        // SqlSugar turns it into SQL.
        var value = Expression.Lambda<Func<object?>>(Expression.Convert(equal.Right, typeof(object))).Compile(preferInterpretation: true)();
        _sets.Add((property, ToPropertyType(value, property.PropertyType)));
        return this;
    }

    public IUpdateable<T> SetColumnsIF(bool isUpdateColumns, Expression<Func<T, bool>> columns) => isUpdateColumns ? SetColumns(columns) : this;

    public IUpdateable<T> Where(Expression<Func<T, bool>> expression)
    {
        _wheres.Add(expression);
        return this;
    }

    public async Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default)
    {
        IQueryable<T> query = db.Set<T>();
        var sets = _sets.ToList();
        if (entity != null)
        {
            var entityType = db.Model.FindEntityType(typeof(T))!;
            var x = Expression.Parameter(typeof(T), "x");
            foreach (var key in entityType.FindPrimaryKey()!.Properties)
            {
                // 主键值放进 StrongBox，EF 把它当参数（而不是常量）
                var box = Activator.CreateInstance(typeof(StrongBox<>).MakeGenericType(key.ClrType), key.PropertyInfo!.GetValue(entity))!;
                var equal = Expression.Equal(Expression.Property(x, key.PropertyInfo!), Expression.Field(Expression.Constant(box), "Value"));
                query = query.Where(Expression.Lambda<Func<T, bool>>(equal, x));
            }
            foreach (var property in entityType.GetProperties())
            {
                if (property.IsPrimaryKey() || property.PropertyInfo is not { } info) continue;
                if (info.GetCustomAttribute<SugarColumn>()?.IsOnlyIgnoreUpdate == true) continue;
                if (_only != null && !_only.Contains(info.Name)) continue;
                var value = info.GetValue(entity);
                if (_ignoreNull && value == null) continue;
                if (_ignoreDefault && (value == null || (info.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(info.PropertyType))))) continue;
                sets.Add((info, value));
            }
        }
        foreach (var where in _wheres) query = query.Where(where);
        if (sets.Count == 0) return 0;
        return await query.ExecuteUpdateAsync(builder =>
        {
            foreach (var (property, value) in sets)
            {
                var x = Expression.Parameter(typeof(T), "x");
                var selector = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeof(T), property.PropertyType), Expression.Property(x, property), x);
                SetPropertyMethod.MakeGenericMethod(property.PropertyType).Invoke(builder, [selector, value]);
            }
        }, cancellationToken);
    }

    public async Task<bool> ExecuteCommandHasChangeAsync(CancellationToken cancellationToken = default) => await ExecuteCommandAsync(cancellationToken) > 0;

    private static Expression StripConvert(Expression e) => e is UnaryExpression { NodeType: ExpressionType.Convert } u ? StripConvert(u.Operand) : e;

    private static object? ToPropertyType(object? value, Type type)
    {
        var target = Nullable.GetUnderlyingType(type) ?? type;
        if (value == null || target.IsInstanceOfType(value)) return value;
        return target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target);
    }
}

internal sealed class SugarInsertable<T>(DbContext db, T entity) : IInsertable<T> where T : class
{
    public async Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default)
    {
        var entry = db.Add(entity);
        try
        {
            // SaveChangesAsync writes and counts every pending change the context already tracks,
            // not just this entity, whereas a SqlSugar insert writes and counts only its own row.
            return await db.SaveChangesAsync(cancellationToken);
        }
        finally
        {
            entry.State = EntityState.Detached;
        }
    }
}

internal sealed class SugarDeleteable<T>(DbContext db) : IDeleteable<T> where T : class
{
    private IQueryable<T> _query = db.Set<T>();

    public IDeleteable<T> Where(Expression<Func<T, bool>> expression)
    {
        _query = _query.Where(expression);
        return this;
    }

    public Task<int> ExecuteCommandAsync(CancellationToken cancellationToken = default) => _query.ExecuteDeleteAsync(cancellationToken);
}
