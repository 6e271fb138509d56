using Rendanix.DataAccess;
using SqlSugar;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 抓取对象： 实体类对象
/// </summary>
[SugarTable("fetch_task", "抓取任务")]
public class FetchTask : Entity<long>
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public FetchTask()
    {
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="adapterAssemblyName">适配器程序集名称</param>
    /// <param name="adapterTypeName">完全限定名</param>
    /// <param name="description">描述</param>
    public FetchTask(string adapterAssemblyName, string adapterTypeName, string? description)
    {
        AdapterAssemblyName = adapterAssemblyName;
        AdapterTypeName = adapterTypeName;
        Description = description;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">主键</param>
    /// <param name="adapterAssemblyName">适配器程序集名称</param>
    /// <param name="adapterTypeName">完全限定名</param>
    /// <param name="description">描述</param>
    public FetchTask(long id, string adapterAssemblyName, string adapterTypeName, string? description)
    {
        Id = id;
        AdapterAssemblyName = adapterAssemblyName;
        AdapterTypeName = adapterTypeName;
        Description = description;
    }

    /// <summary>
    /// 适配器程序集名称
    /// </summary>
    [SugarColumn(ColumnDescription = "适配器程序集名称", Length = EntityConstants.MaxStringLength, IsNullable = false)]
    public string AdapterAssemblyName { get; set; } = null!;

    /// <summary>
    /// 完全限定名
    /// </summary>
    [SugarColumn(ColumnDescription = "完全限定名", Length = EntityConstants.MaxStringLength, IsNullable = false)]
    public string AdapterTypeName { get; set; } = null!;

    /// <summary>
    /// 描述
    /// </summary>
    [SugarColumn(ColumnDescription = "描述", Length = EntityConstants.MaxStringLength, IsNullable = true)]
    public string? Description { get; set; }
}
