using Rendanix.Model;
using Furion.DatabaseAccessor;
using SqlSugar;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;


namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 床位信息表数据模型实体类
/// </summary>
[SugarTable("BedInfo", "床位信息表（数据来源：外部同步）表"), SysTable, SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true), SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[Table("BedInfo"), Description("床位信息数据模型实体类"), DisplayName("床位信息数据模型实体类")]
[Serializable]
public class BedInfo: IDataEntity, IEntity<MasterDbContextLocator>, IExternalEntity, ISyncEntity, IRetrieval, IBedStatus, IBaseId, IModifyTime, IRemark, IOrder, IOrgId, ITenantId, IDeleted, ICreateTime, ILatestTime, IFakeDelete
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [Key, Required, Display(Name = "主键Id"), DisplayName("主键Id")]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    [Display(Name = "租户Id"), DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    [System.ForeignKey(nameof(Tenant), "Id", Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 机构唯一标识
    /// </summary>
    [Display(Name = "机构唯一标识"), DisplayName("机构唯一标识")]
    [SugarColumn(ColumnDescription = "机构唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), "Id", Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 床位名称
    /// </summary>
    [Display(Name = "床位名称"), DisplayName("床位名称")]
    [SugarColumn(ColumnDescription = "床位名称", DefaultValue = "", Length = 256)]
    [MaxLength(256)]
    public virtual string? BedName { get; set; }

    /// <summary>
    /// 床位状态
    /// </summary>
    [Display(Name = "床位状态"), DisplayName("床位状态")]
    [SugarColumn(ColumnDescription = "床位状态（0：使用中；1：未使用）【该值表示数据库中床位是否与科室实际摆床一致，比如：数据库有80张床位，而科室实际只摆了60张床位，说明其中有20张床位未使用】", DefaultValue = "0")]
    public virtual BedStatus BedStatus { get; set; }

    /// <summary>
    /// 床位价格
    /// </summary>
    [Display(Name = "床位价格"), DisplayName("床位价格")]
    [SugarColumn(ColumnDescription = "床位价格（单位：分）", DefaultValue = "0")]
    public virtual int BedPrice { get; set; }

    /// <summary>
    /// 病房唯一标识
    /// </summary>
    [Display(Name = "病房唯一标识"), DisplayName("病房唯一标识")]
    [SugarColumn(ColumnDescription = "病房唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(WardInfo), "Id", Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long WardId { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    [Display(Name = "排序"), DisplayName("排序")]
    [SugarColumn(ColumnDescription = "排序", DefaultValue = "100")]
    public virtual int OrderNo { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码"), DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    public virtual string? RetrievalCode { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    [Display(Name = "业务平台唯一标识"), DisplayName("业务平台唯一标识")]
    [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
    [Newtonsoft.Json.OrderIgnore]
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    [Display(Name = "提供程序名称"), DisplayName("提供程序名称")]
    [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual string? ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据床位唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据床位唯一标识"), DisplayName("三方厂家数据床位唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据床位唯一标识", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual string? OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    [Display(Name = "源数据MD5"), DisplayName("源数据MD5")]
    [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual string? OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    [Display(Name = "最新更新时间"), DisplayName("最新更新时间")]
    [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
    [Newtonsoft.Json.OrderIgnore]
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 同步状态
    /// </summary>
    [Display(Name = "同步状态"), DisplayName("同步状态")]
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
    [Newtonsoft.Json.OrderIgnore]
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    [Display(Name = "同步到业务平台时间"), DisplayName("同步到业务平台时间")]
    [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
    [Newtonsoft.Json.OrderIgnore]
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
    [MaxLength(1024)]
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [Display(Name = "更新时间"), DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间")]
    [Newtonsoft.Json.OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "软删除"), DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 机构
    /// </summary>
    [Display(Name = "机构"), DisplayName("机构")]
    [Newtonsoft.Json.JsonIgnore]
    [JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    public virtual Organization? Organization { get; set; }

    /// <summary>
    /// 租户
    /// </summary>
    [Display(Name = "租户"), DisplayName("租户")]
    [Newtonsoft.Json.JsonIgnore]
    [JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    public virtual Tenant? Tenant { get; set; }

    /// <summary>
    /// 病房
    /// </summary>
    [Display(Name = "病房"), DisplayName("病房")]
    [Newtonsoft.Json.JsonIgnore]
    [JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(WardId))]
    public virtual WardInfo? Ward { get; set; }
}
