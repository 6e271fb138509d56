using System.Linq.Expressions;
using SqlSugar;

namespace Rendanix.DataAccess.SqlSugar;

/// <summary>
/// SqlSugar 仓储接口
/// </summary>
/// <typeparam name="T">实体类型</typeparam>
public interface ISqlSugarRepository<T> where T : class
{
    /// <summary>
    /// 查询（不跟踪实体）
    /// </summary>
    /// <returns></returns>
    ISugarQueryable<T> AsQueryable();

    /// <summary>
    /// 是否存在满足条件的数据
    /// </summary>
    /// <param name="whereExpression">条件</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns></returns>
    Task<bool> IsAnyAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default);

    /// <summary>
    /// 满足条件的第一条数据，没有时为 null
    /// </summary>
    /// <param name="whereExpression">条件</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns></returns>
    Task<T> GetFirstAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default);

    /// <summary>
    /// 新增（主键 Id 为 0 时先取雪花 Id）
    /// </summary>
    /// <param name="insertObj">实体</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns>是否成功</returns>
    Task<bool> InsertAsync(T insertObj, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除满足条件的数据（物理删除）
    /// </summary>
    /// <param name="whereExpression">条件</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns>是否删除了数据</returns>
    Task<bool> DeleteAsync(Expression<Func<T, bool>> whereExpression, CancellationToken cancellationToken = default);

    /// <summary>
    /// 假删除：IsDeleted 置为 true（有 ModifyTime 时一并更新）
    /// </summary>
    /// <param name="entity">实体</param>
    /// <param name="cancellationToken">取消任务Token</param>
    /// <returns>更新的行数</returns>
    Task<int> FakeDeleteAsync(T entity, CancellationToken cancellationToken = default);

    /// <summary>
    /// 按主键更新该实体
    /// </summary>
    /// <param name="updateObj">实体</param>
    /// <returns></returns>
    IUpdateable<T> AsUpdateable(T updateObj);

    /// <summary>
    /// 按条件更新指定列（SetColumns + Where）
    /// </summary>
    /// <returns></returns>
    IUpdateable<T> AsUpdateable();
}
