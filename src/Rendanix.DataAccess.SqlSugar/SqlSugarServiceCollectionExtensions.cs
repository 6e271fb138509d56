using Microsoft.Extensions.DependencyInjection;
using SqlSugar;

namespace Rendanix.DataAccess.SqlSugar;

/// <summary>
/// SqlSugar 服务注册
/// </summary>
public static class SqlSugarServiceCollectionExtensions
{
    /// <summary>
    /// 注册作用域内的 SqlSugar 客户端（PostgreSQL）与 ISqlSugarRepository&lt;T&gt;
    /// </summary>
    /// <param name="services">服务集合</param>
    /// <param name="connectionString">数据库连接字符串</param>
    /// <returns></returns>
    public static IServiceCollection AddSqlSugar(this IServiceCollection services, string connectionString)
    {
        // 实体使用 DateTime.Now，须在 Npgsql 首次使用前开启旧时间戳行为
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        services.AddScoped<ISqlSugarClient>(_ => new SqlSugarClient(new ConnectionConfig
        {
            ConnectionString = connectionString,
            DbType = DbType.PostgreSQL
        }));
        services.AddScoped(typeof(ISqlSugarRepository<>), typeof(SqlSugarRepository<>));
        return services;
    }
}
