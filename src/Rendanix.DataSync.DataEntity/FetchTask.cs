/*
 * Maps a fetch task to the FetchTask table through SqlSugar, where each row names the adapter by
 * assembly name and type name. The unique index on that pair allows at most one row per adapter
 * type. IsDeleted supports soft deletion. CreateTime and ModifyTime start at DateTime.Now when the
 * object is constructed, because property initializers run before any constructor body. CreateTime
 * is marked IsOnlyIgnoreUpdate, so it is written on insert and left unchanged by updates. The
 * parameterless constructor leaves all other members at their defaults.
 */
namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 抓取任务数据模型实体类
    /// </summary>
    [SqlSugar.SugarTable("FetchTask", "抓取任务表")]
    [System.ComponentModel.DataAnnotations.Schema.Table("FetchTask")]
    [Rendanix.Model.SysTableAttribute]
    [System.Serializable]
    [SqlSugar.SugarIndex("index_{table}_adapterTypeName", nameof(AdapterAssemblyName), SqlSugar.OrderByType.Asc, nameof(AdapterTypeName), SqlSugar.OrderByType.Asc, true)] // 二级索引
    [System.ComponentModel.DisplayName("抓取任务数据模型实体类")]
    [System.ComponentModel.Description("抓取任务数据模型实体类")]
    public class FetchTask : Rendanix.Model.IDataEntity, Rendanix.Model.IFakeDelete, Rendanix.Model.ICreateTime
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
            // Together with AdapterTypeName on the next line, this value forms the unique index.
            // Inserting a second task whose assembly name and type name both match an existing row
            // will be rejected by the database.
            AdapterAssemblyName = adapterAssemblyName;
            AdapterTypeName = adapterTypeName;
            // The parameter is declared nullable and is stored exactly as passed, so Description
            // can hold null. This overload never sets Id, so Id stays 0.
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
            // This is the only constructor that sets Id. It is meant for rows whose key is already
            // known. The remaining assignments repeat the other overload rather than chaining to
            // it.
            Id = id;
            AdapterAssemblyName = adapterAssemblyName;
            AdapterTypeName = adapterTypeName;
            Description = description;
        }

        /// <summary>
        /// 主键Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.Display(Name = "主键Id")]
        [System.ComponentModel.DisplayName("主键Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        public virtual long Id { get; set; }

        /// <summary>
        /// 抓取数据适配器程序集名
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "抓取数据适配器程序集名")]
        [System.ComponentModel.DisplayName("抓取数据适配器程序集名")]
        [SqlSugar.SugarColumn(ColumnDescription = "抓取数据适配器程序集名", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string AdapterAssemblyName { get; set; }

        /// <summary>
        /// 抓取数据适配器类型名
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "抓取数据适配器类型名")]
        [System.ComponentModel.DisplayName("抓取数据适配器类型名")]
        [SqlSugar.SugarColumn(ColumnDescription = "抓取数据适配器类型名", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string AdapterTypeName { get; set; }

        /// <summary>
        /// 任务描述
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "任务描述")]
        [System.ComponentModel.DisplayName("任务描述")]
        [SqlSugar.SugarColumn(ColumnDescription = "任务描述", DefaultValue = "", Length = 1024)]
        [System.ComponentModel.DataAnnotations.MaxLength(1024)]
        public virtual string Description { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "软删除")]
        [System.ComponentModel.DisplayName("软删除")]
        [SqlSugar.SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "创建时间")]
        [System.ComponentModel.DisplayName("创建时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        public virtual System.DateTime? CreateTime { get; set; } = System.DateTime.Now;

        /// <summary>
        /// 更新时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "更新时间")]
        [System.ComponentModel.DisplayName("更新时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "更新时间")]
        public virtual System.DateTime? ModifyTime { get; set; } = System.DateTime.Now;
    }
}
