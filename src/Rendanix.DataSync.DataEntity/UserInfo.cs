/*
 * Maps operator users whose data comes from an external source to the SqlSugar table UserInfo.
 * Personal, contact and employment columns sit beside a block of sync columns. ProviderName and
 * OutId name the source record, and OriginMd5 holds a 32-character digest of the source data.
 * LatestTime and SyncStatus track freshness and sync state, while BusinessId and SyncBusinessTime
 * hold the business-platform identifier and sync time. The class implements IDataEntity, and every
 * member is virtual. Tenant is a navigation property resolved through TenantId, and both
 * Newtonsoft.Json and System.Text.Json leave it out of JSON.
 */
using Rendanix.Model;
using Furion.DatabaseAccessor;
using Newtonsoft.Json;
using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// The unique index on ProviderName plus OutId allows at most one row per external record from
    /// a provider, so the database rejects an insert that repeats the pair. The non-unique
    /// SyncStatus, BusinessId, LatestTime index serves lookups by sync state. Enum columns store
    /// the numeric codes listed in their descriptions and default to 0, so an omitted Gender reads
    /// as unknown. Dates default to 1753-01-01, the SQL Server datetime minimum, not null.
    /// IsOnlyIgnoreUpdate keeps TenantId and CreateTime out of updates. Each SugarColumn Length
    /// matches its MaxLength, e.g. 32 for Account, so change both together.
    /// </summary>
    [SugarTable("UserInfo", "操作员用户表（数据来源：外部同步）表")] // SQL表名称注解
    [System.ComponentModel.DataAnnotations.Schema.Table("UserInfo")] // SQL表名称注解，只会自动读取ToString()，不推荐使用
    [Serializable, Description("操作员用户数据模型实体类")]
    [SysTable, DisplayName("操作员用户数据模型实体类")]
    [SugarIndex("index_{table}_out", nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_syncStatus", nameof(SyncStatus), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, nameof(LatestTime), OrderByType.Asc, false)]
    public class UserInfo : IDataEntity
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        [Key, Required, Display(Name = "主键Id"), DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        [OrderIgnore]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户Id
        /// </summary>
        [Display(Name = "租户Id"), DisplayName("租户Id")]
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [ForeignKey("Tenant", "Id", Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        [OrderIgnore]
        public virtual long TenantId { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        [Display(Name = "账号"), DisplayName("账号")]
        [SugarColumn(ColumnDescription = "账号", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string Account { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>
        [Display(Name = "真实姓名"), DisplayName("真实姓名")]
        [SugarColumn(ColumnDescription = "真实姓名（生成检索码）", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string RealName { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        [Display(Name = "性别"), DisplayName("性别")]
        [SugarColumn(ColumnDescription = "性别（0：未知；1：男；2：女）", DefaultValue = "0")]
        public virtual Gender Gender { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        [Display(Name = "年龄"), DisplayName("年龄")]
        [SugarColumn(ColumnDescription = "年龄", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        public virtual string Age { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        [Display(Name = "出生日期"), DisplayName("出生日期")]
        [SugarColumn(ColumnDescription = "出生日期", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime Birthday { get; set; }

        /// <summary>
        /// 民族
        /// </summary>
        [Display(Name = "民族"), DisplayName("民族")]
        [SugarColumn(ColumnDescription = "民族", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        public virtual string Nation { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        [Display(Name = "手机号码"), DisplayName("手机号码")]
        [SugarColumn(ColumnDescription = "手机号码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string Phone { get; set; }

        /// <summary>
        /// 单位短号
        /// </summary>
        [Display(Name = "单位短号"), DisplayName("单位短号")]
        [SugarColumn(ColumnDescription = "单位短号", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string ShortPhone { get; set; }

        /// <summary>
        /// 证件类型
        /// </summary>
        [Display(Name = "证件类型"), DisplayName("证件类型")]
        [SugarColumn(ColumnDescription = "证件类型（0：身份证；1：护照；2：出生证；3：港澳台通行证；4：外国人居留证；5：营业执行；6：户口簿；99：其他）", DefaultValue = "0")]
        public virtual CardType CardType { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        [Display(Name = "证件号码"), DisplayName("证件号码")]
        [SugarColumn(ColumnDescription = "证件号码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string IdCardNum { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        [Display(Name = "邮箱"), DisplayName("邮箱")]
        [SugarColumn(ColumnDescription = "邮箱", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string Email { get; set; }

        /// <summary>
        /// 居住地址
        /// </summary>
        [Display(Name = "居住地址"), DisplayName("居住地址")]
        [SugarColumn(ColumnDescription = "居住地址", DefaultValue = "", Length = 512)]
        [MaxLength(512)]
        public virtual string Address { get; set; }

        /// <summary>
        /// 户籍地
        /// </summary>
        [Display(Name = "户籍地"), DisplayName("户籍地")]
        [SugarColumn(ColumnDescription = "户籍地", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string DomicileAddress { get; set; }

        /// <summary>
        /// 文化程度
        /// </summary>
        [Display(Name = "文化程度"), DisplayName("文化程度")]
        [SugarColumn(ColumnDescription = "文化程度（0：其他；1：文盲；2：小学；3：初中；4：普通高中；5：技工学校；6：职业教育；7：职业高中；8：中等中专；9：大学专科；10：大学本科；11：硕士研究生；12：博士研究生）", DefaultValue = "0")]
        public virtual CultureLevel CultureLevel { get; set; }

        /// <summary>
        /// 政治面貌
        /// </summary>
        [Display(Name = "政治面貌"), DisplayName("政治面貌")]
        [SugarColumn(ColumnDescription = "政治面貌（0：其他；1：中共党员；2：中共预备党员；3：共青团员；4：民革党员；5：民盟盟员；6：民建会员；7：民进会员；8：农工党党员；9：致公党党员；10：九三学社社员；11：台盟盟员；12：无党派人士；13：群众）", DefaultValue = "0")]
        public virtual PoliticalStatus PoliticalStatus { get; set; }

        /// <summary>
        /// 毕业院校
        /// </summary>
        [Display(Name = "毕业院校"), DisplayName("毕业院校")]
        [SugarColumn(ColumnDescription = "毕业院校", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        public virtual string College { get; set; }

        /// <summary>
        /// 办公电话
        /// </summary>
        [Display(Name = "办公电话"), DisplayName("办公电话")]
        [SugarColumn(ColumnDescription = "办公电话", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        public virtual string OfficePhone { get; set; }

        /// <summary>
        /// 紧急联系人
        /// </summary>
        [Display(Name = "紧急联系人"), DisplayName("紧急联系人")]
        [SugarColumn(ColumnDescription = "紧急联系人", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string EmergencyContact { get; set; }

        /// <summary>
        /// 紧急联系电话
        /// </summary>
        [Display(Name = "紧急联系电话"), DisplayName("紧急联系电话")]
        [SugarColumn(ColumnDescription = "紧急联系电话", DefaultValue = "", Length = 16)]
        [MaxLength(16)]
        public virtual string EmergencyPhone { get; set; }

        /// <summary>
        /// 紧急联系地址
        /// </summary>
        [Display(Name = "紧急联系地址"), DisplayName("紧急联系地址")]
        [SugarColumn(ColumnDescription = "紧急联系地址", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string EmergencyAddress { get; set; }

        /// <summary>
        /// 个人简介
        /// </summary>
        [Display(Name = "个人简介"), DisplayName("个人简介")]
        [SugarColumn(ColumnDescription = "个人简介", DefaultValue = "", Length = 512)]
        [MaxLength(512)]
        public virtual string Introduction { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        [Display(Name = "工号"), DisplayName("工号")]
        [SugarColumn(ColumnDescription = "工号", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string JobNum { get; set; }

        /// <summary>
        /// 职级/岗级
        /// </summary>
        [Display(Name = "职级/岗级"), DisplayName("职级/岗级")]
        [SugarColumn(ColumnDescription = "职级/岗级", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string PositionLevel { get; set; }

        /// <summary>
        /// 职称
        /// </summary>
        [Display(Name = "职称"), DisplayName("职称")]
        [SugarColumn(ColumnDescription = "职称", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string PositionTitle { get; set; }

        /// <summary>
        /// 职称证书编号
        /// </summary>
        [Display(Name = "职称证书编号"), DisplayName("职称证书编号")]
        [SugarColumn(ColumnDescription = "职称证书编号", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string PositionNo { get; set; }

        /// <summary>
        /// 擅长领域
        /// </summary>
        [Display(Name = "擅长领域"), DisplayName("擅长领域")]
        [SugarColumn(ColumnDescription = "擅长领域", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        public virtual string Expertise { get; set; }

        /// <summary>
        /// 入职日期
        /// </summary>
        [Display(Name = "入职日期"), DisplayName("入职日期")]
        [SugarColumn(ColumnDescription = "入职日期", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime JoinDate { get; set; }

        /// <summary>
        /// 在职状态；15：规培；16：开除）
        /// </summary>
        [Display(Name = "在职状态；15：规培；16：开除）"), DisplayName("在职状态；15：规培；16：开除）")]
        [SugarColumn(ColumnDescription = "在职状态（-1：其他；0：在职；1：离职；2：退休；3：进修；4：外出进修；5：离休；6：死亡；7：返聘；8：外聘；9：不在岗；10：专家门诊；11：借用；12：临时；13：暂时离职；14：调出（离）；15：规培；16：开除）", DefaultValue = "0")]
        public virtual WorkStatus WorkStatus { get; set; }

        /// <summary>
        /// 操作员类型
        /// </summary>
        [Display(Name = "操作员类型"), DisplayName("操作员类型")]
        [SugarColumn(ColumnDescription = "操作员类型（-1：其他；0：护士；1：医生）", DefaultValue = "0")]
        public virtual UserType UserType { get; set; }

        /// <summary>
        /// 检索码
        /// </summary>
        [Display(Name = "检索码"), DisplayName("检索码")]
        [SugarColumn(ColumnDescription = "检索码", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [Retrieval(nameof(RealName))]
        public virtual string RetrievalCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注"), DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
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
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        [OrderIgnore]
        public virtual string ProviderName { get; set; }

        /// <summary>
        /// 三方厂家数据唯一标识
        /// </summary>
        [Display(Name = "三方厂家数据唯一标识"), DisplayName("三方厂家数据唯一标识")]
        [SugarColumn(ColumnDescription = "三方厂家数据唯一标识", DefaultValue = "", Length = 64)]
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
        /// 租户
        /// </summary>
        [Display(Name = "租户"), DisplayName("租户")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }
    }
}
