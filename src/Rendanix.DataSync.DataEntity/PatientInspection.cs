using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Furion.DatabaseAccessor;
using Newtonsoft.Json;
using SqlSugar;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 病人检查信息数据模型实体类，对应表PatientInspection
    /// </summary>
    [Serializable]
    [SugarTable("PatientInspection", "病人检查信息表（数据来源：外部同步）表")]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    [Table("PatientInspection")]
    [Rendanix.Model.SysTable]
    [System.ComponentModel.Description("病人检查信息数据模型实体类")]
    [System.ComponentModel.DisplayName("病人检查信息数据模型实体类")]
    public class PatientInspection : Rendanix.Model.IDataEntity, Rendanix.Model.IEntity, Furion.DatabaseAccessor.IEntity, Furion.DatabaseAccessor.IEntity<MasterDbContextLocator>, IPrivateEntity, Rendanix.Model.IFakeDelete, Rendanix.Model.IBaseId, Rendanix.Model.IModifyTime, Rendanix.Model.IDeleted, Rendanix.Model.IName, IExternalEntity, ISyncEntity, Rendanix.Model.ISyncStatus, Rendanix.Model.IRetrieval, Rendanix.Model.IReportFileType, Rendanix.Model.IRemark, Rendanix.Model.IOrgId, Rendanix.Model.ICode, Rendanix.Model.ITenantId, Rendanix.Model.ICreateTime, Rendanix.Model.ILatestTime
    {
        /// <summary>
        /// 业务平台唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "业务平台唯一标识")]
        [System.ComponentModel.DisplayName("业务平台唯一标识")]
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        [OrderIgnore]
        public virtual long BusinessId { get; set; }
        /// <summary>
        /// 提供程序名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "提供程序名称")]
        [System.ComponentModel.DisplayName("提供程序名称")]
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [OrderIgnore]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string ProviderName { get; set; }
        /// <summary>
        /// 三方厂家数据病人检查信息唯一标识
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "三方厂家数据病人检查信息唯一标识")]
        [System.ComponentModel.DisplayName("三方厂家数据病人检查信息唯一标识")]
        [SugarColumn(ColumnDescription = "三方厂家数据病人检查信息唯一标识", DefaultValue = "", Length = 64)]
        [OrderIgnore]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string OutId { get; set; }
        /// <summary>
        /// 源数据MD5
        /// 可空=False
        /// 数据长度=32
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "源数据MD5")]
        [System.ComponentModel.DisplayName("源数据MD5")]
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [OrderIgnore]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public virtual string OriginMd5 { get; set; }
        /// <summary>
        /// 最新更新时间
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "最新更新时间")]
        [System.ComponentModel.DisplayName("最新更新时间")]
        [SugarColumn(ColumnDescription = "最新更新时间", DefaultValue = "1753-01-01 00:00:00")]
        [OrderIgnore]
        public virtual System.DateTime LatestTime { get; set; }
        /// <summary>
        /// 同步状态（0：未同步；1：同步成功；2：同步失败）
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "同步状态")]
        [System.ComponentModel.DisplayName("同步状态")]
        [SugarColumn(ColumnDescription = "同步状态（0：未同步；1：同步成功；2：同步失败）", DefaultValue = "0")]
        [OrderIgnore]
        public virtual Rendanix.Model.SyncStatus SyncStatus { get; set; }
        /// <summary>
        /// 同步到业务平台时间
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "同步到业务平台时间")]
        [System.ComponentModel.DisplayName("同步到业务平台时间")]
        [SugarColumn(ColumnDescription = "同步到业务平台时间", DefaultValue = "1753-01-01 00:00:00")]
        [OrderIgnore]
        public virtual System.DateTime SyncBusinessTime { get; set; }
        /// <summary>
        /// 创建时间
        /// 可空=True
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "创建时间")]
        [System.ComponentModel.DisplayName("创建时间")]
        [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        [OrderIgnore]
        public virtual System.Nullable<System.DateTime> CreateTime { get; set; }
        /// <summary>
        /// 更新时间
        /// 可空=True
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "更新时间")]
        [System.ComponentModel.DisplayName("更新时间")]
        [SugarColumn(ColumnDescription = "更新时间")]
        [OrderIgnore]
        public virtual System.Nullable<System.DateTime> ModifyTime { get; set; }

        /// <summary>
        /// 主键Id
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.Display(Name = "主键Id")]
        [System.ComponentModel.DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [OrderIgnore]
        public virtual long Id { get; set; }
        /// <summary>
        /// 租户Id
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户Id")]
        [System.ComponentModel.DisplayName("租户Id")]
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [System.ForeignKey("Tenant", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        [OrderIgnore]
        public virtual long TenantId { get; set; }
        /// <summary>
        /// 病人住院信息唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人住院信息唯一标识")]
        [System.ComponentModel.DisplayName("病人住院信息唯一标识")]
        [SugarColumn(ColumnDescription = "病人住院信息唯一标识", DefaultValue = "0")]
        [System.ForeignKey("PatientBeHospitalized", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long BeHospitalizedId { get; set; }
        /// <summary>
        /// 病人所属机构ID，机构数据唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人所属机构ID，机构数据唯一标识")]
        [System.ComponentModel.DisplayName("病人所属机构ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "病人所属机构ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("Organization", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long OrgId { get; set; }
        /// <summary>
        /// 检查前临床诊断结果
        /// 可空=False
        /// 数据长度=256
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查前临床诊断结果")]
        [System.ComponentModel.DisplayName("检查前临床诊断结果")]
        [SugarColumn(ColumnDescription = "检查前临床诊断结果", DefaultValue = "", Length = 256)]
        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        public virtual string Diagenose { get; set; }
        /// <summary>
        /// 检查申请单编码
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查申请单编码")]
        [System.ComponentModel.DisplayName("检查申请单编码")]
        [SugarColumn(ColumnDescription = "检查申请单编码", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string InspectionCode { get; set; }
        /// <summary>
        /// 预定检查时间
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "预定检查时间")]
        [System.ComponentModel.DisplayName("预定检查时间")]
        [SugarColumn(ColumnDescription = "预定检查时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime ReserveTime { get; set; }
        /// <summary>
        /// 检查名称（生成检索码）
        /// 可空=False
        /// 数据长度=128
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查名称")]
        [System.ComponentModel.DisplayName("检查名称")]
        [SugarColumn(ColumnDescription = "检查名称（生成检索码）", DefaultValue = "", Length = 128)]
        [System.ComponentModel.DataAnnotations.MaxLength(128)]
        public virtual string Name { get; set; }
        /// <summary>
        /// 检查编码
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查编码")]
        [System.ComponentModel.DisplayName("检查编码")]
        [SugarColumn(ColumnDescription = "检查编码", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string Code { get; set; }
        /// <summary>
        /// 送检医生ID，操作员数据唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检医生ID，操作员数据唯一标识")]
        [System.ComponentModel.DisplayName("送检医生ID，操作员数据唯一标识")]
        [SugarColumn(ColumnDescription = "送检医生ID，操作员数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long SendDoctorId { get; set; }
        /// <summary>
        /// 送检医生名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检医生名称")]
        [System.ComponentModel.DisplayName("送检医生名称")]
        [SugarColumn(ColumnDescription = "送检医生名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string SendDoctorName { get; set; }
        /// <summary>
        /// 送检机构ID，机构数据唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检机构ID，机构数据唯一标识")]
        [System.ComponentModel.DisplayName("送检机构ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "送检机构ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("Organization", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long SendOrgId { get; set; }
        /// <summary>
        /// 送检机构名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检机构名称")]
        [System.ComponentModel.DisplayName("送检机构名称")]
        [SugarColumn(ColumnDescription = "送检机构名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string SendOrgName { get; set; }
        /// <summary>
        /// 检查时间
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查时间")]
        [System.ComponentModel.DisplayName("检查时间")]
        [SugarColumn(ColumnDescription = "检查时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime InspectionTime { get; set; }
        /// <summary>
        /// 是否撤销
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "是否撤销")]
        [System.ComponentModel.DisplayName("是否撤销")]
        [SugarColumn(ColumnDescription = "是否撤销", DefaultValue = "0")]
        public virtual bool IsRepeal { get; set; }
        /// <summary>
        /// 撤销原因
        /// 可空=False
        /// 数据长度=256
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "撤销原因")]
        [System.ComponentModel.DisplayName("撤销原因")]
        [SugarColumn(ColumnDescription = "撤销原因", DefaultValue = "", Length = 256)]
        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        public virtual string RepealCause { get; set; }
        /// <summary>
        /// 检查部位
        /// 可空=False
        /// 数据长度=256
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查部位")]
        [System.ComponentModel.DisplayName("检查部位")]
        [SugarColumn(ColumnDescription = "检查部位", DefaultValue = "", Length = 256)]
        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        public virtual string Part { get; set; }
        /// <summary>
        /// 检查后诊断结构
        /// 可空=False
        /// 数据长度=256
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查后诊断结构")]
        [System.ComponentModel.DisplayName("检查后诊断结构")]
        [SugarColumn(ColumnDescription = "检查后诊断结构", DefaultValue = "", Length = 256)]
        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        public virtual string InspectionDiagnose { get; set; }
        /// <summary>
        /// 检查结果
        /// 可空=False
        /// 数据长度=2147483647
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查结果")]
        [System.ComponentModel.DisplayName("检查结果")]
        [SugarColumn(ColumnDescription = "检查结果", DefaultValue = "", ColumnDataType = "varcharmax,longtext,text,clob")]
        public virtual string InspectionResult { get; set; }
        /// <summary>
        /// 检查医生ID，操作员数据唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查医生ID，操作员数据唯一标识")]
        [System.ComponentModel.DisplayName("检查医生ID，操作员数据唯一标识")]
        [SugarColumn(ColumnDescription = "检查医生ID，操作员数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long OperateDoctorId { get; set; }
        /// <summary>
        /// 检查医生名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查医生名称")]
        [System.ComponentModel.DisplayName("检查医生名称")]
        [SugarColumn(ColumnDescription = "检查医生名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string OperateDoctorName { get; set; }
        /// <summary>
        /// 检查机构ID，机构数据唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查机构ID，机构数据唯一标识")]
        [System.ComponentModel.DisplayName("检查机构ID，机构数据唯一标识")]
        [SugarColumn(ColumnDescription = "检查机构ID，机构数据唯一标识", DefaultValue = "0")]
        [System.ForeignKey("Organization", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long OperateOrgId { get; set; }
        /// <summary>
        /// 检查机构名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查机构名称")]
        [System.ComponentModel.DisplayName("检查机构名称")]
        [SugarColumn(ColumnDescription = "检查机构名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string OperateOrgName { get; set; }
        /// <summary>
        /// 审核医生ID，操作员唯一标识
        /// 可空=False
        /// 数据长度=19
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "审核医生ID，操作员唯一标识")]
        [System.ComponentModel.DisplayName("审核医生ID，操作员唯一标识")]
        [SugarColumn(ColumnDescription = "审核医生ID，操作员唯一标识", DefaultValue = "0")]
        [System.ForeignKey("UserInfo", "Id", Update = Rendanix.Model.ForeignKeyRule.Restrict, Delete = Rendanix.Model.ForeignKeyRule.Restrict, IsCheck = false, IsReplication = false)]
        public virtual long AuditDoctorId { get; set; }
        /// <summary>
        /// 审核医生名称
        /// 可空=False
        /// 数据长度=64
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "审核医生名称")]
        [System.ComponentModel.DisplayName("审核医生名称")]
        [SugarColumn(ColumnDescription = "审核医生名称", DefaultValue = "", Length = 64)]
        [System.ComponentModel.DataAnnotations.MaxLength(64)]
        public virtual string AuditDoctorName { get; set; }
        /// <summary>
        /// 检查报告时间
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查报告时间")]
        [System.ComponentModel.DisplayName("检查报告时间")]
        [SugarColumn(ColumnDescription = "检查报告时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual System.DateTime ReportDate { get; set; }
        /// <summary>
        /// 检查报告文件（可以是：报告pdf的访问路径、报告图片的访问路径、报告图片的BASE64数据）
        /// 可空=False
        /// 数据长度=512
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查报告文件")]
        [System.ComponentModel.DisplayName("检查报告文件")]
        [SugarColumn(ColumnDescription = "检查报告文件（可以是：报告pdf的访问路径、报告图片的访问路径、报告图片的BASE64数据）", DefaultValue = "", Length = 512)]
        [System.ComponentModel.DataAnnotations.MaxLength(512)]
        public virtual string ReportFile { get; set; }
        /// <summary>
        /// 检查报告文件数据方式（0：无；1：远程文件访问方式；2：远程图片访问方式；3：Url地址访问方式；4：图片BASE64数据格式访问方式）
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查报告文件数据方式")]
        [System.ComponentModel.DisplayName("检查报告文件数据方式")]
        [SugarColumn(ColumnDescription = "检查报告文件数据方式（0：无；1：远程文件访问方式；2：远程图片访问方式；3：Url地址访问方式；4：图片BASE64数据格式访问方式）", DefaultValue = "0")]
        public virtual Rendanix.Model.ReportFileType ReportFileType { get; set; }
        /// <summary>
        /// 检索码
        /// 可空=False
        /// 数据长度=32
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检索码")]
        [System.ComponentModel.DisplayName("检索码")]
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        [Rendanix.Model.RetrievalAttribute("Name")]
        public virtual string RetrievalCode { get; set; }
        /// <summary>
        /// 备注
        /// 可空=False
        /// 数据长度=1024
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "备注")]
        [System.ComponentModel.DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
        [System.ComponentModel.DataAnnotations.MaxLength(1024)]
        public virtual string Remark { get; set; }
        /// <summary>
        /// 软删除
        /// 可空=False
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "软删除")]
        [System.ComponentModel.DisplayName("软删除")]
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }
        /// <summary>
        /// 审核医生ID，操作员导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "审核医生ID，操作员")]
        [System.ComponentModel.DisplayName("审核医生ID，操作员")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "AuditDoctorId")]
        public virtual UserInfo AuditDoctor { get; set; }
        /// <summary>
        /// 病人住院信息导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人住院信息")]
        [System.ComponentModel.DisplayName("病人住院信息")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "BeHospitalizedId")]
        public virtual PatientBeHospitalized BeHospitalized { get; set; }
        /// <summary>
        /// 检查医生ID，操作员数据导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查医生ID，操作员数据")]
        [System.ComponentModel.DisplayName("检查医生ID，操作员数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "OperateDoctorId")]
        public virtual UserInfo OperateDoctor { get; set; }
        /// <summary>
        /// 检查机构ID，机构数据导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "检查机构ID，机构数据")]
        [System.ComponentModel.DisplayName("检查机构ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "OperateOrgId")]
        public virtual Organization OperateOrg { get; set; }
        /// <summary>
        /// 病人所属机构ID，机构数据导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "病人所属机构ID，机构数据")]
        [System.ComponentModel.DisplayName("病人所属机构ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "OrgId")]
        public virtual Organization Organization { get; set; }
        /// <summary>
        /// 送检医生ID，操作员数据导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检医生ID，操作员数据")]
        [System.ComponentModel.DisplayName("送检医生ID，操作员数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "SendDoctorId")]
        public virtual UserInfo SendDoctor { get; set; }
        /// <summary>
        /// 送检机构ID，机构数据导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "送检机构ID，机构数据")]
        [System.ComponentModel.DisplayName("送检机构ID，机构数据")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "SendOrgId")]
        public virtual Organization SendOrg { get; set; }
        /// <summary>
        /// 租户导航对象
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户")]
        [System.ComponentModel.DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, "TenantId")]
        public virtual Tenant Tenant { get; set; }
    }
}
