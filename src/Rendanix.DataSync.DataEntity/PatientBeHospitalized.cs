using Rendanix.Model;
using Newtonsoft.Json;
using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人住院信息数据模型实体类
/// </summary>
[Serializable]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[SugarTable("PatientBeHospitalized", "病人住院信息表（数据来源：外部同步）表")]
[System.ComponentModel.DataAnnotations.Schema.Table("PatientBeHospitalized")]
[Description("病人住院信息数据模型实体类"), DisplayName("病人住院信息数据模型实体类")]
[SysTable]
public class PatientBeHospitalized : IDataEntity, IExternalEntity, ISyncEntity
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [System.ComponentModel.DataAnnotations.Required]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    [System.ComponentModel.DataAnnotations.Key, Display(Name = "主键Id"), DisplayName("主键Id")]
    [OrderIgnore]
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    [Display(Name = "租户Id"), DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", IsOnlyIgnoreUpdate = true, DefaultValue = "0")]
    [ForeignKey("Tenant", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    [OrderIgnore]
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 病人唯一标识
    /// </summary>
    [Display(Name = "病人唯一标识"), DisplayName("病人唯一标识")]
    [SugarColumn(ColumnDescription = "病人唯一标识", DefaultValue = "0")]
    [ForeignKey("PatientInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long PatientId { get; set; }

    /// <summary>
    /// 机构数据唯一标识
    /// </summary>
    [Display(Name = "机构数据唯一标识"), DisplayName("机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "机构数据唯一标识", DefaultValue = "0")]
    [ForeignKey("Organization", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 床位唯一标识
    /// </summary>
    [Display(Name = "床位唯一标识"), DisplayName("床位唯一标识")]
    [SugarColumn(ColumnDescription = "床位唯一标识", DefaultValue = "0")]
    [ForeignKey("BedInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long BedId { get; set; }

    /// <summary>
    /// 床位名称
    /// </summary>
    [Display(Name = "床位名称"), DisplayName("床位名称")]
    [SugarColumn(ColumnDescription = "床位名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string BedName { get; set; }

    /// <summary>
    /// 病人年龄
    /// </summary>
    [Display(Name = "病人年龄"), DisplayName("病人年龄")]
    [SugarColumn(ColumnDescription = "病人年龄（1岁、3天、1岁2月、32）", Length = 16, DefaultValue = "")]
    [System.ComponentModel.DataAnnotations.MaxLength(16)]
    public virtual string Age { get; set; }

    /// <summary>
    /// 诊断结果
    /// </summary>
    [Display(Name = "诊断结果"), DisplayName("诊断结果")]
    [SugarColumn(ColumnDescription = "诊断结果", Length = 1024, DefaultValue = "")]
    [MaxLength(1024)]
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 诊断结果编码
    /// </summary>
    [Display(Name = "诊断结果编码"), DisplayName("诊断结果编码")]
    [SugarColumn(ColumnDescription = "诊断结果编码", Length = 512, DefaultValue = "")]
    [MaxLength(512)]
    public virtual string DiagenoseCode { get; set; }

    /// <summary>
    /// 入院机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "入院机构ID，机构数据唯一标识"), DisplayName("入院机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "入院机构ID，机构数据唯一标识", DefaultValue = "0")]
    [ForeignKey("Organization", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long InOrgId { get; set; }

    /// <summary>
    /// 入院机构名称
    /// </summary>
    [Display(Name = "入院机构名称"), DisplayName("入院机构名称")]
    [SugarColumn(ColumnDescription = "入院机构名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string InOrgName { get; set; }

    /// <summary>
    /// 办理入院时间
    /// </summary>
    [Display(Name = "办理入院时间"), DisplayName("办理入院时间")]
    [SugarColumn(ColumnDescription = "办理入院时间（大厅入院时间）", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime InHospatilDate { get; set; }

    /// <summary>
    /// 入科时间
    /// </summary>
    [Display(Name = "入科时间"), DisplayName("入科时间")]
    [SugarColumn(ColumnDescription = "入科时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime InOrgDate { get; set; }

    /// <summary>
    /// 入院类别
    /// </summary>
    [Display(Name = "入院类别"), DisplayName("入院类别")]
    [SugarColumn(ColumnDescription = "入院类别（His有值，一定提供，比如：急诊入院、门诊入院 等）", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string InType { get; set; }

    /// <summary>
    /// 办理入院操作员ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "办理入院操作员ID，操作员数据唯一标识"), DisplayName("办理入院操作员ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "办理入院操作员ID，操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey("UserInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long InUserId { get; set; }

    /// <summary>
    /// 办理入院操作员名称
    /// </summary>
    [Display(Name = "办理入院操作员名称"), DisplayName("办理入院操作员名称")]
    [SugarColumn(ColumnDescription = "办理入院操作员名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string InUserName { get; set; }

    /// <summary>
    /// 腕带二维码号码
    /// </summary>
    [Display(Name = "腕带二维码号码"), DisplayName("腕带二维码号码")]
    [SugarColumn(ColumnDescription = "腕带二维码号码", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string WristbandNo { get; set; }

    /// <summary>
    /// 住院号
    /// </summary>
    [Display(Name = "住院号"), DisplayName("住院号")]
    [SugarColumn(ColumnDescription = "住院号", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string AD { get; set; }

    /// <summary>
    /// 住院次数
    /// </summary>
    [Display(Name = "住院次数"), DisplayName("住院次数")]
    [SugarColumn(ColumnDescription = "住院次数", DefaultValue = "1")]
    public virtual int ADNumber { get; set; }

    /// <summary>
    /// 责任护士ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "责任护士ID，操作员数据唯一标识"), DisplayName("责任护士ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "责任护士ID，操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey("UserInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long DutyNurseId { get; set; }

    /// <summary>
    /// 责任护士名称
    /// </summary>
    [Display(Name = "责任护士名称"), DisplayName("责任护士名称")]
    [SugarColumn(ColumnDescription = "责任护士名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string DutyNurseName { get; set; }

    /// <summary>
    /// 责任医生ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "责任医生ID，操作员数据唯一标识"), DisplayName("责任医生ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "责任医生ID，操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey("UserInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long DutyDoctorId { get; set; }

    /// <summary>
    /// 责任医生名称
    /// </summary>
    [Display(Name = "责任医生名称"), DisplayName("责任医生名称")]
    [SugarColumn(ColumnDescription = "责任医生名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string DutyDoctorName { get; set; }

    /// <summary>
    /// 病人职业
    /// </summary>
    [Display(Name = "病人职业"), DisplayName("病人职业")]
    [SugarColumn(ColumnDescription = "病人职业", Length = 128, DefaultValue = "")]
    [MaxLength(128)]
    public virtual string Job { get; set; }

    /// <summary>
    /// 病人联系电话
    /// </summary>
    [Display(Name = "病人联系电话"), DisplayName("病人联系电话")]
    [SugarColumn(ColumnDescription = "病人联系电话", Length = 32, DefaultValue = "")]
    [MaxLength(32)]
    public virtual string LinkPhone { get; set; }

    /// <summary>
    /// 病人联系地址
    /// </summary>
    [Display(Name = "病人联系地址"), DisplayName("病人联系地址")]
    [SugarColumn(ColumnDescription = "病人联系地址", Length = 256, DefaultValue = "")]
    [MaxLength(256)]
    public virtual string Address { get; set; }

    /// <summary>
    /// 紧急联系电话
    /// </summary>
    [Display(Name = "紧急联系电话"), DisplayName("紧急联系电话")]
    [SugarColumn(ColumnDescription = "紧急联系电话", Length = 32, DefaultValue = "")]
    [MaxLength(32)]
    public virtual string UrgencyPhone { get; set; }

    /// <summary>
    /// 护理级别
    /// </summary>
    [Display(Name = "护理级别"), DisplayName("护理级别")]
    [SugarColumn(ColumnDescription = "护理级别（0：无；1：一级护理；2：二级护理；3：三级护理；4：特级护理）", DefaultValue = "0")]
    public virtual NurseLevel NurseLevel { get; set; }

    /// <summary>
    /// 护理级别中文
    /// </summary>
    [Display(Name = "护理级别中文"), DisplayName("护理级别中文")]
    [SugarColumn(ColumnDescription = "护理级别中文（一级护理/Ⅰ级护理；二级护理/Ⅱ级护理）", Length = 16, DefaultValue = "")]
    [MaxLength(16)]
    public virtual string NurseLevelValue { get; set; }

    /// <summary>
    /// 病情状态
    /// </summary>
    [Display(Name = "病情状态"), DisplayName("病情状态")]
    [SugarColumn(ColumnDescription = "病情状态（0：无；1：病危；2：病重）", DefaultValue = "0")]
    public virtual PathosisStatus PathosisStatus { get; set; }

    /// <summary>
    /// 病人类别
    /// </summary>
    [Display(Name = "病人类别"), DisplayName("病人类别")]
    [SugarColumn(ColumnDescription = "病人类别（0：无；1：一般贫困户；2：建卡立档贫困户）", DefaultValue = "0")]
    public virtual PatientType PatientType { get; set; }

    /// <summary>
    /// 出院机构ID，机构数据唯一标识
    /// </summary>
    [Display(Name = "出院机构ID，机构数据唯一标识"), DisplayName("出院机构ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "出院机构ID，机构数据唯一标识", DefaultValue = "0")]
    [ForeignKey("Organization", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long OutOrgId { get; set; }

    /// <summary>
    /// 出院机构名称
    /// </summary>
    [Display(Name = "出院机构名称"), DisplayName("出院机构名称")]
    [SugarColumn(ColumnDescription = "出院机构名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string OutOrgName { get; set; }

    /// <summary>
    /// 办理出院操作员ID，操作员数据唯一标识
    /// </summary>
    [Display(Name = "办理出院操作员ID，操作员数据唯一标识"), DisplayName("办理出院操作员ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "办理出院操作员ID，操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey("UserInfo", "Id", Update = ForeignKeyRule.Noset, Delete = ForeignKeyRule.Noset, IsReplication = false, IsCheck = false)]
    public virtual long OutUserId { get; set; }

    /// <summary>
    /// 办理出院操作员名称，操作员数据唯一标识
    /// </summary>
    [Display(Name = "办理出院操作员名称，操作员数据唯一标识"), DisplayName("办理出院操作员名称，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "办理出院操作员名称，操作员数据唯一标识", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    public virtual string OutUserName { get; set; }

    /// <summary>
    /// 出科时间
    /// </summary>
    [Display(Name = "出科时间"), DisplayName("出科时间")]
    [SugarColumn(ColumnDescription = "出科时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime OutOrgDate { get; set; }

    /// <summary>
    /// 出院时间
    /// </summary>
    [Display(Name = "出院时间"), DisplayName("出院时间")]
    [SugarColumn(ColumnDescription = "出院时间（办理出院结算时间）", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime OutHospatilDate { get; set; }

    /// <summary>
    /// 死亡时间
    /// </summary>
    [Display(Name = "死亡时间"), DisplayName("死亡时间")]
    [SugarColumn(ColumnDescription = "死亡时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime DieDate { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    [Display(Name = "检索码"), DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", Length = 32, DefaultValue = "")]
    [System.ComponentModel.DataAnnotations.MaxLength(32)]
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 1024, DefaultValue = "")]
    [MaxLength(1024)]
    public virtual string Remark { get; set; }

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
    [SugarColumn(ColumnDescription = "提供程序名称", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    [OrderIgnore]
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据病人唯一标识
    /// </summary>
    [Display(Name = "三方厂家数据病人唯一标识"), DisplayName("三方厂家数据病人唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家数据病人唯一标识", Length = 64, DefaultValue = "")]
    [MaxLength(64)]
    [OrderIgnore]
    public virtual string OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    [Display(Name = "源数据MD5"), DisplayName("源数据MD5")]
    [SugarColumn(ColumnDescription = "源数据MD5", Length = 32, DefaultValue = "")]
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

    #region 导航
    /// <summary>
    /// 床位
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(BedId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "床位")]
    [DisplayName("床位")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual BedInfo Bed { get; set; }

    /// <summary>
    /// 责任医生ID，操作员数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(DutyDoctorId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "责任医生ID，操作员数据")]
    [DisplayName("责任医生ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual UserInfo DutyDoctor { get; set; }

    /// <summary>
    /// 责任护士ID，操作员数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(DutyNurseId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "责任护士ID，操作员数据")]
    [DisplayName("责任护士ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual UserInfo DutyNurse { get; set; }

    /// <summary>
    /// 入院机构ID，机构数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(InOrgId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "入院机构ID，机构数据")]
    [DisplayName("入院机构ID，机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization InOrg { get; set; }

    /// <summary>
    /// 办理入院操作员ID，操作员数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(InUserId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "办理入院操作员ID，操作员数据")]
    [DisplayName("办理入院操作员ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual UserInfo InUser { get; set; }

    /// <summary>
    /// 机构数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "机构数据")]
    [DisplayName("机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization Organization { get; set; }

    /// <summary>
    /// 出院机构ID，机构数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(OutOrgId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "出院机构ID，机构数据")]
    [DisplayName("出院机构ID，机构数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Organization OutOrg { get; set; }

    /// <summary>
    /// 办理出院操作员ID，操作员数据
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(OutUserId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "办理出院操作员ID，操作员数据")]
    [DisplayName("办理出院操作员ID，操作员数据")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual UserInfo OutUser { get; set; }

    /// <summary>
    /// 病人
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(PatientId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "病人")]
    [DisplayName("病人")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual PatientInfo Patient { get; set; }

    /// <summary>
    /// 租户
    /// </summary>
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    [System.ComponentModel.DataAnnotations.Display(Name = "租户")]
    [DisplayName("租户")]
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Tenant Tenant { get; set; }

    #endregion
}
