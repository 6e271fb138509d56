using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rendanix.Model;
using Newtonsoft.Json;
using SqlSugar;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 数据拉取/推送适配器
/// </summary>
[Serializable]
[SugarTable(nameof(Adapters), "数据拉取/推送适配器表")]
[Table(nameof(Adapters))]
[Description("数据拉取/推送适配器实体类")]
[DisplayName("数据拉取/推送适配器实体类")]
[SysTable]
[SugarIndex("index_{table}_an", nameof(AssemblyName), OrderByType.Asc, true)]
public class Adapters : IEntity, IDataEntity, IDeleted, ICreateTime, IFakeDelete, IModifyTime, IBaseId, IName, IRemark, ICollectMethod
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [Key]
    [Required]
    [Display(Name = "主键Id")]
    [DisplayName("主键Id")]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    /// <summary>
    /// 适配器名称
    /// </summary>
    [Display(Name = "适配器名称")]
    [DisplayName("适配器名称")]
    [SugarColumn(ColumnDescription = "适配器名称", Length = 128, DefaultValue = "")]
    [MaxLength(128)]
    public virtual string Name { get; set; } = null!;

    /// <summary>
    /// 适配器程序集名
    /// </summary>
    [Display(Name = "适配器程序集名")]
    [DisplayName("适配器程序集名")]
    [SugarColumn(ColumnDescription = "适配器程序集名", Length = 128, DefaultValue = "")]
    [MaxLength(128)]
    public virtual string AssemblyName { get; set; } = null!;

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注")]
    [DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 1024, DefaultValue = "")]
    [MaxLength(1024)]
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    [Display(Name = "排序")]
    [DisplayName("排序")]
    [SugarColumn(ColumnDescription = "排序", DefaultValue = "100")]
    public virtual int OrderNo { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "软删除")]
    [DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 采集方式
    /// </summary>
    [Display(Name = "采集方式")]
    [DisplayName("采集方式")]
    [SugarColumn(ColumnDescription = "采集方式", DefaultValue = "0")]
    public virtual CollectMethod CollectMethod { get; set; } = CollectMethod.AutomaticApplyON;

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
    [OrderIgnore]
    public virtual DateTime? CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 更新时间
    /// </summary>
    [Display(Name = "更新时间")]
    [DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间")]
    [OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; } = DateTime.Now;
}
