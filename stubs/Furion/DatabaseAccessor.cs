// Stand-in for the Furion framework (not served): entity markers and the unit of work (one database transaction around an HTTP action).
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;

namespace Furion.DatabaseAccessor
{
    /// <summary>实体标记</summary>
    public interface IEntity { }

    /// <summary>指定数据库上下文定位器的实体标记</summary>
    public interface IEntity<TDbContextLocator> { }

    /// <summary>私有实体标记</summary>
    public interface IPrivateEntity { }

    /// <summary>主库上下文定位器</summary>
    public sealed class MasterDbContextLocator { }

    /// <summary>
    /// 工作单元：HTTP 操作在一个数据库事务中执行，成功提交，异常回滚
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UnitOfWorkAttribute : Attribute, IAsyncActionFilter
    {
        /// <inheritdoc/>
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var db = context.HttpContext.RequestServices.GetRequiredService<ISqlSugarClient>();
            // This stub opens the transaction on the SqlSugar client, whereas Furion's own
            // attribute works on its EF Core database contexts.
            db.Ado.BeginTran();
            var executed = await next();
            if (executed.Exception == null || executed.ExceptionHandled)
                db.Ado.CommitTran();
            else
                db.Ado.RollbackTran();
        }
    }
}

namespace Furion.TimeCrontab
{
    /// <summary>
    /// Cron 表达式格式
    /// </summary>
    public enum CronStringFormat
    {
        /// <summary>默认格式（分 时 天 月 周）</summary>
        Default = 0,

        /// <summary>带年份</summary>
        WithYears = 1,

        /// <summary>带秒</summary>
        WithSeconds = 2,

        /// <summary>带秒和年份</summary>
        WithSecondsAndYears = 3,
    }
}
