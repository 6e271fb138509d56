/*
 * Maps one patient cost settlement record, received from an external source, to a database row
 * through both SqlSugar and the standard data-annotation attributes. It stores the settlement's
 * payment totals together with the identifiers that sync code needs: the external provider, the
 * external id, a hash of the source data, and the sync state, time and business id. Each money
 * column is declared with a total length of 18 and 4 decimal digits. TenantId and CreateTime use
 * IsOnlyIgnoreUpdate, so SqlSugar writes them when a row is inserted and leaves them out of
 * updates. That keeps the tenant and the creation time fixed after the first insert. The
 * Organization, Patient and Tenant navigation properties are filled by SqlSugar from OrgId,
 * PatientId and TenantId. Both Newtonsoft.Json and System.Text.Json skip them, so serialized rows
 * carry only the id columns.
 */
using System;
using Rendanix.Model;
using SqlSugar;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// The unique index on (ProviderName, OutId) allows only one row for each external record per
    /// provider. A repeated insert with the same pair is rejected by the database, so a resync has
    /// to look up and update the existing row instead of adding a new one. The non-unique
    /// (SyncStatus, BusinessId, LatestTime) index is built for queries that select rows by sync
    /// state. OriginMd5 is 32 characters long, which fits an MD5 digest written as hexadecimal,
    /// since 16 bytes give 32 hex digits. The interfaces listed on the class let shared sync code
    /// treat this type alongside other entities that implement the same ones.
    /// </summary>
    [Table("FinalStatementInfo")]
    [SugarTable("FinalStatementInfo", "病人费用结算单信息（数据来源：外部同步）表")]
    [SysTable]
    [DisplayName("病人费用结算单信息数据模型实体类")]
    [Description("病人费用结算单信息数据模型实体类")]
    [Serializable]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    public class FinalStatementInfo : IDataEntity, IExternalEntity, ISyncEntity, ISyncStatus, ICostsRootIn, IRetrieval, IRemark, IOrgId, ITenantId, ICreateTime, ILatestTime
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Key]
        [Required]
        [Display(Name = "主键Id")]
        [DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        [Display(Name = "租户Id")]
        [DisplayName("租户Id")]
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [System.ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.None, Delete = ForeignKeyRule.None, IsCheck = false, IsReplication = false)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 住院病人或门诊病人数据ID
        /// </summary>
        [Display(Name = "住院病人或门诊病人数据ID")]
        [DisplayName("住院病人或门诊病人数据ID")]
        [SugarColumn(ColumnDescription = "住院病人或门诊病人数据ID（对应PatientBeHospialized的主键 或者 PatientOutService的主键）", DefaultValue = "0")]
        [System.ForeignKey(nameof(PatientInfo), nameof(PatientInfo.Id), Update = ForeignKeyRule.None, Delete = ForeignKeyRule.None, IsCheck = false, IsReplication = false)]
        public virtual long PatientId { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        [Display(Name = "身份证号")]
        [DisplayName("身份证号")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "身份证号", DefaultValue = "", Length = 32)]
        public virtual string IdCardNum { get; set; }

        /// <summary>
        /// 就诊/住院科室ID，机构数据唯一标识
        /// </summary>
        [Display(Name = "就诊/住院科室ID，机构数据唯一标识")]
        [DisplayName("就诊/住院科室ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "就诊/住院科室ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.None, Delete = ForeignKeyRule.None, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }

        /// <summary>
        /// 就诊/住院科室名称
        /// </summary>
        [Display(Name = "就诊/住院科室名称")]
        [DisplayName("就诊/住院科室名称")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "就诊/住院科室名称", DefaultValue = "", Length = 64)]
        public virtual string OrgName { get; set; }

        /// <summary>
        /// 费用来源
        /// </summary>
        [Display(Name = "费用来源")]
        [DisplayName("费用来源")]
        [SugarColumn(ColumnDescription = "费用来源（0：住院；1：门诊；99：其他）", DefaultValue = "0")]
        public virtual CostsRootIn CostsRootIn { get; set; }

        /// <summary>
        /// 业务流水号
        /// </summary>
        [Display(Name = "业务流水号")]
        [DisplayName("业务流水号")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "业务流水号", DefaultValue = "", Length = 64)]
        public virtual string BusinessNo { get; set; }

        /// <summary>
        /// 医疗机构类型
        /// </summary>
        [Display(Name = "医疗机构类型")]
        [DisplayName("医疗机构类型")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "医疗机构类型", DefaultValue = "", Length = 64)]
        public virtual string MedicalInstitutionsType { get; set; }

        /// <summary>
        /// 医疗机构名称
        /// </summary>
        [Display(Name = "医疗机构名称")]
        [DisplayName("医疗机构名称")]
        [MaxLength(128)]
        [SugarColumn(ColumnDescription = "医疗机构名称（收款单位）", DefaultValue = "", Length = 128)]
        public virtual string MedicalInstitutionsName { get; set; }

        /// <summary>
        /// 医疗保险类型
        /// </summary>
        [Display(Name = "医疗保险类型")]
        [DisplayName("医疗保险类型")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "医疗保险类型", DefaultValue = "", Length = 64)]
        public virtual string MedicalInsuranceType { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        [Display(Name = "总金额")]
        [DisplayName("总金额")]
        [SugarColumn(ColumnDescription = "总金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal TotalMoney { get; set; }

        /// <summary>
        /// 统筹基金支付金额
        /// </summary>
        [Display(Name = "统筹基金支付金额")]
        [DisplayName("统筹基金支付金额")]
        [SugarColumn(ColumnDescription = "统筹基金支付金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal ConsolidatedFundPay { get; set; }

        /// <summary>
        /// 其他支付金额
        /// </summary>
        [Display(Name = "其他支付金额")]
        [DisplayName("其他支付金额")]
        [SugarColumn(ColumnDescription = "其他支付金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal OtherPay { get; set; }

        /// <summary>
        /// 个人现金支付金额
        /// </summary>
        [Display(Name = "个人现金支付金额")]
        [DisplayName("个人现金支付金额")]
        [SugarColumn(ColumnDescription = "个人现金支付金额（只要涉及到个人支付了钱出去，该字段不能为0；同时，二次报销的依据也是根据该字段不为0）", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal OneSelfCashPay { get; set; }

        /// <summary>
        /// 个人自费金额
        /// </summary>
        [Display(Name = "个人自费金额")]
        [DisplayName("个人自费金额")]
        [SugarColumn(ColumnDescription = "个人自费金额", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal OneSelfPay { get; set; }

        /// <summary>
        /// 复核人
        /// </summary>
        [Display(Name = "复核人")]
        [DisplayName("复核人")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "复核人", DefaultValue = "", Length = 32)]
        public virtual string Reviewer { get; set; }

        /// <summary>
        /// 收款人
        /// </summary>
        [Display(Name = "收款人")]
        [DisplayName("收款人")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "收款人", DefaultValue = "", Length = 32)]
        public virtual string Payee { get; set; }

        /// <summary>
        /// 结算时间
        /// </summary>
        [Display(Name = "结算时间")]
        [DisplayName("结算时间")]
        [SugarColumn(ColumnDescription = "结算时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime CutoffTime { get; set; }

        /// <summary>
        /// 检索码
        /// </summary>
        [Display(Name = "检索码")]
        [DisplayName("检索码")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        public virtual string RetrievalCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [DisplayName("备注")]
        [MaxLength(1024)]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
        public virtual string Remark { get; set; }

        /// <summary>
        /// 业务平台唯一标识
        /// </summary>
        [Display(Name = "业务平台唯一标识")]
        [DisplayName("业务平台唯一标识")]
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual long BusinessId { get; set; }

        /// <summary>
        /// 提供程序名称
        /// </summary>
        [Display(Name = "提供程序名称")]
        [DisplayName("提供程序名称")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string ProviderName { get; set; }

        /// <summary>
        /// 三方厂家住院费用明细数据唯一标识
        /// </summary>
        [Display(Name = "三方厂家住院费用明细数据唯一标识")]
        [DisplayName("三方厂家住院费用明细数据唯一标识")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "三方厂家住院费用明细数据唯一标识", DefaultValue = "", Length = 64)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string OutId { get; set; }

        /// <summary>
        /// 源数据MD5
        /// </summary>
        [Display(Name = "源数据MD5")]
        [DisplayName("源数据MD5")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual string OriginMd5 { get; set; }

        /// <summary>
        /// 最新更新时间
        /// </summary>
        [Display(Name = "最新更新时间")]
        [DisplayName("最新更新时间")]
        [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual DateTime LatestTime { get; set; }

        /// <summary>
        /// 同步状态
        /// </summary>
        [Display(Name = "同步状态")]
        [DisplayName("同步状态")]
        [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// 同步到业务平台时间
        /// </summary>
        [Display(Name = "同步到业务平台时间")]
        [DisplayName("同步到业务平台时间")]
        [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual DateTime SyncBusinessTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [DisplayName("创建时间")]
        [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        [Newtonsoft.Json.OrderIgnore]
        public virtual DateTime? CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Display(Name = "更新时间")]
        [DisplayName("更新时间")]
        [SugarColumn(ColumnDescription = "更新时间")]
        [Newtonsoft.Json.OrderIgnore]
        public virtual DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [Display(Name = "软删除")]
        [DisplayName("软删除")]
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// 就诊/住院科室ID，机构数据
        /// </summary>
        [Display(Name = "就诊/住院科室ID，机构数据")]
        [DisplayName("就诊/住院科室ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(OrgId))]
        public virtual Organization Organization { get; set; }

        /// <summary>
        /// 住院病人或门诊病人数据
        /// </summary>
        [Display(Name = "住院病人或门诊病人数据")]
        [DisplayName("住院病人或门诊病人数据")]
        [Newtonsoft.Json.JsonIgnore]
        [JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(PatientId))]
        public virtual PatientInfo Patient { get; set; }

        /// <summary>
        /// 租户
        /// </summary>
        [Display(Name = "租户")]
        [DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore]
        [JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }
    }
}
