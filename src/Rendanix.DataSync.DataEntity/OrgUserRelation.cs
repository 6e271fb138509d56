using Newtonsoft.Json;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 机构与操作员关系信息数据模型实体类
/// </summary>
[Serializable]
[SugarTable("OrgUserRelation", "机构与操作员关系信息表（数据来源：外部同步）表")]
[Table("OrgUserRelation")]
[SysTable]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc)]
[Description("机构与操作员关系信息数据模型实体类")]
[DisplayName("机构与操作员关系信息数据模型实体类")]
public class OrgUserRelation : IDataEntity, ISyncEntity
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [Required]
    [Key]
    [Display(Name = "主键Id")]
    [DisplayName("主键Id")]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    [OrderIgnore]
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    [Display(Name = "租户Id")]
    [DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    [ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    [OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 机构唯一标识
    /// </summary>
    [Display(Name = "机构唯一标识")]
    [DisplayName("机构唯一标识")]
    [SugarColumn(ColumnDescription = "机构唯一标识", DefaultValue = "0")]
    [ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 操作员数据唯一标识
    /// </summary>
    [Display(Name = "操作员数据唯一标识")]
    [DisplayName("操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey(nameof(UserInfo), nameof(UserInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long UserId { get; set; }

    /// <summary>
    /// 是否是直属机构
    /// </summary>
    [Display(Name = "是否是直属机构")]
    [DisplayName("是否是直属机构")]
    [SugarColumn(ColumnDescription = "是否是直属机构", DefaultValue = "0")]
    public virtual bool IsDirect { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码")]
    [DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", Length = 32, DefaultValue = "")]
    [MaxLength(32)]
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注")]
    [DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 1024, DefaultValue = "")]
    [MaxLength(1024)]
    public virtual string Remark { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    [Display(Name = "业务平台唯一标识")]
    [DisplayName("业务平台唯一标识")]
    [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
    [OrderIgnore]
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    [Display(Name = "提供程序名称")]
    [DisplayName("提供程序名称")]
    [SugarColumn(ColumnDescription = "提供程序名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    [OrderIgnore]
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    [Display(Name = "最新更新时间")]
    [DisplayName("最新更新时间")]
    [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 同步状态
    /// </summary>
    [Display(Name = "同步状态")]
    [DisplayName("同步状态")]
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
    [OrderIgnore]
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    [Display(Name = "同步到业务平台时间")]
    [DisplayName("同步到业务平台时间")]
    [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
    [OrderIgnore]
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [Display(Name = "更新时间")]
    [DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间")]
    [OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "软删除")]
    [DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 机构
    /// </summary>
    [Display(Name = "机构")]
    [DisplayName("机构")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    public virtual Organization Organization { get; set; }

    /// <summary>
    /// 租户
    /// </summary>
    [Display(Name = "租户")]
    [DisplayName("租户")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    public virtual Tenant Tenant { get; set; }

    /// <summary>
    /// 操作员数据
    /// </summary>
    [Display(Name = "操作员数据")]
    [DisplayName("操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(UserId))]
    public virtual UserInfo User { get; set; }
}
