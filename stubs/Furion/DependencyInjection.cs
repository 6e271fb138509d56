// Stand-in for the Furion framework (not served): the dependency-injection markers and the scan that registers the classes carrying them.
using System.Reflection;
using DotNetCore.CAP;
using Furion.DynamicApiController;
using Microsoft.Extensions.DependencyInjection;

namespace Furion.DependencyInjection
{
    /// <summary>瞬时服务标记</summary>
    public interface ITransient { }

    /// <summary>作用域服务标记</summary>
    public interface IScoped { }

    /// <summary>单例服务标记</summary>
    public interface ISingleton { }

    /// <summary>私有依赖标记（不对外注册）</summary>
    public interface IPrivateDependency { }

    /// <summary>
    /// 按标记接口注册服务
    /// </summary>
    public static class DependencyInjectionServiceCollectionExtensions
    {
        private static readonly Type[] Markers = { typeof(ITransient), typeof(IScoped), typeof(ISingleton), typeof(IPrivateDependency), typeof(IDynamicApiController), typeof(ICapSubscribe) };

        /// <summary>
        /// 注册程序集中带标记的类：以自身及其每个接口（标记接口除外）注册；CAP 订阅类只以自身注册一次
        /// </summary>
        public static IServiceCollection AddDependencyInjection(this IServiceCollection services, params Assembly[] assemblies)
        {
            // Only the assemblies passed in are scanned here. Furion's own AddDependencyInjection
            // takes no assemblies and scans the application's effective types instead.
            foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                var interfaces = type.GetInterfaces();
                ServiceLifetime lifetime;
                if (interfaces.Contains(typeof(ITransient))) lifetime = ServiceLifetime.Transient;
                else if (interfaces.Contains(typeof(IScoped))) lifetime = ServiceLifetime.Scoped;
                else if (interfaces.Contains(typeof(ISingleton))) lifetime = ServiceLifetime.Singleton;
                else continue;

                services.Add(new ServiceDescriptor(type, type, lifetime));
                if (typeof(ICapSubscribe).IsAssignableFrom(type)) continue;
                foreach (var serviceType in interfaces.Where(i => !Markers.Contains(i) && !i.IsGenericTypeDefinition))
                {
                    services.Add(new ServiceDescriptor(serviceType, sp => sp.GetRequiredService(type), lifetime));
                }
            }
            return services;
        }
    }
}
