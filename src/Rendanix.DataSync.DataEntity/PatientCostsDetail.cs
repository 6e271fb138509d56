using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Rendanix.Model;
using Furion.DatabaseAccessor;
using Newtonsoft.Json;
using SqlSugar;
using ForeignKeyAttribute = System.ForeignKeyAttribute;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 病人费用明细信息数据模型实体类
/// </summary>
/// <remarks>病人费用明细信息表</remarks>
[SugarTable("PatientCostsDetail", "病人费用明细信息表（数据来源：外部同步）表")]
[SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
[SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
[Table(nameof(PatientCostsDetail))]
[DisplayName("病人费用明细信息数据模型实体类"), Description("病人费用明细信息数据模型实体类")]
[SysTable]
[Serializable]
public class PatientCostsDetail : IDataEntity, IPrivateEntity, IFakeDelete, IBaseId, IModifyTime, IDeleted, IExternalEntity, ISyncEntity, ISyncStatus, ICostsRootIn, IRetrieval, IMedicareType, IRemark, IOrgId, ITenantId, ICreateTime, ILatestTime
{
    #region 默认

    ///<summary>
    ///主键Id
    ///</summary>
    [Key]
    [Display(Name = "主键Id"), DisplayName("主键Id")]
    [Required]
    [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
    [OrderIgnore]
    public virtual long Id { get; set; }

    ///<summary>
    ///租户Id
    ///</summary>
    [Display(Name = "租户Id"), DisplayName("租户Id")]
    [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0"  ,IsOnlyIgnoreUpdate = true)]
    [OrderIgnore]
    [ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long TenantId { get; set; }
    ///<summary>
    ///费用产生科室，机构数据
    ///</summary>
    [Display(Name = "费用产生科室ID，机构数据"), DisplayName("费用产生科室ID，机构数据")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(OrgId))]
    public virtual Organization Organization { get; set; }
    ///<summary>
    ///费用产生科室ID，机构数据
    ///</summary>
    [Display(Name = "费用产生科室ID，机构数据唯一标识"), DisplayName("费用产生科室ID，机构数据唯一标识")]
    [SugarColumn(ColumnDescription = "费用产生科室ID，机构数据唯一标识", DefaultValue = "0")]
    [ForeignKey(nameof(Organization), nameof(Organization.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long OrgId { get; set; }
    ///<summary>
    ///费用产生科室名称
    ///</summary>
    [MaxLength(64)]
    [Display(Name = "费用产生科室名称"), DisplayName("费用产生科室名称")]
    [SugarColumn(ColumnDescription = "费用产生科室名称", DefaultValue = "" , Length = 64)]
    public virtual string OrgName { get; set; }

    ///<summary>
    ///费用类别
    ///</summary>
    [MaxLength(16)]
    [Display(Name = "费用类别"), DisplayName("费用类别")]
    [SugarColumn(ColumnDescription = "费用类别", DefaultValue = "" , Length = 16)]
    public virtual string CostType { get; set; }

    ///<summary>
    ///费用编码
    ///</summary>
    [MaxLength(32)]
    [Display(Name = "费用编码"), DisplayName("费用编码")]
    [SugarColumn(ColumnDescription = "费用编码", DefaultValue = "" , Length = 32)]
    public virtual string CostCode { get; set; }

    ///<summary>
    ///费用名称
    ///</summary>
    [MaxLength(256)]
    [Display(Name = "费用名称"), DisplayName("费用名称")]
    [SugarColumn(ColumnDescription = "费用名称", DefaultValue = "" , Length = 256)]
    public virtual string CostName { get; set; }

    ///<summary>
    ///费用医保编码
    ///</summary>
    [MaxLength(128)]
    [Display(Name = "费用医保编码"), DisplayName("费用医保编码")]
    [SugarColumn(ColumnDescription = "费用医保编码", DefaultValue = "" , Length = 128)]
    public virtual string MedicareCode { get; set; }

    ///<summary>
    ///费用医保名称
    ///</summary>
    [MaxLength(256)]
    [Display(Name = "费用医保名称"), DisplayName("费用医保名称")]
    [SugarColumn(ColumnDescription = "费用医保名称", DefaultValue = "" , Length = 256)]
    public virtual string MedicareName { get; set; }

    ///<summary>
    ///单价
    ///</summary>
    [Display(Name = "单价"), DisplayName("单价")]
    [SugarColumn(ColumnDescription = "单价", DefaultValue = "0" , Length = 18 , DecimalDigits = 4)]
    public virtual decimal UnitPrice { get; set; }

    ///<summary>
    ///单位
    ///</summary>
    [MaxLength(8)]
    [Display(Name = "单位"), DisplayName("单位")]
    [SugarColumn(ColumnDescription = "单位（项、次、日、支等）", DefaultValue = "" , Length = 8)]
    public virtual string Unit { get; set; }

    ///<summary>
    ///数量
    ///</summary>
    [Display(Name = "数量"), DisplayName("数量")]
    [SugarColumn(ColumnDescription = "数量", DefaultValue = "0" , Length = 18 , DecimalDigits = 4)]
    public virtual decimal Quantity { get; set; }

    ///<summary>
    ///总金额
    ///</summary>
    [Display(Name = "总金额"), DisplayName("总金额")]
    [SugarColumn(ColumnDescription = "总金额", DefaultValue = "0" , Length = 18 , DecimalDigits = 4)]
    public virtual decimal TotalMoney { get; set; }

    ///<summary>
    ///医保类别
    ///</summary>
    [Display(Name = "医保类别"), DisplayName("医保类别")]
    [SugarColumn(ColumnDescription = "医保类别（0：无；1：可报销；2：自费；99：其他）", DefaultValue = "0")]
    public virtual MedicareType MedicareType { get; set; }

    ///<summary>
    ///已经报销金额
    ///</summary>
    [Display(Name = "已经报销金额"), DisplayName("已经报销金额")]
    [SugarColumn(ColumnDescription = "已经报销金额", DefaultValue = "0" , Length = 18 , DecimalDigits = 4)]
    public virtual decimal YetBackMoney { get; set; }

    ///<summary>
    ///收费时间
    ///</summary>
    [Display(Name = "收费时间"), DisplayName("收费时间")]
    [SugarColumn(ColumnDescription = "收费时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CostDate { get; set; }

    ///<summary>
    ///收费人员ID，操作员数据
    ///</summary>
    [Display(Name = "收费人员ID，操作员数据"), DisplayName("收费人员ID，操作员数据")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(CostUserId))]
    public virtual UserInfo CostUser { get; set; }
    ///<summary>
    ///收费人员ID，操作员数据唯一标识
    ///</summary>
    [Display(Name = "收费人员ID，操作员数据唯一标识"), DisplayName("收费人员ID，操作员数据唯一标识")]
    [SugarColumn(ColumnDescription = "收费人员ID，操作员数据唯一标识", DefaultValue = "0")]
    [ForeignKey(nameof(UserInfo), nameof(UserInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long CostUserId { get; set; }
    ///<summary>
    ///收费人员名称
    ///</summary>
    [MaxLength(64)]
    [Display(Name = "收费人员名称"), DisplayName("收费人员名称")]
    [SugarColumn(ColumnDescription = "收费人员名称", DefaultValue = "" , Length = 64)]
    public virtual string CostUserName { get; set; }

    ///<summary>
    ///费用来源
    ///</summary>
    [Display(Name = "费用来源"), DisplayName("费用来源")]
    [SugarColumn(ColumnDescription = "费用来源（0：住院；1：门诊；99：其他）", DefaultValue = "0")]
    public virtual CostsRootIn CostsRootIn { get; set; }

    ///<summary>
    ///住院病人或门诊病人数据
    ///</summary>
    [Display(Name = "住院病人或门诊病人数据"), DisplayName("住院病人或门诊病人数据")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(PatientId))]
    public virtual PatientInfo Patient { get; set; }
    ///<summary>
    ///住院病人或门诊病人数据ID
    ///</summary>
    [Display(Name = "住院病人或门诊病人数据ID"), DisplayName("住院病人或门诊病人数据ID")]
    [SugarColumn(ColumnDescription = "住院病人或门诊病人数据ID（对应PatientBeHospialized的主键 或者 PatientOutService的主键）", DefaultValue = "0")]
    [ForeignKey(nameof(PatientInfo), nameof(PatientInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long PatientId { get; set; }
    ///<summary>
    ///身份证号
    ///</summary>
    [MaxLength(32)]
    [Display(Name = "身份证号"), DisplayName("身份证号")]
    [SugarColumn(ColumnDescription = "身份证号", DefaultValue = "" , Length = 32)]
    public virtual string IdCardNum { get; set; }

    ///<summary>
    ///结算单
    ///</summary>
    [Display(Name = "结算单"), DisplayName("结算单")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(FinalStatementId))]
    public virtual FinalStatementInfo FinalStatement { get; set; }
    ///<summary>
    ///结算单唯一标识
    ///</summary>
    [Display(Name = "结算单唯一标识"), DisplayName("结算单唯一标识")]
    [SugarColumn(ColumnDescription = "结算单唯一标识（可以为空，当该表用于卫健委报销时，不为空；当该表用于护理业务时，可以为空）", DefaultValue = "0")]
    [ForeignKey(nameof(FinalStatementInfo), nameof(FinalStatementInfo.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
    public virtual long FinalStatementId { get; set; }
    ///<summary>
    ///检索码
    ///</summary>
    [MaxLength(32)]
    [Display(Name = "检索码"), DisplayName("检索码")]
    [SugarColumn(ColumnDescription = "检索码", DefaultValue = "" , Length = 32)]
    public virtual string RetrievalCode { get; set; }

    ///<summary>
    ///备注
    ///</summary>
    [MaxLength(1024)]
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", DefaultValue = "" , Length = 1024)]
    public virtual string Remark { get; set; }

    ///<summary>
    ///业务平台唯一标识
    ///</summary>
    [Display(Name = "业务平台唯一标识"), DisplayName("业务平台唯一标识")]
    [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
    [OrderIgnore]
    public virtual long BusinessId { get; set; }

    ///<summary>
    ///提供程序名称
    ///</summary>
    [MaxLength(64)]
    [Display(Name = "提供程序名称"), DisplayName("提供程序名称")]
    [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "" , Length = 64)]
    [OrderIgnore]
    public virtual string ProviderName { get; set; }

    ///<summary>
    ///三方厂家住院费用明细数据唯一标识
    ///</summary>
    [MaxLength(64)]
    [Display(Name = "三方厂家住院费用明细数据唯一标识"), DisplayName("三方厂家住院费用明细数据唯一标识")]
    [SugarColumn(ColumnDescription = "三方厂家住院费用明细数据唯一标识", DefaultValue = "" , Length = 64)]
    [OrderIgnore]
    public virtual string OutId { get; set; }

    ///<summary>
    ///源数据MD5
    ///</summary>
    [MaxLength(32)]
    [Display(Name = "源数据MD5"), DisplayName("源数据MD5")]
    [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "" , Length = 32)]
    [OrderIgnore]
    public virtual string OriginMd5 { get; set; }

    ///<summary>
    ///最新更新时间
    ///</summary>
    [Display(Name = "最新更新时间"), DisplayName("最新更新时间")]
    [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime LatestTime { get; set; }

    ///<summary>
    ///同步状态
    ///</summary>
    [Display(Name = "同步状态"), DisplayName("同步状态")]
    [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
    [OrderIgnore]
    public virtual SyncStatus SyncStatus { get; set; }

    ///<summary>
    ///同步到业务平台时间
    ///</summary>
    [Display(Name = "同步到业务平台时间"), DisplayName("同步到业务平台时间")]
    [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
    [OrderIgnore]
    public virtual DateTime SyncBusinessTime { get; set; }

    ///<summary>
    ///创建时间
    ///</summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间" ,IsOnlyIgnoreUpdate = true)]
    [OrderIgnore]
    public virtual DateTime? CreateTime { get; set; }

    ///<summary>
    ///更新时间
    ///</summary>
    [Display(Name = "更新时间"), DisplayName("更新时间")]
    [SugarColumn(ColumnDescription = "更新时间")]
    [OrderIgnore]
    public virtual DateTime? ModifyTime { get; set; }

    ///<summary>
    ///软删除
    ///</summary>
    [Display(Name = "软删除"), DisplayName("软删除")]
    [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
    public virtual bool IsDeleted { get; set; }
    ///<summary>
    ///租户
    ///</summary>
    [Display(Name = "租户"), DisplayName("租户")]
    [Newtonsoft.Json.JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
    [Navigate(NavigateType.OneToOne, nameof(TenantId))]
    public virtual Tenant Tenant { get; set; }


    #endregion 
}
