using System;
using System.ComponentModel.DataAnnotations;
using Rendanix.Model;
using Newtonsoft.Json;
using SqlSugar;
using System.Text.Json.Serialization;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 病人血袋排台信息数据模型实体类
    /// </summary>
    /// <remarks> 
    /// 数据来源：外部同步 
    /// </remarks>
    [System.Serializable]
    [SugarTable("PatientBloodBagInfo", "病人血袋排台信息表（数据来源：外部同步）表"), System.ComponentModel.DataAnnotations.Schema.Table("PatientBloodBagInfo"), SysTable]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    [System.ComponentModel.Description("病人血袋排台信息数据模型实体类")]
    [System.ComponentModel.DisplayName("病人血袋排台信息数据模型实体类")]
    public class PatientBloodBagInfo : IDataEntity, IExternalEntity, ISyncEntity
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Key, Required, Display(Name = "主键Id")]
        [System.ComponentModel.DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [OrderIgnore]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        [Display(Name = "租户Id")]
        [System.ComponentModel.DisplayName("租户Id")]
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.Restrict, Delete = ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        [OrderIgnore]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 病人住院信息唯一标识
        /// </summary>
        [Display(Name = "病人住院信息唯一标识")]
        [System.ComponentModel.DisplayName("病人住院信息唯一标识")]
        [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
        [ForeignKey(nameof(PatientBeHospitalized), nameof(PatientBeHospitalized.Id), Update = ForeignKeyRule.Restrict, Delete = ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long BeHospitalizedId { get; set; }

        /// <summary>
        /// 病人所属机构ID，机构数据唯一标识
        /// </summary>
        [Display(Name = "病人所属机构ID，机构数据唯一标识")]
        [System.ComponentModel.DisplayName("病人所属机构ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "病人所属机构ID，机构数据唯一标识", DefaultValue = "0")]
        [ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.Restrict, Delete = ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }

        /// <summary>
        /// 输血医嘱ID，三方厂家数据医嘱唯一标识
        /// </summary>
        [Display(Name = "输血医嘱ID，三方厂家数据医嘱唯一标识")]
        [System.ComponentModel.DisplayName("输血医嘱ID，三方厂家数据医嘱唯一标识")]
        [SugarColumn(ColumnDescription = "输血医嘱ID，三方厂家数据医嘱唯一标识", DefaultValue = "0")]
        [ForeignKey(nameof(DoctorAdvice), nameof(DoctorAdvice.Id), Update = ForeignKeyRule.Restrict, Delete = ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long AdviceId { get; set; }

        /// <summary>
        /// RHD
        /// </summary>
        [Display(Name = "RHD")]
        [System.ComponentModel.DisplayName("RHD")]
        [SugarColumn(ColumnDescription = "RHD（阴性；阳性）", DefaultValue = "??", Length = 16)]
        [MaxLength(16)]
        public virtual string BloodRHD { get; set; }

        /// <summary>
        /// 血液种类
        /// </summary>
        [Display(Name = "血液种类")]
        [System.ComponentModel.DisplayName("血液种类")]
        [SugarColumn(ColumnDescription = "血液种类", DefaultValue = "", Length = 64)]
        public virtual BloodKind BloodKind { get; set; }

        /// <summary>
        /// 血型
        /// </summary>
        [Display(Name = "血型")]
        [System.ComponentModel.DisplayName("血型")]
        [SugarColumn(ColumnDescription = "血型", DefaultValue = "", Length = 32)]
        public virtual BloodType BloodType { get; set; }

        /// <summary>
        /// 输血容量
        /// </summary>
        [Display(Name = "输血容量")]
        [System.ComponentModel.DisplayName("输血容量")]
        [SugarColumn(ColumnDescription = "输血容量", DefaultValue = "0", Length = 18, DecimalDigits = 4)]
        public virtual decimal BloodVolume { get; set; }

        /// <summary>
        /// 输血量单位
        /// </summary>
        [Display(Name = "输血量单位")]
        [System.ComponentModel.DisplayName("输血量单位")]
        [SugarColumn(ColumnDescription = "输血量单位（ml、u）", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        public virtual string BloodUnit { get; set; }

        /// <summary>
        /// 输血途径
        /// </summary>
        [Display(Name = "输血途径")]
        [System.ComponentModel.DisplayName("输血途径")]
        [SugarColumn(ColumnDescription = "输血途径（静脉；xx）", DefaultValue = "", Length = 32)]
        public virtual BloodWay BloodWay { get; set; }

        /// <summary>
        /// 检索码
        /// </summary>
        [Display(Name = "检索码")]
        [System.ComponentModel.DisplayName("检索码")]
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string RetrievalCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [System.ComponentModel.DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
        [MaxLength(1024)]
        public virtual string Remark { get; set; }

        /// <summary>
        /// 业务平台唯一标识
        /// </summary>
        [Display(Name = "业务平台唯一标识")]
        [System.ComponentModel.DisplayName("业务平台唯一标识")]
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        [OrderIgnore]
        public virtual long BusinessId { get; set; }

        /// <summary>
        /// 提供程序名称
        /// </summary>
        [Display(Name = "提供程序名称")]
        [System.ComponentModel.DisplayName("提供程序名称")]
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [OrderIgnore]
        public virtual string ProviderName { get; set; }

        /// <summary>
        /// 三方厂家数据病人血袋信息唯一标识
        /// </summary>
        [Display(Name = "三方厂家数据病人血袋信息唯一标识")]
        [System.ComponentModel.DisplayName("三方厂家数据病人血袋信息唯一标识")]
        [SugarColumn(ColumnDescription = "三方厂家数据病人血袋信息唯一标识", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [OrderIgnore]
        public virtual string OutId { get; set; }

        /// <summary>
        /// 源数据MD5
        /// </summary>
        [Display(Name = "源数据MD5")]
        [System.ComponentModel.DisplayName("源数据MD5")]
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [OrderIgnore]
        public virtual string OriginMd5 { get; set; }

        /// <summary>
        /// 最新更新时间
        /// </summary>
        [Display(Name = "最新更新时间")]
        [System.ComponentModel.DisplayName("最新更新时间")]
        [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
        [OrderIgnore]
        public virtual DateTime LatestTime { get; set; }

        /// <summary>
        /// 同步状态
        /// </summary>
        [Display(Name = "同步状态")]
        [System.ComponentModel.DisplayName("同步状态")]
        [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
        [OrderIgnore]
        public virtual SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// 同步到业务平台时间
        /// </summary>
        [Display(Name = "同步到业务平台时间")]
        [System.ComponentModel.DisplayName("同步到业务平台时间")]
        [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
        [OrderIgnore]
        public virtual DateTime SyncBusinessTime { get; set; }


        /// <summary>
        /// 领取时间
        /// </summary>
        [Display(Name = "领取时间")]
        [System.ComponentModel.DisplayName("领取时间")]
        [SugarColumn(ColumnDescription = "领取时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime ReceiveDate { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [System.ComponentModel.DisplayName("创建时间")]
        [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        [OrderIgnore]
        public virtual DateTime? CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Display(Name = "更新时间")]
        [System.ComponentModel.DisplayName("更新时间")]
        [SugarColumn(ColumnDescription = "更新时间")]
        [OrderIgnore]
        public virtual DateTime? ModifyTime { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [Display(Name = "软删除")]
        [System.ComponentModel.DisplayName("软删除")]
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// 输血医嘱ID，三方厂家数据医嘱
        /// </summary>
        [Display(Name = "输血医嘱ID，三方厂家数据医嘱")]
        [System.ComponentModel.DisplayName("输血医嘱ID，三方厂家数据医嘱")]
        [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(AdviceId))]
        public virtual DoctorAdvice Advice { get; set; }

        /// <summary>
        /// 病人住院信息
        /// </summary>
        [Display(Name = "病人住院信息")]
        [System.ComponentModel.DisplayName("病人住院信息")]
        [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
        public virtual PatientBeHospitalized BeHospitalized { get; set; }

        /// <summary>
        /// 病人所属机构ID，机构数据
        /// </summary>
        [Display(Name = "病人所属机构ID，机构数据")]
        [System.ComponentModel.DisplayName("病人所属机构ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(OrgId))]
        public virtual Organization Organization { get; set; }

        /// <summary>
        /// 租户
        /// </summary>
        [Display(Name = "租户")]
        [System.ComponentModel.DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }
    }
}
