namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人检验明细信息数据模型实体类
/// </summary>
[SugarTable("PatientCheckoutDetail", "病人检验明细信息表（数据来源：外部同步）表")]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[SysTable, Table("PatientCheckoutDetail")]
[Serializable, Description("病人检验明细信息数据模型实体类"), DisplayName("病人检验明细信息数据模型实体类")]
public class PatientCheckoutDetail : IDataEntity, Rendanix.Model.IEntity, Furion.DatabaseAccessor.IEntity, Furion.DatabaseAccessor.IEntity<Furion.DatabaseAccessor.MasterDbContextLocator>, Furion.DatabaseAccessor.IPrivateEntity, IFakeDelete, IBaseId, IModifyTime, IDeleted, IName, IExternalEntity, ISyncEntity, ISyncStatus, IRetrieval, IHighLowFlag, IRemark, ICode, ITenantId, ICreateTime, ILatestTime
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
    /// 检验信息ID，病人检验信息唯一标识
    /// </summary>
    [Display(Name = "检验信息ID，病人检验信息唯一标识"), DisplayName("检验信息ID，病人检验信息唯一标识")]
    [SugarColumn(ColumnDescription = "检验信息ID，病人检验信息唯一标识", DefaultValue = "0")]
    [System.ForeignKey("PatientCheckout", "Id", Update = ForeignKeyRule.Cascade, Delete = ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
    public virtual long CheckoutId { get; set; }

    /// <summary>
    /// 检验明细编码
    /// </summary>
    [Display(Name = "检验明细编码"), DisplayName("检验明细编码")]
    [SugarColumn(ColumnDescription = "检验明细编码", Length = 128, DefaultValue = "")]
    [MaxLength(128)]
    public virtual string Code { get; set; }

    /// <summary>
    /// 检验明细名称
    /// </summary>
    [Display(Name = "检验明细名称"), DisplayName("检验明细名称")]
    [SugarColumn(ColumnDescription = "检验明细名称", Length = 128, DefaultValue = "")]
    [MaxLength(128)]
    public virtual string Name { get; set; }

    /// <summary>
    /// 检验明细单位
    /// </summary>
    [Display(Name = "检验明细单位"), DisplayName("检验明细单位")]
    [SugarColumn(ColumnDescription = "检验明细单位", Length = 8, DefaultValue = "")]
    [MaxLength(8)]
    public virtual string Unit { get; set; }

    /// <summary>
    /// 检验明细参考值范围
    /// </summary>
    [Display(Name = "检验明细参考值范围"), DisplayName("检验明细参考值范围")]
    [SugarColumn(ColumnDescription = "检验明细参考值范围", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string ReferenceValue { get; set; }

    /// <summary>
    /// 检验明细结果值
    /// </summary>
    [Display(Name = "检验明细结果值"), DisplayName("检验明细结果值")]
    [SugarColumn(ColumnDescription = "检验明细结果值", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string CheckoutValue { get; set; }

    /// <summary>
    /// 高低标识
    /// </summary>
    [Display(Name = "高低标识"), DisplayName("高低标识")]
    [SugarColumn(ColumnDescription = "高低标识（H：偏高；L：偏低）", Length = 8, DefaultValue = "")]
    public virtual HighLowFlag HighLowFlag { get; set; } = HighLowFlag.EMPTY;

    /// <summary>
    /// 检验报告时间
    /// </summary>
    [Display(Name = "检验报告时间"), DisplayName("检验报告时间")]
    [SugarColumn(ColumnDescription = "检验报告时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ReportTime { get; set; } = DefaultTime;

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
    /// 三方厂家数据病人检验明细信息唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据病人检验明细信息唯一标识"), DisplayName("三方厂家数据病人检验明细信息唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据病人检验明细信息唯一标识", Length = 64, DefaultValue = "")]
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
    /// 检验信息ID，病人检验信息
    /// </summary>
    [Display(Name = "检验信息ID，病人检验信息")]
    [DisplayName("检验信息ID，病人检验信息")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(CheckoutId))]
    public virtual PatientCheckout Checkout { get; set; }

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
