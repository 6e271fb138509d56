/*
 * Generic repository over a scoped SqlSugar client. Reads build queryables from Context, and
 * writes go through Insertable, Deleteable or Updateable. The key property is found once per
 * entity type by reflection. InsertAsync uses it to fill a zero long key from the Yitter id
 * generator. FakeDeleteAsync finds IsDeleted and ModifyTime by name and updates only those
 * columns.
 */
using System.Linq.Expressions;
using System.Reflection;
using SqlSugar;
using Yitter.IdGenerator;

namespace Rendanix.DataAccess.SqlSugar;

/// <summary>
/// SqlSugar 仓储
/// </summary>
/// <typeparam name="T">实体类型</typeparam>
public class SqlSugarRepository<T> : ISqlSugarRepository<T> where T : class
{
    /// <summary>
    /// 主键属性（Id，否则 [SugarColumn(IsPrimaryKey = true)]）
    /// </summary>
    private static readonly PropertyInfo? _keyProperty =
        typeof(T).GetProperties().FirstOrDefault(p => p.Name == "Id")
        ?? typeof(T).GetProperties().FirstOrDefault(p => p.GetCustomAttribute<SugarColumn>()?.IsPrimaryKey == true);

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="context">作用域内的 SqlSugar 客户端</param>
    public SqlSugarRepository(ISqlSugarClient context)
    {
        Context = context;
    }

    /// <summary>
    /// SqlSugar 客户端
    /// </summary>
    public virtual ISqlSugarClient Context { get; }

    /// <inheritdoc/>
    public virtual ISugarQueryable<T> AsQueryable()
    {
        return Context.Queryable<T>();
    }

    /// <inheritdoc/>
    public virtual Task<bool> IsAnyAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default)
    {
        return Context.Queryable<T>().Where(whereExpression).AnyAsync(cancellationToken);
    }

    /// <inheritdoc/>
    public virtual Task<T> GetFirstAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default)
    {
        return Context.Queryable<T>().FirstAsync(whereExpression, cancellationToken);
    }

    /// <inheritdoc/>
    public virtual async Task<bool> InsertAsync(T insertObj, CancellationToken cancellationToken = default)
    {
        // Only a long key that still holds 0 gets a generated id. A key that is already set, or a
        // key of another type, is inserted as given. With no Id property and no IsPrimaryKey
        // column, _keyProperty is null and this step is skipped.
        if (_keyProperty?.PropertyType == typeof(long) && (long)_keyProperty.GetValue(insertObj)! == 0)
        {
            _keyProperty.SetValue(insertObj, YitIdHelper.NextId());
        }
        // True when at least one row was written; the affected count itself is not returned.
        return await Context.Insertable(insertObj).ExecuteCommandAsync(cancellationToken) > 0;
    }

    /// <inheritdoc/>
    public virtual async Task<bool> DeleteAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default)
    {
        // False when the expression matched no rows.
        return await Context.Deleteable<T>().Where(whereExpression).ExecuteCommandAsync(cancellationToken) > 0;
    }

    /// <inheritdoc/>
    public virtual Task<int> FakeDeleteAsync(T entity, CancellationToken cancellationToken = default)
    {
        // IsDeleted must be a bool property named exactly IsDeleted; otherwise the call throws
        // before the entity or the database is touched.
        var isDeleted = typeof(T).GetProperties().FirstOrDefault(p => p.Name == "IsDeleted" && p.PropertyType == typeof(bool))
                        ?? throw new InvalidOperationException($"{typeof(T).Name} 没有 IsDeleted 属性，不能假删除");
        isDeleted.SetValue(entity, true);
        var columns = new List<string> { isDeleted.Name };
        // ModifyTime is optional. When it is present as DateTime or DateTime?, it is stamped with
        // local time and written in the same update.
        var modifyTime = typeof(T).GetProperties().FirstOrDefault(p => p.Name == "ModifyTime" && (p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?)));
        if (modifyTime != null)
        {
            modifyTime.SetValue(entity, DateTime.Now);
            columns.Add(modifyTime.Name);
        }
        // UpdateColumns limits the UPDATE to IsDeleted and, if found, ModifyTime, so other unsaved
        // changes on the entity are not written. Returns the affected row count.
        return Context.Updateable(entity).UpdateColumns(columns.ToArray()).ExecuteCommandAsync(cancellationToken);
    }

    /// <inheritdoc/>
    public virtual IUpdateable<T> AsUpdateable(T updateObj)
    {
        return Context.Updateable(updateObj);
    }

    /// <inheritdoc/>
    public virtual IUpdateable<T> AsUpdateable()
    {
        return Context.Updateable<T>();
    }
}
