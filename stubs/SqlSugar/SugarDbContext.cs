// Stand-in for the SqlSugarCore package (not served): the EF Core + Npgsql model that the SqlSugar stand-in hands its work to.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace SqlSugar;

/// <summary>
/// EF Core 上下文：模型取自本程序集与适配器插件中全部 [SugarTable] 实体
/// </summary>
internal sealed class SugarDbContext : DbContext
{
    private static readonly ConcurrentDictionary<string, DbContextOptions<SugarDbContext>> _options = new();

    /// <summary>
    /// 全部实体类型（本替身所在程序集及引用它的已加载程序集（适配器插件）中标注 [SugarTable] 的类，首次建模时读取）
    /// </summary>
    internal static readonly Type[] EntityTypes = AppDomain.CurrentDomain.GetAssemblies()
        .Where(a => a == typeof(SugarTable).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(SugarTable).Assembly.GetName().Name))
        .SelectMany(a => a.GetTypes())
        .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetCustomAttribute<SugarTable>() != null)
        .ToArray();

    public SugarDbContext(string connectionString)
        : base(_options.GetOrAdd(connectionString, cs => new DbContextOptionsBuilder<SugarDbContext>().UseNpgsql(cs).Options))
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var type in EntityTypes)
        {
            var table = type.GetCustomAttribute<SugarTable>()!;
            var entity = modelBuilder.Entity(type);
            entity.ToTable(table.TableName, t => t.HasComment(table.TableDescription));
            var keys = new List<string>();
            foreach (var p in MappableProperties(type))
            {
                var col = p.GetCustomAttribute<SugarColumn>();
                if (!IsScalar(p.PropertyType) || p.IsDefined(typeof(Navigate)) || col?.IsIgnore == true
                    || p.SetMethod?.IsPublic != true)
                {
                    entity.Ignore(p.Name);
                    continue;
                }
                var property = entity.Property(p.Name);
                if (!string.IsNullOrEmpty(col?.ColumnName)) property.HasColumnName(col.ColumnName);
                if (!string.IsNullOrEmpty(col?.ColumnDescription)) property.HasComment(col.ColumnDescription);
                if (col?.IsPrimaryKey == true) keys.Add(p.Name);
                if (p.PropertyType == typeof(string))
                {
                    // Every string column is nullable here whatever IsNullable says, unlike
                    // SqlSugar CodeFirst, which creates a column NOT NULL unless IsNullable is
                    // true. DefaultValue, IsOnlyIgnoreInsert and IsOnlyIgnoreUpdate are not read
                    // by this stub either.
                    property.IsRequired(false);
                    if (col?.ColumnDataType is { Length: > 0 } dataType)
                        property.HasColumnType(dataType.Split(',').Contains("text") ? "text" : dataType.Split(',')[0]);
                    else if (col?.Length > 0) property.HasMaxLength(col.Length);
                }
                else if ((Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType) == typeof(decimal) && col?.Length > 0)
                {
                    property.HasPrecision(col.Length, col.DecimalDigits);
                }
            }
            // 主键取 IsPrimaryKey 列；其中有 Id 时只取 Id（各处都按 Id 定位一行）；都没有时取 Id
            if (keys.Count == 0 || keys.Contains("Id")) keys = ["Id"];
            entity.HasKey(keys.ToArray());
            // Key values are never generated by the database here and IsIdentity is not read,
            // unlike SqlSugar, where IsIdentity makes the column auto-increment.
            foreach (var key in keys) entity.Property(key).ValueGeneratedNever();
        }
    }

    /// <summary>
    /// 建表脚本：可重复执行（CREATE TABLE / INDEX IF NOT EXISTS），含 [SugarIndex] 索引；types 为空时为全部表
    /// </summary>
    internal string CreateTablesScript(Type[] types)
    {
        var wanted = Model.GetEntityTypes().Where(e => types.Length == 0 || types.Contains(e.ClrType)).ToList();
        var tables = wanted.Select(e => e.GetTableName()!).ToHashSet();
        var script = new StringBuilder();
        foreach (var statement in Regex.Split(Database.GenerateCreateScript(), @";\s*\n"))
        {
            var sql = statement.Trim();
            if (sql.Length == 0) continue;
            // CREATE TABLE t / COMMENT ON TABLE t / COMMENT ON COLUMN t.c / CREATE [UNIQUE] INDEX i ON t（名称可能带引号）
            var m = Regex.Match(sql, "^(?:CREATE TABLE|COMMENT ON TABLE|COMMENT ON COLUMN|CREATE (?:UNIQUE )?INDEX (?:\"[^\"]+\"|\\w+) ON) (?:\"([^\"]+)\"|(\\w+))");
            if (!m.Success || !tables.Contains(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)) continue;
            sql = Regex.Replace(sql, "^CREATE (UNIQUE )?(TABLE|INDEX) ", "CREATE $1$2 IF NOT EXISTS ");
            script.Append(sql).Append(";\n");
        }
        foreach (var e in wanted)
        {
            var table = e.GetTableName()!;
            var store = StoreObjectIdentifier.Table(table, e.GetSchema());
            foreach (var index in e.ClrType.GetCustomAttributes<SugarIndex>())
            {
                var columns = index.Fields.Select(f => e.FindProperty(f.Field)?.GetColumnName(store)).ToList();
                if (columns.Any(c => c == null)) continue;
                var name = index.IndexName.Replace("{table}", table);
                var list = string.Join(", ", index.Fields.Select((f, i) => $"\"{columns[i]}\"" + (f.Sort == OrderByType.Desc ? " DESC" : "")));
                script.Append($"CREATE {(index.IsUnique ? "UNIQUE " : "")}INDEX IF NOT EXISTS \"{name}\" ON \"{table}\" ({list});\n");
            }
        }
        return script.ToString();
    }

    /// <summary>
    /// 公共实例属性（同名只取派生最深的一个）
    /// </summary>
    private static IEnumerable<PropertyInfo> MappableProperties(Type type) =>
        type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0)
            .GroupBy(p => p.Name)
            .Select(g => g.OrderByDescending(p => Depth(p.DeclaringType!)).First());

    private static int Depth(Type t)
    {
        var depth = 0;
        for (var b = t.BaseType; b != null; b = b.BaseType) depth++;
        return depth;
    }

    private static bool IsScalar(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
               || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[])
               || type == typeof(DateOnly) || type == typeof(TimeOnly);
    }
}
