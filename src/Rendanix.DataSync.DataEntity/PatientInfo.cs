using Rendanix.DataAccess.SqlSugar;
using Rendanix.Model;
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
    /// 病人基础信息表（数据来源：外部同步）
    /// </summary>
    [Serializable]
    [Table("PatientInfo")]
    [SysTable]
    [Description("病人基础信息数据模型实体类")]
    [DisplayName("病人基础信息数据模型实体类")]
    [SugarTable("PatientInfo", "病人基础信息表（数据来源：外部同步）表")]
    [SugarIndex("index_{table}_out", $"{nameof(ProviderName)}", OrderByType.Asc, $"{nameof(OutId)}", OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", $"{nameof(SyncStatus)}", OrderByType.Asc, $"{nameof(BusinessId)}", OrderByType.Asc, $"{nameof(LatestTime)}", OrderByType.Asc)]
    public class PatientInfo : IDataEntity, IGender, IExternalEntity, ISyncEntity, IRetrieval, ICardType, IRemark, ITenantId, ICreateTime, ILatestTime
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
        /// 病人姓名
        /// </summary>
        [SugarColumn(ColumnDescription = "病人姓名（生成检索码）", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "病人姓名")]
        [DisplayName("病人姓名")]
        public virtual string PatientName { get; set; } = default!;

        /// <summary>
        /// 出生日期
        /// </summary>
        [SugarColumn(ColumnDescription = "出生日期", DefaultValue = "1753-01-01 00:00:00")]
        [Display(Name = "出生日期")]
        [DisplayName("出生日期")]
        public virtual DateTime BirthDate { get; set; }

        /// <summary>
        /// 病人性别
        /// </summary>
        [SugarColumn(ColumnDescription = "病人性别（0：其他；1：男；2：女）", DefaultValue = "0")]
        [Display(Name = "病人性别")]
        [DisplayName("病人性别")]
        public virtual Gender Gender { get; set; }

        /// <summary>
        /// 证件类型
        /// </summary>
        [SugarColumn(ColumnDescription = "证件类型（0：身份证；1：护照；2：出生证；3：港澳台通行证；4：外国人居留证；5：营业执行；6：户口簿；99：其他）", DefaultValue = "0")]
        [Display(Name = "证件类型")]
        [DisplayName("证件类型")]
        public virtual CardType CardType { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        [SugarColumn(ColumnDescription = "证件号码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Display(Name = "证件号码")]
        [DisplayName("证件号码")]
        public virtual string IdCardNum { get; set; } = default!;

        /// <summary>
        /// 检索码
        /// </summary>
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Retrieval(nameof(PatientName))]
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
        /// 三方厂家数据病人唯一标识
        /// </summary>
        [SugarColumn(ColumnDescription = "三方厂家数据病人唯一标识", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [Display(Name = "三方厂家数据病人唯一标识")]
        [DisplayName("三方厂家数据病人唯一标识")]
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

        #region 导航属性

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
