// Stand-in for the Furion framework (not served): startup classes, App.GetConfig and configurable options.
using Furion.ConfigurableOptions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Furion
{
    /// <summary>
    /// 启动配置基类：程序启动时找到每个子类并调用其 ConfigureServices(IServiceCollection)
    /// </summary>
    public abstract class AppStartup
    {
        /// <summary>
        /// 调用程序集中每个 AppStartup 子类的 ConfigureServices
        /// </summary>
        public static void ConfigureAll(IServiceCollection services, params System.Reflection.Assembly[] assemblies)
        {
            foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(AppStartup)) && !t.IsAbstract))
            {
                type.GetMethod("ConfigureServices", new[] { typeof(IServiceCollection) })?.Invoke(Activator.CreateInstance(type), new object[] { services });
            }
        }
    }

    /// <summary>
    /// 全局应用对象
    /// </summary>
    public static class App
    {
        /// <summary>
        /// 应用配置
        /// </summary>
        public static IConfiguration Configuration { get; set; } = new ConfigurationBuilder().Build();

        /// <summary>
        /// 读取配置项
        /// </summary>
        public static T GetConfig<T>(string key) => Configuration.GetSection(key).Get<T>()!;
    }
}

namespace Furion.ConfigurableOptions
{
    /// <summary>
    /// 可在绑定后再配置的选项
    /// </summary>
    public interface IConfigurableOptions<TOptions> where TOptions : class
    {
        /// <summary>
        /// 绑定后配置
        /// </summary>
        void PostConfigure(TOptions options, IConfiguration configuration);
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// 选项注册扩展
    /// </summary>
    public static class ConfigurableOptionsServiceCollectionExtensions
    {
        /// <summary>
        /// 绑定与类名（去掉 Options 后缀）同名的配置节
        /// </summary>
        public static IServiceCollection AddConfigurableOptions<TOptions>(this IServiceCollection services) where TOptions : class
        {
            var name = typeof(TOptions).Name;
            var section = Furion.App.Configuration.GetSection(name.EndsWith("Options") ? name[..^"Options".Length] : name);
            services.AddOptions<TOptions>().Bind(section).PostConfigure(options => (options as IConfigurableOptions<TOptions>)?.PostConfigure(options, section));
            return services;
        }
    }
}
