/*
 * Maps one lab-test (检验) record received from an external provider to a SqlSugar table. The table
 * holds the request, sampling, testing, audit and report details, plus the columns that track the
 * record's sync to the business platform. The unique index on ProviderName plus OutId lets each
 * provider's record id occupy only one row, so inserting a second row with the same pair fails the
 * index and a repeated import has to update instead. The non-unique index on SyncStatus,
 * BusinessId and LatestTime serves lookups by sync state. Id columns default to 0 and date columns
 * to 1753-01-01 when no value is given. RetrievalCode carries a Retrieval attribute pointing at
 * Name, and Name's column description marks it as the source of that search code.
 */
using Rendanix.Model;
using Newtonsoft.Json;
using SqlSugar;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人检验信息数据模型
/// </summary>
[Serializable]
[SugarTable(nameof(PatientCheckout), "病人检验信息表（数据来源：外部同步）表")]
[Table(nameof(PatientCheckout))]
[SysTable]
[SugarIndex($"index_{{table}}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex($"index_{{table}}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[Description("病人检验信息数据模型实体类")]
[DisplayName("病人检验信息数据模型实体类")]
public class PatientCheckout : IDataEntity, IName, IExternalEntity, ISyncEntity, ISyncStatus, IRetrieval, IReportFileType, IRemark, IOrgId, ICode, ITenantId, ICreateTime, ILatestTime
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
    [System.ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    [OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 病人住院信息唯一标识
    /// </summary>
    [Display(Name = "病人住院信息唯一标识")]
    [DisplayName("病人住院信息唯一标识")]
    [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(PatientBeHospitalized), nameof(PatientBeHospitalized.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long BeHospitalizedId { get; set; }

    /// <summary>
    /// 病人所属机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "病人所属机构ID，机构数据唯一标识")]
    [DisplayName("病人所属机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "病人所属机构ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 检查前临床诊断结果
    /// </summary>
    [Display(Name = "检查前临床诊断结果")]
    [DisplayName("检查前临床诊断结果")]
    [SugarColumn(ColumnDescription = "检查前临床诊断结果", DefaultValue = "", Length = 256)]
    [MaxLength(256)]
    public virtual string? Diagenose { get; set; }

    /// <summary>
    /// 检验申请单编码
    /// </summary>
    [Display(Name = "检验申请单编码")]
    [DisplayName("检验申请单编码")]
    [SugarColumn(ColumnDescription = "检验申请单编码", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    public virtual string? CheckoutCode { get; set; }

    /// <summary>
    /// 检验名称
    /// </summary>
    [Display(Name = "检验名称")]
    [DisplayName("检验名称")]
    [SugarColumn(ColumnDescription = "检验名称（生成检索码）", DefaultValue = "", Length = 128)]
    [MaxLength(128)]
    public virtual string? Name { get; set; }

    /// <summary>
    /// 检验编码
    /// </summary>
    [Display(Name = "检验编码")]
    [DisplayName("检验编码")]
    [SugarColumn(ColumnDescription = "检验编码", DefaultValue = "", Length = 128)]
    [MaxLength(128)]
    public virtual string? Code { get; set; }

    /// <summary>
    /// 血液采集时间
    /// </summary>
    [Display(Name = "血液采集时间")]
    [DisplayName("血液采集时间")]
    [SugarColumn(ColumnDescription = "血液采集时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CollectDate { get; set; }

    /// <summary>
    /// 送检医生ID，作员数据唯一标识
    /// </summary>
    [Display(Name = "送检医生ID，作员数据唯一标识")]
    [DisplayName("送检医生ID，作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "送检医生ID，作员数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(UserInfo), nameof(UserInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long SendDoctorId { get; set; }

    /// <summary>
    /// 送检医生名称
    /// </summary>
    [Display(Name = "送检医生名称")]
    [DisplayName("送检医生名称")]
    [SugarColumn(ColumnDescription = "送检医生名称", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    public virtual string? SendDoctorName { get; set; }

    /// <summary>
    /// 送检机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "送检机构ID，机构数据唯一标识")]
    [DisplayName("送检机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "送检机构ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long SendOrgId { get; set; }

    /// <summary>
    /// 送检机构名称
    /// </summary>
    [Display(Name = "送检机构名称")]
    [DisplayName("送检机构名称")]
    [SugarColumn(ColumnDescription = "送检机构名称", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    public virtual string? SendOrgName { get; set; }

    /// <summary>
    /// 送检时间
    /// </summary>
    [Display(Name = "送检时间")]
    [DisplayName("送检时间")]
    [SugarColumn(ColumnDescription = "送检时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ReserveDate { get; set; }

    /// <summary>
    /// 检验时间
    /// </summary>
    [Display(Name = "检验时间")]
    [DisplayName("检验时间")]
    [SugarColumn(ColumnDescription = "检验时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CheckoutDate { get; set; }

    /// <summary>
    /// 是否撤销
    /// </summary>
    [Display(Name = "是否撤销")]
    [DisplayName("是否撤销")]
    [SugarColumn(ColumnDescription = "是否撤销", DefaultValue = "0")]
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 撤销原因
    /// </summary>
    [Display(Name = "撤销原因")]
    [DisplayName("撤销原因")]
    [SugarColumn(ColumnDescription = "撤销原因", DefaultValue = "", Length = 1024)]
    [MaxLength(1024)]
    public virtual string? RepealCause { get; set; }

    /// <summary>
    /// 检验医生ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "检验医生ID，操作员数据唯一标识")]
    [DisplayName("检验医生ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "检验医生ID，操作员数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(UserInfo), nameof(UserInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OperateDoctorId { get; set; }

    /// <summary>
    /// 检验医生名称
    /// </summary>
    [Display(Name = "检验医生名称")]
    [DisplayName("检验医生名称")]
    [SugarColumn(ColumnDescription = "检验医生名称", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    public virtual string? OperateDoctorName { get; set; }

    /// <summary>
    /// 检验机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "检验机构ID，机构数据唯一标识")]
    [DisplayName("检验机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "检验机构ID，机构数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OperateOrgId { get; set; }

    /// <summary>
    /// 检验机构名称
    /// </summary>
    [Display(Name = "检验机构名称")]
    [DisplayName("检验机构名称")]
    [SugarColumn(ColumnDescription = "检验机构名称", DefaultValue = "", Length = 64)]
    [MaxLength(64)]
    public virtual string? OperateOrgName { get; set; }

    /// <summary>
    /// 审核医生ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "审核医生ID，操作员数据唯一标识")]
    [DisplayName("审核医生ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "审核医生ID，操作员数据唯一标识", DefaultValue = "0")]
    [System.ForeignKey(nameof(UserInfo), nameof(UserInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long AuditDoctorId { get; set; }

    /// <summary>
    /// 审核医生名称
    /// </summary>
    [Display(Name = "审核医生名称")]
    [DisplayName("审核医生名称")]
    [SugarColumn(ColumnDescription = "审核医生名称", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    public virtual string? AuditDoctorName { get; set; }

    /// <summary>
    /// 检验报告时间
    /// </summary>
    [Display(Name = "检验报告时间")]
    [DisplayName("检验报告时间")]
    [SugarColumn(ColumnDescription = "检验报告时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ReportDate { get; set; }

    /// <summary>
    /// 检验报告文件
    /// </summary>
    [Display(Name = "检验报告文件")]
    [DisplayName("检验报告文件")]
    [SugarColumn(ColumnDescription = "检验报告文件（可以是：报告pdf的访问路径、报告图片的访问路径、报告图片的BASE64数据）", DefaultValue = "", Length = 512)]
    [MaxLength(512)]
    public virtual string? ReportFile { get; set; }

    /// <summary>
    /// 检验报告文件数据方式
    /// </summary>
    [Display(Name = "检验报告文件数据方式")]
    [DisplayName("检验报告文件数据方式")]
    [SugarColumn(
        ColumnDescription = "检验报告文件数据方式（0：无；1：远程文件访问方式；2：远程图片访问方式；3：Url地址访问方式；4：图片BASE64数据格式访问方式）",
        DefaultValue = "0")]
    public virtual ReportFileType ReportFileType { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码")]
    [DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
    [MaxLength(32)]
    [Retrieval(nameof(Name))]
    public virtual string? RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注")]
    [DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
    [MaxLength(1024)]
    public virtual string? Remark { get; set; }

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
    /// 三方厂家数据病人检验信息唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据病人检验信息唯一标识")]
    [DisplayName("三方厂家数据病人检验信息唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据病人检验信息唯一标识", DefaultValue = "", Length = 64)]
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
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）",
        DefaultValue = "0")]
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
    /// Navigation to the auditing doctor's UserInfo row, resolved by SqlSugar through a one-to-one
    /// link on AuditDoctorId. It stays null unless a query asks SqlSugar to include it. Both the
    /// Newtonsoft and System.Text.Json ignore attributes are present, so neither serializer writes
    /// it. AuditDoctorName is stored on the row, so the name can be read without this join. Setting
    /// AuditDoctorId on a loaded entity does not change this object, and the two can then disagree
    /// until the entity is reloaded.
    /// </summary>
    [Display(Name = "审核医生ID，操作员数据")]
    [DisplayName("审核医生ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(AuditDoctorId))]
    public virtual UserInfo? AuditDoctor { get; set; }

    /// <summary>
    /// Navigation to the hospitalization record linked by BeHospitalizedId, filled only when a
    /// query includes it and left out of JSON by both serializers. Unlike the doctor and
    /// organization links, no name or other detail from that record is copied into this table. Any
    /// hospitalization data beyond the id therefore has to come through this property or a separate
    /// query.
    /// </summary>
    [Display(Name = "病人住院信息")]
    [DisplayName("病人住院信息")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(BeHospitalizedId))]
    public virtual PatientBeHospitalized? BeHospitalized { get; set; }

    /// <summary>
    /// Navigation to the testing doctor's UserInfo row through OperateDoctorId. It follows the same
    /// include-only loading and JSON exclusion as AuditDoctor. The copied OperateDoctorName column
    /// is limited to 32 characters, so a name read from this object may be longer than the one
    /// stored on the row.
    /// </summary>
    [Display(Name = "检验医生ID，操作员数据")]
    [DisplayName("检验医生ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OperateDoctorId))]
    public virtual UserInfo? OperateDoctor { get; set; }

    /// <summary>
    /// Navigation to the testing organization through OperateOrgId. It is one of three Organization
    /// links on this entity, and each uses its own id column. The patient's organization, the
    /// sending organization and the testing organization can therefore be different rows, and each
    /// must be included separately to be loaded.
    /// </summary>
    [Display(Name = "检验机构ID，机构数据")]
    [DisplayName("检验机构ID，机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OperateOrgId))]
    public virtual Organization? OperateOrg { get; set; }

    /// <summary>
    /// Navigation to the organization the patient belongs to, keyed on OrgId, the column exposed
    /// through IOrgId. The property shares its name with the Organization type. The
    /// nameof(Organization) used in OrgId's foreign-key attribute yields the text "Organization"
    /// whether it binds to the property or the type, so the mapping is unaffected.
    /// </summary>
    [Display(Name = "病人所属机构ID，机构数据")]
    [DisplayName("病人所属机构ID，机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    public virtual Organization? Organization { get; set; }

    /// <summary>
    /// Navigation to the sending doctor's UserInfo row through SendDoctorId. It is loaded only on
    /// include and is excluded from JSON. Like the other doctor links, it sits beside a stored
    /// SendDoctorName, so list views can show the name without joining.
    /// </summary>
    [Display(Name = "送检医生ID，作员数据")]
    [DisplayName("送检医生ID，作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(SendDoctorId))]
    public virtual UserInfo? SendDoctor { get; set; }

    /// <summary>
    /// Navigation to the sending organization through SendOrgId. Its name is also kept in
    /// SendOrgName, which is limited to 64 characters. It is loaded only on include and is ignored
    /// by both JSON serializers.
    /// </summary>
    [Display(Name = "送检机构ID，机构数据")]
    [DisplayName("送检机构ID，机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(SendOrgId))]
    public virtual Organization? SendOrg { get; set; }

    /// <summary>
    /// Navigation to the owning Tenant, keyed on TenantId. TenantId is marked IsOnlyIgnoreUpdate,
    /// so SqlSugar updates skip that column. Changing TenantId before an update therefore does not
    /// move the row to another tenant, and this navigation keeps resolving to the tenant written at
    /// insert. Like the other links, it is filled only on include and is never serialized.
    /// </summary>
    [Display(Name = "租户")]
    [DisplayName("租户")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    public virtual Tenant? Tenant { get; set; }
}
