// Stand-in for the platform's sign-in service (not rebuilt here): the current user's tenant, read from the request's TenantId claim, 0 when anonymous.
using Furion.DependencyInjection;
using Microsoft.AspNetCore.Http;

namespace Rendanix.Model;

/// <summary>
/// 当前用户
/// </summary>
public interface IUserManager
{
    /// <summary>
    /// 当前用户的租户 Id
    /// </summary>
    long TenantId { get; }
}

/// <summary>
/// 从请求的 TenantId 声明读取当前用户
/// </summary>
public class UserManager : IUserManager, IScoped
{
    private readonly IHttpContextAccessor _httpContextAccessor;

    /// <summary>
    /// 构造函数
    /// </summary>
    public UserManager(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    /// <inheritdoc/>
    public long TenantId => long.TryParse(_httpContextAccessor.HttpContext?.User.FindFirst(nameof(TenantId))?.Value, out var id) ? id : 0;
}
