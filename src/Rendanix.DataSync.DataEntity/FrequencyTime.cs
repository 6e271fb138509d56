using Rendanix.Model;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using Furion.DatabaseAccessor;
using Newtonsoft.Json;
using System.Text.Json.Serialization;
namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 医嘱频次执行时间节点信息数据模型实体类
    /// </summary>
    [Serializable]
    [Description("医嘱频次执行时间节点信息数据模型实体类")]
    [DisplayName("医嘱频次执行时间节点信息数据模型实体类")]
    [Table( "FrequencyTime" )]
    [SysTable]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc,nameof(LatestTime), OrderByType.Asc, false)]
    [SugarTable( "FrequencyTime","医嘱频次执行时间节点信息表（数据来源：外部同步）表")]
    public class FrequencyTime: IDataEntity, IExternalEntity, ISyncEntity, IRetrieval, IRemark, IOrgId, ITenantId 
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [DisplayName("主键Id")]
        [Display(Name = "主键Id")]
        [Key]
        [Required]
		[OrderIgnore]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        public virtual long Id { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        [DisplayName("租户Id")]
        [Display(Name = "租户Id")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "租户Id",DefaultValue = "0",IsOnlyIgnoreUpdate = true)]
        [System.ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        public virtual long TenantId { get; set; }
        /// <summary>
        /// 医嘱频次信息 Id
        /// </summary>
        [DisplayName("医嘱频次信息 Id")]
        [Display(Name = "医嘱频次信息 Id")]
        [SugarColumn(ColumnDescription = "医嘱频次信息 Id",DefaultValue = "0")]
        [System.ForeignKey(nameof(FrequencyInfo), nameof(FrequencyInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        public virtual long FrequencyId { get; set; }
        /// <summary>
        /// 医嘱频次信息 
        /// </summary>
        [DisplayName("医嘱频次信息 ")]
        [Display(Name = "医嘱频次信息 ")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(FrequencyId))]
        public virtual FrequencyInfo Frequency { get; set; }
        /// <summary>
        /// 所属科室ID，机构数据唯一标识
        /// </summary>
        [DisplayName("所属科室ID，机构数据唯一标识")]
        [Display(Name = "所属科室ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "所属科室ID，机构数据唯一标识",DefaultValue = "0")]
        [System.ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }
        /// <summary>
        /// 所属科室ID，机构数据
        /// </summary>
        [DisplayName("所属科室ID，机构数据")]
        [Display(Name = "所属科室ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(OrgId))]
        public virtual Organization Organization { get; set; }
        /// <summary>
        /// 时间节点
        /// </summary>
        [DisplayName("时间节点")]
        [Display(Name = "时间节点")]
        [SugarColumn(ColumnDescription = "时间节点（如：【8:00、12:00、16:00、20:00 等】）",DefaultValue = "",Length = 32)]
        [MaxLength(32)]
        public virtual string TimeNode { get; set; }
        /// <summary>
        /// 检索码
        /// </summary>
        [DisplayName("检索码")]
        [Display(Name = "检索码")]
        [SugarColumn(ColumnDescription = "检索码",DefaultValue = "",Length = 32)]
        [MaxLength(32)]
        public virtual string RetrievalCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DisplayName("备注")]
        [Display(Name = "备注")]
        [SugarColumn(ColumnDescription = "备注",DefaultValue = "",Length = 1024)]
        [MaxLength(1024)]
        public virtual string Remark { get; set; }
        /// <summary>
        /// 业务平台唯一标识
        /// </summary>
        [DisplayName("业务平台唯一标识")]
        [Display(Name = "业务平台唯一标识")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "业务平台唯一标识",DefaultValue = "0")]
        public virtual long BusinessId { get; set; }
        /// <summary>
        /// 提供程序名称
        /// </summary>
        [DisplayName("提供程序名称")]
        [Display(Name = "提供程序名称")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "提供程序名称",DefaultValue = "",Length = 64)]
        [MaxLength(64)]
        public virtual string ProviderName { get; set; }
        /// <summary>
        /// 三方厂家数据频次唯一标识
        /// </summary>
        [DisplayName("三方厂家数据频次唯一标识")]
        [Display(Name = "三方厂家数据频次唯一标识")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "三方厂家数据频次唯一标识",DefaultValue = "",Length = 64)]
        [MaxLength(64)]
        public virtual string OutId { get; set; }
        /// <summary>
        /// 源数据MD5
        /// </summary>
        [DisplayName("源数据MD5")]
        [Display(Name = "源数据MD5")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "源数据MD5",DefaultValue = "",Length = 32)]
        [MaxLength(32)]
        public virtual string OriginMd5 { get; set; }
        /// <summary>
        /// 最新更新时间
        /// </summary>
        [DisplayName("最新更新时间")]
        [Display(Name = "最新更新时间")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "最新更新时间",DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime LatestTime { get; set; }
        /// <summary>
        /// 同步状态
        /// </summary>
        [DisplayName("同步状态")]
        [Display(Name = "同步状态")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）",DefaultValue = "0")]
        public virtual SyncStatus SyncStatus { get; set; }
        /// <summary>
        /// 同步到业务平台时间
        /// </summary>
        [DisplayName("同步到业务平台时间")]
        [Display(Name = "同步到业务平台时间")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "同步到业务平台时间",DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime SyncBusinessTime { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [DisplayName("创建时间")]
        [Display(Name = "创建时间")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "创建时间",IsOnlyIgnoreUpdate = true)]
        public virtual DateTime? CreateTime { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        [DisplayName("更新时间")]
        [Display(Name = "更新时间")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "更新时间")]
        public virtual DateTime? ModifyTime { get; set; }
        /// <summary>
        /// 软删除
        /// </summary>
        [DisplayName("软删除")]
        [Display(Name = "软删除")]
        [SugarColumn(ColumnDescription = "软删除",DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }
        /// <summary>
        /// 租户
        /// </summary>
        [DisplayName("租户")]
        [Display(Name = "租户")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }
    }
}
