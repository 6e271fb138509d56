using Rendanix.DataAccess.SqlSugar;
using Rendanix.Model;
using Furion.DatabaseAccessor;
using Mapster;
using SqlSugar;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using ForeignKeyAttribute = System.ForeignKeyAttribute;
using OrderIgnore = Newtonsoft.Json.OrderIgnoreAttribute;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 病人费用明细信息表（数据来源：外部同步 - 结算时的发票费用明细（包含门诊及住院））
    /// </summary>
    [Serializable]
    [Table("PatientCostsIndependent")]
    [SysTable]
    [Description("病人费用明细信息表）数据模型实体类")]
    [DisplayName("病人费用明细信息表）数据模型实体类")]
    [SugarTable("PatientCostsIndependent", "病人费用明细信息表【独立】（数据来源：外部同步 - 结算时的发票费用明细（包含门诊及住院））表")]
    [SugarIndex("index_{table}_out", $"{nameof(ProviderName)}", OrderByType.Asc, $"{nameof(OutId)}", OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", $"{nameof(SyncStatus)}", OrderByType.Asc, $"{nameof(BusinessId)}", OrderByType.Asc, $"{nameof(LatestTime)}", OrderByType.Asc)]
    public class PatientCostsIndependent : IDataEntity, IExternalEntity, ISyncEntity, IRetrieval, IPaymentMethod, IMedicareType, IRemark, ITenantId, ICreateTime, ILatestTime
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Key]
        [Required]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [Display(Name = "主键Id")]
        [DisplayName("主键Id")]
        [OrderIgnore]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [ForeignKey("Tenant", "Id", Update = ForeignKeyRule.None, Delete = ForeignKeyRule.None, IsCheck = false, IsReplication = false)]
        [Display(Name = "租户Id")]
        [DisplayName("租户Id")]
        [OrderIgnore]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 病人唯一标识
        /// </summary>
        [SugarColumn(ColumnDescription = "病人唯一标识", DefaultValue = "0")]
        [ForeignKey("PatientInfo", "Id", Update = ForeignKeyRule.None, Delete = ForeignKeyRule.None, IsCheck = false, IsReplication = false)]
        [Display(Name = "病人唯一标识")]
        [DisplayName("病人唯一标识")]
        public virtual long PatientId { get; set; }

        /// <summary>
        /// 医疗结构名称
        /// </summary>
        [SugarColumn(ColumnDescription = "医疗结构名称", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        [Display(Name = "医疗结构名称")]
        [DisplayName("医疗结构名称")]
        public virtual string HospitalName { get; set; } = default!;

        /// <summary>
        /// 医疗机构代码
        /// </summary>
        [SugarColumn(ColumnDescription = "医疗机构代码（社保赋予的机构代码）", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        [Display(Name = "医疗机构代码")]
        [DisplayName("医疗机构代码")]
        public virtual string HospitalCode { get; set; } = default!;

        /// <summary>
        /// 费用产生科室名称
        /// </summary>
        [SugarColumn(ColumnDescription = "费用产生科室名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "费用产生科室名称")]
        [DisplayName("费用产生科室名称")]
        public virtual string OrgName { get; set; } = default!;

        /// <summary>
        /// 费用类别
        /// </summary>
        [SugarColumn(ColumnDescription = "费用类别", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        [Display(Name = "费用类别")]
        [DisplayName("费用类别")]
        public virtual string CostType { get; set; } = default!;

        /// <summary>
        /// 费用编码
        /// </summary>
        [SugarColumn(ColumnDescription = "费用编码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Display(Name = "费用编码")]
        [DisplayName("费用编码")]
        public virtual string CostCode { get; set; } = default!;

        /// <summary>
        /// 费用名称
        /// </summary>
        [SugarColumn(ColumnDescription = "费用名称", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        [Display(Name = "费用名称")]
        [DisplayName("费用名称")]
        public virtual string CostName { get; set; } = default!;

        /// <summary>
        /// 费用医保编码
        /// </summary>
        [SugarColumn(ColumnDescription = "费用医保编码", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        [Display(Name = "费用医保编码")]
        [DisplayName("费用医保编码")]
        public virtual string MedicareCode { get; set; } = default!;

        /// <summary>
        /// 费用医保名称
        /// </summary>
        [SugarColumn(ColumnDescription = "费用医保名称", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        [Display(Name = "费用医保名称")]
        [DisplayName("费用医保名称")]
        public virtual string MedicareName { get; set; } = default!;

        /// <summary>
        /// 单价
        /// </summary>
        [SugarColumn(ColumnDescription = "单价", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        [Display(Name = "单价")]
        [DisplayName("单价")]
        public virtual decimal UnitPrice { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [SugarColumn(ColumnDescription = "单位（项、次、日、支等）", DefaultValue = "", Length = 8)]
        [MaxLength(8)]
        [Display(Name = "单位")]
        [DisplayName("单位")]
        public virtual string Unit { get; set; } = default!;

        /// <summary>
        /// 数量
        /// </summary>
        [SugarColumn(ColumnDescription = "数量", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        [Display(Name = "数量")]
        [DisplayName("数量")]
        public virtual decimal Quantity { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        [SugarColumn(ColumnDescription = "总金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        [Display(Name = "总金额")]
        [DisplayName("总金额")]
        public virtual decimal TotalMoney { get; set; }

        /// <summary>
        /// 医保类别
        /// </summary>
        [SugarColumn(ColumnDescription = "医保类别（0：无；1：可报销；2：自费；99：其他）", DefaultValue = "0")]
        [Display(Name = "医保类别")]
        [DisplayName("医保类别")]
        public virtual MedicareType MedicareType { get; set; }

        /// <summary>
        /// 已经报销金额
        /// </summary>
        [SugarColumn(ColumnDescription = "已经报销金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        [Display(Name = "已经报销金额")]
        [DisplayName("已经报销金额")]
        public virtual decimal YetBackMoney { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        [SugarColumn(ColumnDescription = "支付方式（0：无；1：现金；2：微信：3：支付宝；4：医保；5：银行卡）", DefaultValue = "0")]
        [Display(Name = "支付方式")]
        [DisplayName("支付方式")]
        public virtual PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// 收费产生时间
        /// </summary>
        [SugarColumn(ColumnDescription = "收费产生时间", DefaultValue = "1753-01-01 00:00:00")]
        [Display(Name = "收费产生时间")]
        [DisplayName("收费产生时间")]
        public virtual DateTime CostDate { get; set; }

        /// <summary>
        /// 费用结算时间
        /// </summary>
        [SugarColumn(ColumnDescription = "费用结算时间（当次所有费用的结算时间应该是一样的）", DefaultValue = "1753-01-01 00:00:00")]
        [Display(Name = "费用结算时间")]
        [DisplayName("费用结算时间")]
        public virtual DateTime CutoffTime { get; set; }

        /// <summary>
        /// 消费方式
        /// </summary>
        [SugarColumn(ColumnDescription = "消费方式（如：住院、门诊等）", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Display(Name = "消费方式")]
        [DisplayName("消费方式")]
        public virtual string ConsumptionType { get; set; } = default!;

        /// <summary>
        /// 收费人员名称
        /// </summary>
        [SugarColumn(ColumnDescription = "收费人员名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "收费人员名称")]
        [DisplayName("收费人员名称")]
        public virtual string CostUserName { get; set; } = default!;

        /// <summary>
        /// 检索码
        /// </summary>
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Display(Name = "检索码")]
        [DisplayName("检索码")]
        public virtual string RetrievalCode { get; set; } = default!;

        /// <summary>
        /// 备注
        /// </summary>
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
        [MaxLength(1024)]
        [Display(Name = "备注")]
        [DisplayName("备注")]
        public virtual string Remark { get; set; } = default!;

        /// <summary>
        /// 业务平台唯一标识
        /// </summary>
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        [Display(Name = "业务平台唯一标识")]
        [DisplayName("业务平台唯一标识")]
        [OrderIgnore]
        public virtual long BusinessId { get; set; }

        /// <summary>
        /// 提供程序名称
        /// </summary>
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "提供程序名称")]
        [DisplayName("提供程序名称")]
        [OrderIgnore]
        public virtual string ProviderName { get; set; } = default!;

        /// <summary>
        /// 三方厂家住院费用明细数据唯一标识
        /// </summary>
        [SugarColumn(ColumnDescription = "三方厂家住院费用明细数据唯一标识", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "三方厂家住院费用明细数据唯一标识")]
        [DisplayName("三方厂家住院费用明细数据唯一标识")]
        [OrderIgnore]
        public virtual string OutId { get; set; } = default!;

        /// <summary>
        /// 源数据MD5
        /// </summary>
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Display(Name = "源数据MD5")]
        [DisplayName("源数据MD5")]
        [OrderIgnore]
        public virtual string OriginMd5 { get; set; } = default!;

        /// <summary>
        /// 最新更新时间
        /// </summary>
        [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
        [Display(Name = "最新更新时间")]
        [DisplayName("最新更新时间")]
        [OrderIgnore]
        public virtual DateTime LatestTime { get; set; }

        /// <summary>
        /// 同步状态
        /// </summary>
        [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
        [Display(Name = "同步状态")]
        [DisplayName("同步状态")]
        [OrderIgnore]
        public virtual SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// 同步到业务平台时间
        /// </summary>
        [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
        [Display(Name = "同步到业务平台时间")]
        [DisplayName("同步到业务平台时间")]
        [OrderIgnore]
        public virtual DateTime SyncBusinessTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        [Display(Name = "创建时间")]
        [DisplayName("创建时间")]
        [OrderIgnore]
        public virtual DateTime? CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [SugarColumn(ColumnDescription = "更新时间")]
        [Display(Name = "更新时间")]
        [DisplayName("更新时间")]
        [OrderIgnore]
        public virtual DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        [Display(Name = "软删除")]
        [DisplayName("软删除")]
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// 业务流水号（同一次的费用信息的业务流水号应该一致
        /// </summary>
        [SugarColumn(ColumnDescription = "业务流水号（同一次的费用信息的业务流水号应该一致", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        [Display(Name = "业务流水号（同一次的费用信息的业务流水号应该一致")]
        [DisplayName("业务流水号（同一次的费用信息的业务流水号应该一致")]
        public virtual string BusinessSerialNo { get; set; } = default!;

        #region 导航属性

        /// <summary>
        /// 病人
        /// </summary>
        [Navigate(NavigateType.OneToOne, nameof(PatientId))]
        [Display(Name = "病人")]
        [DisplayName("病人")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual PatientInfo Patient { get; set; } = default!;

        /// <summary>
        /// 租户
        /// </summary>
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        [Display(Name = "租户")]
        [DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Tenant Tenant { get; set; } = default!;

        #endregion 导航属性
    }

}
