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
    /// 医保报销目录信息数据模型实体类
    /// </summary>
    [Serializable]
    [Description("医保报销目录信息数据模型实体类")]
    [DisplayName("医保报销目录信息数据模型实体类")]
    [Table( "HealthInsuranceDirectory" )]
    [SysTable]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc,nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc,nameof(LatestTime), OrderByType.Asc, false)]
    [SugarTable( "HealthInsuranceDirectory","医保报销目录信息表（数据来源：外部同步）表")]
    public class HealthInsuranceDirectory: IDataEntity, IExternalEntity, ISyncEntity, IRetrieval, IRemark, ITenantId 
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
        /// 分类编码
        /// </summary>
        [DisplayName("分类编码")]
        [Display(Name = "分类编码")]
        [SugarColumn(ColumnDescription = "分类编码",DefaultValue = "",Length = 64)]
        [MaxLength(64)]
        public virtual string ClassificationCode { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        [DisplayName("分类名称")]
        [Display(Name = "分类名称")]
        [SugarColumn(ColumnDescription = "分类名称",DefaultValue = "",Length = 512)]
        [MaxLength(512)]
        public virtual string ClassificationName { get; set; }
        /// <summary>
        /// 药品类别
        /// </summary>
        [DisplayName("药品类别")]
        [Display(Name = "药品类别")]
        [SugarColumn(ColumnDescription = "药品类别（甲类、乙类【当医保项目是药品是，该字段不能为空】 ）",DefaultValue = "",Length = 16)]
        [MaxLength(16)]
        public virtual string DrugType { get; set; }
        /// <summary>
        /// 项目编码
        /// </summary>
        [DisplayName("项目编码")]
        [Display(Name = "项目编码")]
        [SugarColumn(ColumnDescription = "项目编码",DefaultValue = "",Length = 64)]
        [MaxLength(64)]
        public virtual string ItemCoding { get; set; }
        /// <summary>
        /// 项目名称
        /// </summary>
        [DisplayName("项目名称")]
        [Display(Name = "项目名称")]
        [SugarColumn(ColumnDescription = "项目名称",DefaultValue = "",Length = 512)]
        [MaxLength(512)]
        public virtual string ItemName { get; set; }
        /// <summary>
        /// 报销比例
        /// </summary>
        [DisplayName("报销比例")]
        [Display(Name = "报销比例")]
        [SugarColumn(ColumnDescription = "报销比例",DefaultValue = "",Length = 8)]
        [MaxLength(8)]
        public virtual string Ratio { get; set; }
        /// <summary>
        /// 是否停用
        /// </summary>
        [DisplayName("是否停用")]
        [Display(Name = "是否停用")]
        [SugarColumn(ColumnDescription = "是否停用",DefaultValue = "0")]
        public virtual bool IsStop { get; set; }
        /// <summary>
        /// 启用时间
        /// </summary>
        [DisplayName("启用时间")]
        [Display(Name = "启用时间")]
        [SugarColumn(ColumnDescription = "启用时间",DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime ActiveTime { get; set; }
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
        /// 三方厂家住院费用明细数据唯一标识
        /// </summary>
        [DisplayName("三方厂家住院费用明细数据唯一标识")]
        [Display(Name = "三方厂家住院费用明细数据唯一标识")]
        [OrderIgnore]
        [SugarColumn(ColumnDescription = "三方厂家住院费用明细数据唯一标识",DefaultValue = "",Length = 64)]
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
