using Rendanix.Model;

using Furion.DatabaseAccessor;

using Newtonsoft.Json;

using SqlSugar;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人手术排台信息数据模型实体类
/// </summary>
[SugarTable("PatientSurgeryStage", "病人手术排台信息表（数据来源：外部同步）表"),
    Table("PatientSurgeryStage"), Serializable, SysTable,
    Description("病人手术排台信息数据模型实体类"), DisplayName("病人手术排台信息数据模型实体类")]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc,
    nameof(BusinessId), OrderByType.Asc, nameof(IExternalEntity.LatestTime), OrderByType.Asc, false)]
public class PatientSurgeryStage : IDataEntity, IFakeDelete, IDeleted, INarcosisType, IOrgId, IExternalEntity, ISyncEntity
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [Key, Required]
    [Display(Name = "主键Id"), DisplayName("主键Id")]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    [OrderIgnore]
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    [Display(Name = "租户Id"), DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    [System.ForeignKey(nameof(Tenant), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    [OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 病人住院信息唯一标识
    /// </summary>
    [Display(Name = "病人住院信息唯一标识"), DisplayName("病人住院信息唯一标识")]
    [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(PatientBeHospitalized), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    public virtual long BeHospitalizedId { get; set; }

    /// <summary>
    /// 病人所属机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "病人所属机构ID，机构数据唯一标识"), DisplayName("病人所属机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "病人所属机构ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 手术前临床诊断结果
    /// </summary>
    [Display(Name = "手术前临床诊断结果"), DisplayName("手术前临床诊断结果")]
    [SugarColumn(ColumnDescription = "手术前临床诊断结果", DefaultValue = "", Length = 256)]
    [MaxLength(256)]
    public virtual string? Diagenose { get; set; }

    /// <summary>
    /// 手术名称
    /// </summary>
    [Display(Name = "手术名称"), DisplayName("手术名称")]
    [SugarColumn(ColumnDescription = "手术名称", DefaultValue = "", Length = 128)]
    [MaxLength(128)]
    public virtual string? SurgeryName { get; set; }

    /// <summary>
    /// 手术申请时间
    /// </summary>
    [Display(Name = "手术申请时间"), DisplayName("手术申请时间")]
    [SugarColumn(ColumnDescription = "手术申请时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ApplicatTime { get; set; }

    /// <summary>
    /// 手术排台时间
    /// </summary>
    [Display(Name = "手术排台时间"), DisplayName("手术排台时间")]
    [SugarColumn(ColumnDescription = "手术排台时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime StageTime { get; set; }

    /// <summary>
    /// 手术时间
    /// </summary>
    [Display(Name = "手术时间"), DisplayName("手术时间")]
    [SugarColumn(ColumnDescription = "手术时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime SurgeryTime { get; set; }

    /// <summary>
    /// 手术排台台次
    /// </summary>
    [Display(Name = "手术排台台次"), DisplayName("手术排台台次")]
    [SugarColumn(ColumnDescription = "手术排台台次（本次手术在总手术台数中的第几台）", DefaultValue = "0")]
    public virtual int SurgerySerial { get; set; }

    /// <summary>
    /// 当前进行手术排台台次
    /// </summary>
    [Display(Name = "当前进行手术排台台次"), DisplayName("当前进行手术排台台次")]
    [SugarColumn(ColumnDescription = "当前进行手术排台台次（当前是需要进行第几台手术）", DefaultValue = "0")]
    public virtual int NowSerial { get; set; }

    /// <summary>
    /// 手术部位
    /// </summary>
    [Display(Name = "手术部位"), DisplayName("手术部位")]
    [SugarColumn(ColumnDescription = "手术部位", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    public virtual string? SurgeryPart { get; set; }

    /// <summary>
    /// 麻醉方式
    /// </summary>
    [Display(Name = "麻醉方式"), DisplayName("麻醉方式")]
    [SugarColumn(ColumnDescription = "麻醉方式", DefaultValue = "0")]
    public virtual NarcosisType NarcosisType { get; set; }

    /// <summary>
    /// 是否撤销
    /// </summary>
    [Display(Name = "是否撤销"), DisplayName("是否撤销")]
    [SugarColumn(ColumnDescription = "是否撤销", DefaultValue = "0")]
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 撤销原因
    /// </summary>
    [Display(Name = "撤销原因"), DisplayName("撤销原因")]
    [SugarColumn(ColumnDescription = "撤销原因", DefaultValue = "", Length = 512)]
    [MaxLength(512)]
    public virtual string? RepealCause { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码"), DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    public virtual string? RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
    [MaxLength(1024)]
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    [Display(Name = "业务平台唯一标识"), DisplayName("业务平台唯一标识")]
    [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
    [OrderIgnore]
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    [Display(Name = "提供程序名称"), DisplayName("提供程序名称")]
    [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    [OrderIgnore]
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据病人手术排台信息唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据病人手术排台信息唯一标识"), DisplayName("三方厂家数据病人手术排台信息唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据病人手术排台信息唯一标识", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    [OrderIgnore]
    public virtual string OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    [Display(Name = "源数据MD5"), DisplayName("源数据MD5")]
    [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    [OrderIgnore]
    public virtual string OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    [Display(Name = "最新更新时间"), DisplayName("最新更新时间")]
    [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime LatestTime { get; set; }

    /// <summary>
    /// 同步状态
    /// </summary>
    [Display(Name = "同步状态"), DisplayName("同步状态")]
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
    [OrderIgnore]
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    [Display(Name = "同步到业务平台时间"), DisplayName("同步到业务平台时间")]
    [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
    [OrderIgnore]
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [Display(Name = "更新时间"), DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间")]
    [OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "软删除"), DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 病人住院信息
    /// </summary>
    [Display(Name = "病人住院信息"), DisplayName("病人住院信息")]
    [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual PatientBeHospitalized BeHospitalized { get; set; }

    /// <summary>
    /// 病人所属机构ID，机构数据
    /// </summary>
    [Display(Name = "病人所属机构ID，机构数据"), DisplayName("病人所属机构ID，机构数据")]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization Organization { get; set; }

    /// <summary>
    /// 租户
    /// </summary>
    [Display(Name = "租户"), DisplayName("租户")]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual Tenant Tenant { get; set; }
}
