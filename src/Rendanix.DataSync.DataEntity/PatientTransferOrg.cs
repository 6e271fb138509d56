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
/// 病人转科信息数据模型实体类
/// </summary>
[SugarTable("PatientTransferOrg", "病人转科信息表（数据来源：外部同步）表"),
    Table("PatientTransferOrg"), Serializable, SysTable,
    Description("病人转科信息数据模型实体类"), DisplayName("病人转科信息数据模型实体类")]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, 
    nameof(BusinessId), OrderByType.Asc, nameof(IExternalEntity.LatestTime), OrderByType.Asc, false)]
public class PatientTransferOrg : IDataEntity, IExternalEntity, ISyncEntity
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
    /// 转出科室ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "转出科室ID，机构数据唯一标识"), DisplayName("转出科室ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "转出科室ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    public virtual long FromOrgId { get; set; }

    /// <summary>
    /// 转出时间
    /// </summary>
    [Display(Name = "转出时间"), DisplayName("转出时间")]
    [SugarColumn(ColumnDescription = "转出时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime FromTime { get; set; }

    /// <summary>
    /// 转入科室ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "转入科室ID，机构数据唯一标识"), DisplayName("转入科室ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "转入科室ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    public virtual long ToOrgId { get; set; }

    /// <summary>
    /// 转入科室接收时间
    /// </summary>
    [Display(Name = "转入科室接收时间"), DisplayName("转入科室接收时间")]
    [SugarColumn(ColumnDescription = "转入科室接收时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ToTime { get; set; }

    /// <summary>
    /// 转科原因
    /// </summary>
    [Display(Name = "转科原因"), DisplayName("转科原因")]
    [SugarColumn(ColumnDescription = "转科原因", DefaultValue = "", Length = 512)]
    [MaxLength(512)]
    public virtual string? TransferOrgCause { get; set; }

    /// <summary>
    /// 转科操作员ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "转科操作员ID，操作员数据唯一标识"), DisplayName("转科操作员ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "转科操作员ID，操作员数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(UserInfo), "Id", Update = ForeignKeyRule.NotAllowed, Delete = ForeignKeyRule.NotAllowed, IsCheck = false, IsReplication = false)]
    public virtual long OperateUserId { get; set; }

    /// <summary>
    /// 转科操作人名称
    /// </summary>
    [Display(Name = "转科操作人名称"), DisplayName("转科操作人名称")]
    [SugarColumn(ColumnDescription = "转科操作人名称", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    public virtual string? OperateUserName { get; set; }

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
    /// 三方厂家数据转科唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据转科唯一标识"), DisplayName("三方厂家数据转科唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据转科唯一标识", DefaultValue = "", Length = 64)]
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
    public virtual bool IsDelete { get; set; }

    /// <summary>
    /// 病人住院信息
    /// </summary>
    [Display(Name = "病人住院信息"), DisplayName("病人住院信息")]
    [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual PatientBeHospitalized BeHospitalized { get; set; }

    /// <summary>
    /// 转出科室ID，机构数据
    /// </summary>
    [Display(Name = "转出科室ID，机构数据"), DisplayName("转出科室ID，机构数据")]
    [Navigate(NavigateType.OneToOne, nameof(FromOrgId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization FromOrg { get; set; }

    /// <summary>
    /// 转科操作员ID，操作员数据
    /// </summary>
    [Display(Name = "转科操作员ID，操作员数据"), DisplayName("转科操作员ID，操作员数据")]
    [Navigate(NavigateType.OneToOne, nameof(OperateUserId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual UserInfo OperateUser { get; set; }

    /// <summary>
    /// 租户
    /// </summary>
    [Display(Name = "租户"), DisplayName("租户")]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual Tenant Tenant { get; set; }

    /// <summary>
    /// 转入科室ID，机构数据
    /// </summary>
    [Display(Name = "转入科室ID，机构数据"), DisplayName("转入科室ID，机构数据")]
    [Navigate(NavigateType.OneToOne, nameof(ToOrgId))]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization ToOrg { get; set; }
}
