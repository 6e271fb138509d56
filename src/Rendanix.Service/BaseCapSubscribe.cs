using DotNetCore.CAP;
using Microsoft.Extensions.DependencyInjection;

namespace Rendanix.Service;

/// <summary>
/// CAP 订阅服务基类：每次调用在新的作用域中解析服务并执行
/// </summary>
/// <typeparam name="TService">服务类型</typeparam>
public abstract class BaseCapSubscribe<TService> : ICapSubscribe where TService : notnull
{
    /// <summary>
    /// 作用域工厂
    /// </summary>
    protected readonly IServiceScopeFactory _scopeFactory;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="scopeFactory"></param>
    protected BaseCapSubscribe(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    /// <summary>
    /// 在新的作用域中执行服务方法
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    protected virtual async Task ExecuteAsync(Func<TService, Task> action)
    {
        using var scope = _scopeFactory.CreateScope();
        await action(scope.ServiceProvider.GetRequiredService<TService>());
    }
}
