// Stand-in for the SqlSugarCore package (not served): the mapping attributes. The work is handed to EF Core + Npgsql (see SugarDbContext).
namespace SqlSugar;

/// <summary>
/// 表映射：表名与表说明
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class SugarTable : Attribute
{
    public SugarTable(string tableName, string? tableDescription = null)
    {
        TableName = tableName;
        TableDescription = tableDescription;
    }

    public string TableName { get; set; }

    public string? TableDescription { get; set; }
}

/// <summary>
/// 列映射
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class SugarColumn : Attribute
{
    public string? ColumnName { get; set; }

    public string? ColumnDescription { get; set; }

    public bool IsPrimaryKey { get; set; }

    public bool IsIdentity { get; set; }

    public string? DefaultValue { get; set; }

    public int Length { get; set; }

    public int DecimalDigits { get; set; }

    public bool IsNullable { get; set; }

    public string? ColumnDataType { get; set; }

    public bool IsIgnore { get; set; }

    public bool IsOnlyIgnoreInsert { get; set; }

    public bool IsOnlyIgnoreUpdate { get; set; }
}

/// <summary>
/// 索引：名称中的 {table} 换成表名
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class SugarIndex : Attribute
{
    public SugarIndex(string indexName, string fieldName, OrderByType sortType, bool isUnique = false)
        : this(indexName, [(fieldName, sortType)], isUnique) { }

    public SugarIndex(string indexName, string fieldName1, OrderByType sortType1, string fieldName2, OrderByType sortType2, bool isUnique = false)
        : this(indexName, [(fieldName1, sortType1), (fieldName2, sortType2)], isUnique) { }

    public SugarIndex(string indexName, string fieldName1, OrderByType sortType1, string fieldName2, OrderByType sortType2,
        string fieldName3, OrderByType sortType3, bool isUnique = false)
        : this(indexName, [(fieldName1, sortType1), (fieldName2, sortType2), (fieldName3, sortType3)], isUnique) { }

    private SugarIndex(string indexName, (string Field, OrderByType Sort)[] fields, bool isUnique)
    {
        IndexName = indexName;
        Fields = fields;
        IsUnique = isUnique;
    }

    public string IndexName { get; }

    public (string Field, OrderByType Sort)[] Fields { get; }

    public bool IsUnique { get; }
}

/// <summary>
/// 导航属性（不映射为列）
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class Navigate : Attribute
{
    public Navigate(NavigateType navigatType, string name)
    {
        NavigatType = navigatType;
        Name = name;
    }

    public NavigateType NavigatType { get; }

    public string Name { get; }
}

/// <summary>
/// 导航类型
/// </summary>
public enum NavigateType
{
    OneToOne,
    OneToMany,
    ManyToOne,
    ManyToMany
}

/// <summary>
/// 排序方式
/// </summary>
public enum OrderByType
{
    Asc,
    Desc
}

/// <summary>
/// 查询表达式中可用的函数
/// </summary>
public static class SqlFunc
{
    /// <summary>
    /// 为 null 或空字符串（查询中译为 string.IsNullOrEmpty）
    /// </summary>
    public static bool IsNullOrEmpty(object? thisValue) => thisValue is null || thisValue.ToString() == "";
}
