/*
 * Starts the web host: it loads this assembly plus the adapter plugin assemblies listed in
 * configuration, then registers services, fetch filters, controllers, SqlSugar and CAP on one
 * PostgreSQL connection string. After building, it gives MessageCenter the root provider, creates
 * tables for each [SugarTable] type and serves controllers.
 */
using System.Reflection;
using Furion;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Filters;
using SqlSugar;

AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

var builder = WebApplication.CreateBuilder(args);
App.Configuration = builder.Configuration;

// 本程序集与配置中的适配器插件程序集
var assemblies = new[] { typeof(Program).Assembly }
    .Concat((builder.Configuration.GetSection("AdapterAssemblies").Get<string[]>() ?? Array.Empty<string>())
        .Select(name => Assembly.LoadFrom(Path.IsPathRooted(name) ? name : Path.Combine(AppContext.BaseDirectory, name))))
    .ToArray();

AppStartup.ConfigureAll(builder.Services, assemblies);
builder.Services.AddDependencyInjection(assemblies);
foreach (var filter in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(FetchFilter)) && !t.IsAbstract))
{
    // Every concrete FetchFilter subclass is registered under FetchFilter, so all of them come
    // back as IEnumerable<FetchFilter>.
    builder.Services.AddSingleton(typeof(FetchFilter), filter);
}
builder.Services.AddMemoryCache();
builder.Services.AddHttpContextAccessor();
builder.Services.AddControllers(options =>
    {
        options.Conventions.Add(new DynamicApiControllerConvention());
        options.Filters.Add<FriendlyExceptionFilter>();
        options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
    })
    .ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new DynamicApiControllerFeatureProvider()));

var connectionString = builder.Configuration.GetConnectionString("DataSync")!;
builder.Services.AddSqlSugar(connectionString);
builder.Services.AddCap(options =>
{
    options.UsePostgreSql(connectionString);
    options.UseInMemoryMessageQueue();
});
TypeAdapterConfig.GlobalSettings.Scan(assemblies);

var app = builder.Build();
// This must run before any PublishAsync, or MessageCenter's provider is still null.
MessageCenter.Configure(app.Services);

// 建表：每个 [SugarTable] 实体
using (var scope = app.Services.CreateScope())
{
    // ISqlSugarClient is scoped, so it needs this scope.
    scope.ServiceProvider.GetRequiredService<ISqlSugarClient>().CodeFirst
        .InitTables(assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsDefined(typeof(SugarTable), false)).ToArray());
}

app.MapControllers();
app.Run();

/// <summary>
/// 程序入口
/// </summary>
public partial class Program
{
}
