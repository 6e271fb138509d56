/*
 * A fetch filter that lets a record through only if the person in its payload is one of the
 * reimbursement apply users, matched by ID card number. ExecutingAsync cancels the context and
 * returns early when the payload is empty. For data types marked with OnlyReimbTargetAttribute it
 * also cancels when the payload maps to no person, no users are found, or no user matches.
 * GetApplyUsersAsync reads the user list from the cache and falls back to the apply-user client
 * when the cache is empty.
 */
using System.Reflection;
using Rendanix.Caching;
using Rendanix.Reimbursement.Client;
using Mapster;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.Reimbursement.Response;

namespace Rendanix.DataSync.Filters;

/// <summary>
/// 仅报销目标获取过滤器
/// </summary>
public class OnlyReimbTargetFilter : FetchFilter
{
    /// <summary>
    /// 执行顺序
    /// </summary>
    public override int Order => 1;

    /// <summary>
    /// 判断当前用户数据是否可执行
    /// </summary>
    /// <param name="filterContext"></param>
    /// <returns></returns>
    public override bool CanExecute(FilterContext filterContext)
        => filterContext.DataType.IsDefined(typeof(OnlyReimbTargetAttribute), true);

    /// <summary>
    /// 执行前方法
    /// </summary>
    /// <param name="context"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public override async Task ExecutingAsync(ExecutingContext context, CancellationToken cancellationToken = default)
    {
        if(!context.Payload.HasVal())
        {
            context.IsCancelled = true;
            return;
        }
        // Types without the attribute skip the matching and go straight to the base filter.
        if (CanExecute(context))
        {
            var personnel = context.Payload.Adapt<Model.SimplePersonnel>();
            if(!personnel.HasVal())
            {
                context.IsCancelled = true;
                return;
            }

            var users = await GetApplyUsersAsync(context.ServiceProvider, cancellationToken);
            if(users.IsEmpty())
            {
                context.IsCancelled = true;
                return;
            }

            // Both sides are trimmed and compared ignoring case, so " 11ab " matches "11AB".
            if(!users.Any(p => string.Equals(p.IdCardNum?.Trim(), personnel.IdCardNum?.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                context.IsCancelled = true;
                return;
            }
        }
        // Reached only when none of the checks above set IsCancelled.
        await base.ExecutingAsync(context, cancellationToken);
    }

    /// <summary>
    /// 获取报销用户
    /// </summary>
    /// <param name="serviceProvider"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<IEnumerable<SimpleApplyUserResponse>?> GetApplyUsersAsync(
        IServiceProvider serviceProvider, CancellationToken cancellationToken)
    {
        IEnumerable<SimpleApplyUserResponse>? result = null;
        // With no cache service registered, the result stays null, the client is never called, and
        // the caller cancels.
        if(serviceProvider.GetService<ICacheService>() is ICacheService cache)
        {
            var cacheKey = "Rendanix.DataSync:ApplyUsers:Simple";
            result = cache.Get<List<SimpleApplyUserResponse>>(cacheKey);
            if(result.IsEmpty())
            {
                if(serviceProvider.GetService<IApplyUserClient>() is IApplyUserClient client)
                {
                    result = await client.GetSimplesAsync(cancellationToken: cancellationToken);
                    if(result.HasVal())
                    {
                        // Only a non-empty list is cached for 20 minutes, so an empty reply is
                        // fetched again on the next call.
                        cache.Set(cacheKey, result, TimeSpan.FromMinutes(20));
                    }
                }
            }
        }
        return result;
    }
}
