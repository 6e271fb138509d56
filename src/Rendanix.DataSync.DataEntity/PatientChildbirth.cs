namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人分娩信息数据模型实体类
/// </summary>
[SugarTable("PatientChildbirth", "病人分娩信息表（数据来源：外部同步）表")]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[SysTable, Table("PatientChildbirth")]
[Serializable, Description("病人分娩信息数据模型实体类"), DisplayName("病人分娩信息数据模型实体类")]
public class PatientChildbirth : IDataEntity, Rendanix.Model.IEntity, Furion.DatabaseAccessor.IEntity, Furion.DatabaseAccessor.IEntity<Furion.DatabaseAccessor.MasterDbContextLocator>, Furion.DatabaseAccessor.IPrivateEntity, IFakeDelete, IBaseId, IModifyTime, IDeleted, IExternalEntity, ISyncEntity, ISyncStatus, IRetrieval, IRemark, IOrgId, ITenantId, ICreateTime, ILatestTime
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [Key, Required]
    [Display(Name = "主键Id"), DisplayName("主键Id")]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true), Newtonsoft.Json.OrderIgnore]
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    [Display(Name = "租户Id"), DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    [System.ForeignKey("Tenant", "Id", Update = ForeignKeyRule.Cascade, Delete = ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
    [Newtonsoft.Json.OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 病人住院信息唯一标识
    /// </summary>
    [Display(Name = "病人住院信息唯一标识"), DisplayName("病人住院信息唯一标识")]
    [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
    [System.ForeignKey("PatientBeHospitalized", "Id", Update = ForeignKeyRule.Cascade, Delete = ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
    public virtual long BeHospitalizedId { get; set; }

    /// <summary>
    /// 病人机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "病人机构ID，机构数据唯一标识"), DisplayName("病人机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "病人机构ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey("Organization", "Id", Update = ForeignKeyRule.Cascade, Delete = ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 分娩时间
    /// </summary>
    [Display(Name = "分娩时间"), DisplayName("分娩时间")]
    [SugarColumn(ColumnDescription = "分娩时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ChildbirthDate { get; set; } = DefaultTime;

    /// <summary>
    /// 是否撤销分娩
    /// </summary>
    [Display(Name = "是否撤销分娩"), DisplayName("是否撤销分娩")]
    [SugarColumn(ColumnDescription = "是否撤销分娩", DefaultValue = "0")]
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 分娩撤销时间
    /// </summary>
    [Display(Name = "分娩撤销时间"), DisplayName("分娩撤销时间")]
    [SugarColumn(ColumnDescription = "分娩撤销时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime RepealTime { get; set; } = DefaultTime;

    /// <summary>
    /// 分娩撤销原因
    /// </summary>
    [Display(Name = "分娩撤销原因"), DisplayName("分娩撤销原因")]
    [SugarColumn(ColumnDescription = "分娩撤销原因", Length = 512, DefaultValue = "")]
    [MaxLength(512)]
    public virtual string RepealCause { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码"), DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", Length = 32, DefaultValue = "")]
    [MaxLength(32)]
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 1024, DefaultValue = "")]
    [MaxLength(1024)]
    public virtual string Remark { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    [Display(Name = "业务平台唯一标识"), DisplayName("业务平台唯一标识")]
    [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0"), Newtonsoft.Json.OrderIgnore]
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    [Display(Name = "提供程序名称"), DisplayName("提供程序名称")]
    [SugarColumn(ColumnDescription = "提供程序名称", Length = 64, DefaultValue = "")]
    [MaxLength(64), Newtonsoft.Json.OrderIgnore]
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据分娩唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据分娩唯一标识"), DisplayName("三方厂家数据分娩唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据分娩唯一标识", Length = 64, DefaultValue = "")]
    [MaxLength(64), Newtonsoft.Json.OrderIgnore]
    public virtual string OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    [Display(Name = "源数据MD5"), DisplayName("源数据MD5")]
    [SugarColumn(ColumnDescription = "源数据MD5", Length = 32, DefaultValue = "")]
    [MaxLength(32), Newtonsoft.Json.OrderIgnore]
    public virtual string OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    [Display(Name = "最新更新时间"), DisplayName("最新更新时间")]
    [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00"), Newtonsoft.Json.OrderIgnore]
    public virtual DateTime LatestTime { get; set; } = DefaultTime;

    /// <summary>
    /// 同步状态
    /// </summary>
    [Display(Name = "同步状态"), DisplayName("同步状态")]
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0"), Newtonsoft.Json.OrderIgnore]
    public virtual SyncStatus SyncStatus { get; set; } = SyncStatus.None;

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    [Display(Name = "同步到业务平台时间"), DisplayName("同步到业务平台时间")]
    [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00"), Newtonsoft.Json.OrderIgnore]
    public virtual DateTime SyncBusinessTime { get; set; } = DefaultTime;

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true), Newtonsoft.Json.OrderIgnore]
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [Display(Name = "更新时间"), DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间"), Newtonsoft.Json.OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "软删除"), DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 病人住院信息
    /// </summary>
    [Display(Name = "病人住院信息"), DisplayName("病人住院信息")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
    public virtual PatientBeHospitalized BeHospitalized { get; set; }

    /// <summary>
    /// 病人机构ID，机构数据
    /// </summary>
    [Display(Name = "病人机构ID，机构数据")]
    [DisplayName("病人机构ID，机构数据")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    public virtual Organization Organization { get; set; }

    #region 模型的外键表

    /// <summary>
    /// 租户
    /// </summary>
    [Display(Name = "租户"), DisplayName("租户")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    public virtual Tenant Tenant { get; set; }

    #endregion 模型的外键表
}
