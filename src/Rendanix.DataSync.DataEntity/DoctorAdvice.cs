namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 病人医嘱信息数据模型实体类
    /// </summary>
    [SqlSugar.SugarTable("DoctorAdvice", "病人医嘱信息表（数据来源：外部同步）表")]
    [System.ComponentModel.DataAnnotations.Schema.Table("DoctorAdvice")]
    [Rendanix.Model.SysTableAttribute]
    [System.Serializable]
    [SqlSugar.SugarIndex("index_{table}_out", nameof(ProviderName), SqlSugar.OrderByType.Asc, nameof(OutId), SqlSugar.OrderByType.Asc, true)] // 二级索引
    [SqlSugar.SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), SqlSugar.OrderByType.Asc, nameof(BusinessId), SqlSugar.OrderByType.Asc, nameof(LatestTime), SqlSugar.OrderByType.Asc, false)] // 二级索引
    [System.ComponentModel.DisplayName("病人医嘱信息数据模型实体类")]
    [System.ComponentModel.Description("病人医嘱信息数据模型实体类")]
    public class DoctorAdvice : Rendanix.Model.IDataEntity, Rendanix.Model.IFakeDelete, IExternalEntity, ISyncEntity, Rendanix.Model.ISyncStatus, Rendanix.Model.IRetrieval, Rendanix.Model.IDoctorAdvicePeriodType, Rendanix.Model.IRemark, Rendanix.Model.IOrgId, Rendanix.Model.ITenantId, Rendanix.Model.ICreateTime, Rendanix.Model.ILatestTime
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.Display(Name = "主键Id")]
        [System.ComponentModel.DisplayName("主键Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户Id")]
        [System.ComponentModel.DisplayName("租户Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [Newtonsoft.Json.OrderIgnore]
        [System.ForeignKey("Tenant", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 病人住院信息唯一标识
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人住院信息唯一标识")]
        [System.ComponentModel.DisplayName("病人住院信息唯一标识")]
        [SqlSugar.SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
        [System.ForeignKey("PatientBeHospitalized", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long BeHospitalizedId { get; set; }

        /// <summary>
        /// 开立科室ID，机构数据唯一标识
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开立科室ID，机构数据唯一标识")]
        [System.ComponentModel.DisplayName("开立科室ID，机构数据唯一标识")]
        [SqlSugar.SugarColumn(ColumnDescription = "开立科室ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("Organization", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }

        /// <summary>
        /// 医嘱分组编码
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱分组编码")]
        [System.ComponentModel.DisplayName("医嘱分组编码")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱分组编码", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string GroupCode { get; set; }

        /// <summary>
        /// 医嘱瓶签二维码编号
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱瓶签二维码编号")]
        [System.ComponentModel.DisplayName("医嘱瓶签二维码编号")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱瓶签二维码编号", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string LabelCode { get; set; }

        /// <summary>
        /// 医嘱项目
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱项目")]
        [System.ComponentModel.DisplayName("医嘱项目")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱项目", DefaultValue = "", Length = 512)]
        [System.ComponentModel.DataAnnotations.MaxLength(512)]
        public virtual string AdviceObject { get; set; }

        /// <summary>
        /// 医嘱项目代码
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱项目代码")]
        [System.ComponentModel.DisplayName("医嘱项目代码")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱项目代码", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string AdviceObjectCode { get; set; }

        /// <summary>
        /// 医嘱内容
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱内容")]
        [System.ComponentModel.DisplayName("医嘱内容")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱内容（生成检索码）", DefaultValue = "", Length = 512)]
        [System.ComponentModel.DataAnnotations.MaxLength(512)]
        public virtual string AdviceContent { get; set; }

        /// <summary>
        /// 医嘱周期类别
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱周期类别")]
        [System.ComponentModel.DisplayName("医嘱周期类别")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱周期类别（0：长期医嘱；1：临时医嘱）", DefaultValue = "0")]
        public virtual Rendanix.Model.DoctorAdvicePeriodType AdvicePeriodType { get; set; }

        /// <summary>
        /// 医嘱类别
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱类别")]
        [System.ComponentModel.DisplayName("医嘱类别")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱类别（药品、检验、检查 等）", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string AdviceType { get; set; }

        /// <summary>
        /// 用法/用药途径
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "用法/用药途径")]
        [System.ComponentModel.DisplayName("用法/用药途径")]
        [SqlSugar.SugarColumn(ColumnDescription = "用法/用药途径（静脉静滴、静脉续滴、静脉泵内、静推 等）", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public virtual string Usage { get; set; }

        /// <summary>
        /// 用药频次
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "用药频次")]
        [System.ComponentModel.DisplayName("用药频次")]
        [SqlSugar.SugarColumn(ColumnDescription = "用药频次（对应医嘱频次表中的FrequencyCode）", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public virtual string Frequency { get; set; }

        /// <summary>
        /// 剂量
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "剂量")]
        [System.ComponentModel.DisplayName("剂量")]
        [SqlSugar.SugarColumn(ColumnDescription = "剂量", DefaultValue = "NULL", Length = 18, DecimalDigits = 4)]
        public virtual decimal? Dose { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "计量单位")]
        [System.ComponentModel.DisplayName("计量单位")]
        [SqlSugar.SugarColumn(ColumnDescription = "计量单位（毫升、克、ml、g 等）", DefaultValue = "", Length = 8)]
        [System.ComponentModel.DataAnnotations.MaxLength(8)]
        public virtual string DoseUnit { get; set; }

        /// <summary>
        /// 是否是抗生素药品
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "是否是抗生素药品")]
        [System.ComponentModel.DisplayName("是否是抗生素药品")]
        [SqlSugar.SugarColumn(ColumnDescription = "是否是抗生素药品", DefaultValue = "0")]
        public virtual bool IsAntibioticMedicine { get; set; }

        /// <summary>
        /// 开医嘱医生ID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开医嘱医生ID")]
        [System.ComponentModel.DisplayName("开医嘱医生ID")]
        [SqlSugar.SugarColumn(ColumnDescription = "开医嘱医生ID", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long EnterDoctorId { get; set; }

        /// <summary>
        /// 开医嘱医生名称
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开医嘱医生名称")]
        [System.ComponentModel.DisplayName("开医嘱医生名称")]
        [SqlSugar.SugarColumn(ColumnDescription = "开医嘱医生名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string EnterDoctorName { get; set; }

        /// <summary>
        /// 开医嘱时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开医嘱时间")]
        [System.ComponentModel.DisplayName("开医嘱时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "开医嘱时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime EnterDate { get; set; }

        /// <summary>
        /// 医嘱开始执行时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱开始执行时间")]
        [System.ComponentModel.DisplayName("医嘱开始执行时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱开始执行时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime BeginExecuteDate { get; set; }

        /// <summary>
        /// 医嘱开始执行人ID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱开始执行人ID")]
        [System.ComponentModel.DisplayName("医嘱开始执行人ID")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱开始执行人ID", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long BeginExecuteId { get; set; }

        /// <summary>
        /// 医嘱开始执行人名称
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱开始执行人名称")]
        [System.ComponentModel.DisplayName("医嘱开始执行人名称")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱开始执行人名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string BeginExecuteName { get; set; }

        /// <summary>
        /// 停医嘱医生ID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "停医嘱医生ID")]
        [System.ComponentModel.DisplayName("停医嘱医生ID")]
        [SqlSugar.SugarColumn(ColumnDescription = "停医嘱医生ID", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long StopDoctorId { get; set; }

        /// <summary>
        /// 停医嘱医生名称
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "停医嘱医生名称")]
        [System.ComponentModel.DisplayName("停医嘱医生名称")]
        [SqlSugar.SugarColumn(ColumnDescription = "停医嘱医生名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string StopDoctorName { get; set; }

        /// <summary>
        /// 停医嘱时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "停医嘱时间")]
        [System.ComponentModel.DisplayName("停医嘱时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "停医嘱时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime StopDate { get; set; }

        /// <summary>
        /// 检索码
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检索码")]
        [System.ComponentModel.DisplayName("检索码")]
        [SqlSugar.SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        [Rendanix.Model.Retrieval("AdviceContent")]
        public virtual string RetrievalCode { get; set; }

        /// <summary>
        /// 医嘱备注
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱备注")]
        [System.ComponentModel.DisplayName("医嘱备注")]
        [SqlSugar.SugarColumn(ColumnDescription = "医嘱备注", DefaultValue = "", Length = 1024)]
        [System.ComponentModel.DataAnnotations.MaxLength(1024)]
        public virtual string Remark { get; set; }

        /// <summary>
        /// 业务平台唯一标识
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "业务平台唯一标识")]
        [System.ComponentModel.DisplayName("业务平台唯一标识")]
        [SqlSugar.SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual long BusinessId { get; set; }

        /// <summary>
        /// 提供程序名称
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "提供程序名称")]
        [System.ComponentModel.DisplayName("提供程序名称")]
        [SqlSugar.SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string ProviderName { get; set; }

        /// <summary>
        /// 三方厂家数据医嘱唯一标识
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "三方厂家数据医嘱唯一标识")]
        [System.ComponentModel.DisplayName("三方厂家数据医嘱唯一标识")]
        [SqlSugar.SugarColumn(ColumnDescription = "三方厂家数据医嘱唯一标识", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string OutId { get; set; }

        /// <summary>
        /// 源数据MD5
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "源数据MD5")]
        [System.ComponentModel.DisplayName("源数据MD5")]
        [SqlSugar.SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string OriginMd5 { get; set; }

        /// <summary>
        /// 最新更新时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "最新更新时间")]
        [System.ComponentModel.DisplayName("最新更新时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual System.DateTime LatestTime { get; set; }

        /// <summary>
        /// 同步状态
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "同步状态")]
        [System.ComponentModel.DisplayName("同步状态")]
        [SqlSugar.SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual Rendanix.Model.SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// 同步到业务平台时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "同步到业务平台时间")]
        [System.ComponentModel.DisplayName("同步到业务平台时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual System.DateTime SyncBusinessTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "创建时间")]
        [System.ComponentModel.DisplayName("创建时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual System.DateTime? CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "更新时间")]
        [System.ComponentModel.DisplayName("更新时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "更新时间")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual System.DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "软删除")]
        [System.ComponentModel.DisplayName("软删除")]
        [SqlSugar.SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        #region 导航属性

        /// <summary>
        /// 医嘱开始执行人
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "医嘱开始执行人")]
        [System.ComponentModel.DisplayName("医嘱开始执行人")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(BeginExecuteId))]
        public virtual UserInfo BeginExecute { get; set; }

        /// <summary>
        /// 病人住院信息
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人住院信息")]
        [System.ComponentModel.DisplayName("病人住院信息")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(BeHospitalizedId))]
        public virtual PatientBeHospitalized BeHospitalized { get; set; }

        /// <summary>
        /// 开医嘱医生
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开医嘱医生")]
        [System.ComponentModel.DisplayName("开医嘱医生")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(EnterDoctorId))]
        public virtual UserInfo EnterDoctor { get; set; }

        /// <summary>
        /// 开立科室ID，机构数据
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "开立科室ID，机构数据")]
        [System.ComponentModel.DisplayName("开立科室ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(OrgId))]
        public virtual Organization Organization { get; set; }

        /// <summary>
        /// 停医嘱医生
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "停医嘱医生")]
        [System.ComponentModel.DisplayName("停医嘱医生")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(StopDoctorId))]
        public virtual UserInfo StopDoctor { get; set; }

        /// <summary>
        /// 租户
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户")]
        [System.ComponentModel.DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }

        #endregion 导航属性
    }
}
