/*
 * Maps an order-frequency dictionary entry, received from an external source, to a database row
 * with the same sync columns used by the other synced entities. A frequency is stored as
 * ExecutedCounter executions per FreqInterval units of FreqIntervalUnit. For example, tid is
 * stored as 3 executions per 1 unit of day. TenantId and CreateTime are written only on insert,
 * because SqlSugar skips columns marked IsOnlyIgnoreUpdate when it updates a row. The Tenant
 * navigation property is resolved from TenantId, and both JSON serializers leave it out of their
 * output.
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
    /// Both unique indexes start with ProviderName. Because of this, FrequencyCode and OutId each
    /// have to be unique only within a single provider. Two providers may both supply a "bid" row,
    /// but a second "bid" row from the same provider is rejected by the database. The sync code
    /// therefore has to match an existing row on either pair before it inserts a new one. The third
    /// index is non-unique and covers SyncStatus, BusinessId and LatestTime, which suits queries
    /// that pick rows by their sync state.
    /// </summary>
    [Table("FrequencyInfo")]
    [SugarTable("FrequencyInfo", "医嘱频次信息表（数据来源：外部同步）表")]
    [Serializable]
    [SysTable]
    [DisplayName("医嘱频次信息数据模型实体类")]
    [Description("医嘱频次信息数据模型实体类")]
    [SugarIndex("index_{table}_code", nameof(ProviderName), OrderByType.Asc, nameof(FrequencyCode), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    public class FrequencyInfo : IDataEntity, IExternalEntity, ISyncEntity, ISyncStatus, IRetrieval, IFreqIntervalUnit, IRemark, ITenantId, ICreateTime, ILatestTime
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
        /// 频次编码，对应医嘱信息中的频次值
        /// </summary>
        [Display(Name = "频次编码，对应医嘱信息中的频次值")]
        [DisplayName("频次编码，对应医嘱信息中的频次值")]
        [MaxLength(32)]
        [SugarColumn(ColumnDescription = "频次编码（bid、qd、tid等），对应医嘱信息中的频次值", DefaultValue = "", Length = 32)]
        public virtual string FrequencyCode { get; set; }

        /// <summary>
        /// 频次说明
        /// </summary>
        [Display(Name = "频次说明")]
        [DisplayName("频次说明")]
        [MaxLength(128)]
        [SugarColumn(ColumnDescription = "频次说明", DefaultValue = "", Length = 128)]
        public virtual string Explain { get; set; }

        /// <summary>
        /// 周期内执行次数
        /// </summary>
        [Display(Name = "周期内执行次数")]
        [DisplayName("周期内执行次数")]
        [SugarColumn(ColumnDescription = "周期内执行次数（如：q8h为每8小时执行一次，bid为一天执行两次 中 的一和两）", DefaultValue = "0")]
        public virtual int ExecutedCounter { get; set; }

        /// <summary>
        /// 频次周期
        /// </summary>
        [Display(Name = "频次周期")]
        [DisplayName("频次周期")]
        [SugarColumn(ColumnDescription = "频次周期（如：q8h为每8小时执行一次，bid为1天执行两次 中 的8和1）", DefaultValue = "0")]
        public virtual int FreqInterval { get; set; }

        /// <summary>
        /// 频次周期单位
        /// </summary>
        [Display(Name = "频次周期单位")]
        [DisplayName("频次周期单位")]
        [SugarColumn(ColumnDescription = "频次周期单位（0：无；1：小时；2：天；3：周；4：月）", DefaultValue = "0")]
        public virtual FreqIntervalUnit FreqIntervalUnit { get; set; }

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
        /// 三方厂家数据频次唯一标识
        /// </summary>
        [Display(Name = "三方厂家数据频次唯一标识")]
        [DisplayName("三方厂家数据频次唯一标识")]
        [MaxLength(64)]
        [SugarColumn(ColumnDescription = "三方厂家数据频次唯一标识", DefaultValue = "", Length = 64)]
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
