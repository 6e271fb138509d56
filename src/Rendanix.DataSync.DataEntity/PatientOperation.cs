using Rendanix.Model;
using Furion.DatabaseAccessor;
using Newtonsoft.Json;
using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 病人手术记录信息实体类(数据来源：外部同步)
    /// </summary>
    [Serializable]
    [SugarTable(nameof(PatientOperation), "病人手术记录信息表（数据来源：外部同步）表")]
    [Table(nameof(PatientOperation))]
    [SysTable]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    [Description("病人手术记录信息数据模型实体类")]
    [DisplayName("病人手术记录信息数据模型实体类")]
    public class PatientOperation : IDataEntity, ISyncEntity, IExternalEntity, IName, ICode
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Key]
        [Required]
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
        [OrderIgnore]
        [System.ForeignKey(nameof(Tenant), nameof(Id), Update = ForeignKeyRule.Default, Delete = ForeignKeyRule.Default, IsCheck = false, IsReplication = false)]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 病人住院信息唯一标识
        /// </summary>
        [Display(Name = "病人住院信息唯一标识")]
        [DisplayName("病人住院信息唯一标识")]
        [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
        [System.ForeignKey(nameof(PatientBeHospitalized), nameof(Id), Update = ForeignKeyRule.Default, Delete = ForeignKeyRule.Default, IsCheck = false, IsReplication = false)]
        public virtual long BeHospitalizedId { get; set; }
        /// <summary>
        /// 病人所属机构ID，机构数据唯一标识
        /// </summary>
        [Display(Name = "病人所属机构ID，机构数据唯一标识")]
        [DisplayName("病人所属机构ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "病人所属机构ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey(nameof(Organization), nameof(Id), Update = ForeignKeyRule.Default, Delete = ForeignKeyRule.Default, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }
        /// <summary>
        /// 手术申请单编码
        /// </summary>
        [Display(Name = "手术申请单编码")]
        [DisplayName("手术申请单编码")]
        [SugarColumn(ColumnDescription = "手术申请单编码", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string OperationCode { get; set; }
        /// <summary>
        /// 开始手术时间
        /// </summary>
        [Display(Name = "开始手术时间")]
        [DisplayName("开始手术时间")]
        [SugarColumn(ColumnDescription = "开始手术时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime BeginDate { get; set; }
        /// <summary>
        /// 结束手术时间
        /// </summary>
        [Display(Name = "结束手术时间")]
        [DisplayName("结束手术时间")]
        [SugarColumn(ColumnDescription = "结束手术时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime EndDate { get; set; }
        /// <summary>
        /// 手术名称
        /// </summary>
        [Display(Name = "手术名称")]
        [DisplayName("手术名称")]
        [SugarColumn(ColumnDescription = "手术名称", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        public virtual string Name { get; set; }
        /// <summary>
        /// 手术编码
        /// </summary>
        [Display(Name = "手术编码")]
        [DisplayName("手术编码")]
        [SugarColumn(ColumnDescription = "手术编码", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        public virtual string Code { get; set; }
        /// <summary>
        /// 主刀医生ID，操作员数据唯一标识
        /// </summary>
        [Display(Name = "主刀医生ID，操作员数据唯一标识")]
        [DisplayName("主刀医生ID，操作员数据唯一标识")]
        [SugarColumn(ColumnDescription = "主刀医生ID，操作员数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey(nameof(UserInfo), nameof(Id), Update = ForeignKeyRule.Default, Delete = ForeignKeyRule.Default, IsCheck = false, IsReplication = false)]
        public virtual long OperateUserId { get; set; }
        /// <summary>
        /// 主刀医生名称
        /// </summary>
        [Display(Name = "主刀医生名称")]
        [DisplayName("主刀医生名称")]
        [SugarColumn(ColumnDescription = "主刀医生名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string OperateUserName { get; set; }
        /// <summary>
        /// 预定手术时间
        /// </summary>
        [Display(Name = "预定手术时间")]
        [DisplayName("预定手术时间")]
        [SugarColumn(ColumnDescription = "预定手术时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime ReserveDate { get; set; }
        /// <summary>
        /// 术前诊断结果
        /// </summary>
        [Display(Name = "术前诊断结果")]
        [DisplayName("术前诊断结果")]
        [SugarColumn(ColumnDescription = "术前诊断结果", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string Diagenose { get; set; }
        /// <summary>
        /// 是否撤销手术
        /// </summary>
        [Display(Name = "是否撤销手术")]
        [DisplayName("是否撤销手术")]
        [SugarColumn(ColumnDescription = "是否撤销手术", DefaultValue = "0")]
        public virtual bool IsRepeal { get; set; }
        /// <summary>
        /// 手术撤销时间
        /// </summary>
        [Display(Name = "手术撤销时间")]
        [DisplayName("手术撤销时间")]
        [SugarColumn(ColumnDescription = "手术撤销时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime RepealDate { get; set; }
        /// <summary>
        /// 手术撤销原因
        /// </summary>
        [Display(Name = "手术撤销原因")]
        [DisplayName("手术撤销原因")]
        [SugarColumn(ColumnDescription = "手术撤销原因", DefaultValue = "", Length = 512)]
        [MaxLength(512)]
        public virtual string RepealCause { get; set; }
        /// <summary>
        /// 检索码
        /// </summary>
        [Display(Name = "检索码")]
        [DisplayName("检索码")]
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string RetrievalCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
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
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [OrderIgnore]
        public virtual string ProviderName { get; set; }
        /// <summary>
        /// 三方厂家数据手术记录唯一标识
        /// </summary>
        [Display(Name = "三方厂家数据手术记录唯一标识")]
        [DisplayName("三方厂家数据手术记录唯一标识")]
        [SugarColumn(ColumnDescription = "三方厂家数据手术记录唯一标识", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [OrderIgnore]
        public virtual string OutId { get; set; }
        /// <summary>
        /// 源数据MD5
        /// </summary>
        [Display(Name = "源数据MD5")]
        [DisplayName("源数据MD5")]
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [OrderIgnore]
        public virtual string OriginMd5 { get; set; }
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
        /// 病人住院信息
        /// </summary>
        [Display(Name = "病人住院信息")]
        [DisplayName("病人住院信息")]
        [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual PatientBeHospitalized BeHospitalized { get; set; }
        /// <summary>
        /// 主刀医生ID，操作员数据
        /// </summary>
        [Display(Name = "主刀医生ID，操作员数据")]
        [DisplayName("主刀医生ID，操作员数据")]
        [Navigate(NavigateType.OneToOne, nameof(OperateUserId))]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual UserInfo OperateUser { get; set; }
        /// <summary>
        /// 病人所属机构ID，机构数据
        /// </summary>
        [Display(Name = "病人所属机构ID，机构数据")]
        [DisplayName("病人所属机构ID，机构数据")]
        [Navigate(NavigateType.OneToOne, nameof(OrgId))]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Organization Organization { get; set; }
        /// <summary>
        /// 租户
        /// </summary>
        [Display(Name = "租户")]
        [DisplayName("租户")]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Tenant Tenant { get; set; }
    }
}
