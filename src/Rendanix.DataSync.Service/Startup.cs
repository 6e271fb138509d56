/*
 * Registers SyncSettingsOptions at startup so services can inject IOptions<SyncSettingsOptions>.
 */
using Furion;
using Rendanix.DataSync.Options;
using Microsoft.Extensions.DependencyInjection;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 程序启动配置类
/// </summary>
public class Startup : AppStartup
{
    public void ConfigureServices(IServiceCollection services)
    {
        services.AddConfigurableOptions<SyncSettingsOptions>();
    }
}
