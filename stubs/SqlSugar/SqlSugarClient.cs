// Stand-in for the SqlSugarCore package (not served): the scoped client (queries, writes, Ado transactions, CodeFirst),
// handing the work to EF Core + Npgsql through one DbContext per client.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace SqlSugar;

/// <summary>
/// 数据库类型
/// </summary>
public enum DbType
{
    PostgreSQL
}

/// <summary>
/// 连接配置
/// </summary>
public class ConnectionConfig
{
    public string ConnectionString { get; set; } = "";

    public DbType DbType { get; set; } = DbType.PostgreSQL;
}

/// <summary>
/// 事务
/// </summary>
public interface IAdo
{
    void BeginTran();

    void CommitTran();

    void RollbackTran();
}

/// <summary>
/// 建表
/// </summary>
public interface ICodeFirst
{
    /// <summary>
    /// 建表（已有的表与索引不动）；不传类型时为全部 [SugarTable] 实体
    /// </summary>
    void InitTables(params Type[] entityTypes);
}

/// <summary>
/// 客户端
/// </summary>
public interface ISqlSugarClient : IDisposable
{
    IAdo Ado { get; }

    ICodeFirst CodeFirst { get; }

    ISugarQueryable<T> Queryable<T>() where T : class;

    IInsertable<T> Insertable<T>(T insertObj) where T : class;

    IUpdateable<T> Updateable<T>(T updateObj) where T : class;

    IUpdateable<T> Updateable<T>() where T : class;

    IDeleteable<T> Deleteable<T>() where T : class;
}

/// <summary>
/// 客户端：一个作用域一个，持有一个 EF DbContext（同一连接、同一事务）
/// </summary>
public class SqlSugarClient(ConnectionConfig config) : ISqlSugarClient, IAdo, ICodeFirst
{
    private SugarDbContext? _context;
    private int _tranCount;

    static SqlSugarClient()
    {
        // 实体使用 DateTime.Now（Kind=Local），写入 timestamp without time zone
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
    }

    private SugarDbContext Context => _context ??= new SugarDbContext(config.ConnectionString);

    public IAdo Ado => this;

    public ICodeFirst CodeFirst => this;

    public ISugarQueryable<T> Queryable<T>() where T : class => new SugarQueryable<T>(Context, Context.Set<T>().AsNoTracking());

    public IInsertable<T> Insertable<T>(T insertObj) where T : class => new SugarInsertable<T>(Context, insertObj);

    public IUpdateable<T> Updateable<T>(T updateObj) where T : class => new SugarUpdateable<T>(Context, updateObj);

    public IUpdateable<T> Updateable<T>() where T : class => new SugarUpdateable<T>(Context, null);

    public IDeleteable<T> Deleteable<T>() where T : class => new SugarDeleteable<T>(Context);

    void IAdo.BeginTran()
    {
        if (_tranCount++ == 0) Context.Database.BeginTransaction();
    }

    void IAdo.CommitTran()
    {
        if (_tranCount > 0 && --_tranCount == 0) Context.Database.CommitTransaction();
    }

    void IAdo.RollbackTran()
    {
        if (_tranCount == 0) return;
        _tranCount = 0;
        Context.Database.RollbackTransaction();
    }

    void ICodeFirst.InitTables(params Type[] entityTypes)
    {
        // In this stub an existing table is left unchanged and an empty type list creates every
        // mapped table. SqlSugar's InitTables also adds the columns that are missing from an
        // existing table.
        var script = Context.CreateTablesScript(entityTypes);
        if (script.Length == 0) return;
        Context.Database.OpenConnection();
        try
        {
            using var command = Context.Database.GetDbConnection().CreateCommand();
            command.CommandText = script;
            command.Transaction = Context.Database.CurrentTransaction?.GetDbTransaction();
            command.ExecuteNonQuery();
        }
        finally
        {
            Context.Database.CloseConnection();
        }
    }

    public void Dispose()
    {
        _context?.Dispose();
        GC.SuppressFinalize(this);
    }
}
