using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置操作员用户请求对象
/// </summary>
public class SetUserInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 账号
    /// </summary>
    public virtual string Account { get; set; } = string.Empty;

    /// <summary>
    /// 真实姓名（生成检索码）
    /// </summary>
    public virtual string RealName { get; set; } = string.Empty;

    /// <summary>
    /// 性别（0：未知；1：男；2：女）
    /// </summary>
    public virtual Gender Gender { get; set; }

    /// <summary>
    /// 年龄
    /// </summary>
    public virtual string Age { get; set; } = string.Empty;

    /// <summary>
    /// 出生日期
    /// </summary>
    public virtual DateTime Birthday { get; set; }

    /// <summary>
    /// 民族
    /// </summary>
    public virtual string Nation { get; set; } = string.Empty;

    /// <summary>
    /// 手机号码
    /// </summary>
    public virtual string Phone { get; set; } = string.Empty;

    /// <summary>
    /// 单位短号
    /// </summary>
    public virtual string ShortPhone { get; set; } = string.Empty;

    /// <summary>
    /// 证件类型（0：身份证；1：护照；2：出生证；3：港澳台通行证；4：外国人居留证；5：营业执行；6：户口簿；99：其他）
    /// </summary>
    public virtual CardType CardType { get; set; }

    /// <summary>
    /// 证件号码
    /// </summary>
    public virtual string IdCardNum { get; set; } = string.Empty;

    /// <summary>
    /// 邮箱
    /// </summary>
    public virtual string Email { get; set; } = string.Empty;

    /// <summary>
    /// 居住地址
    /// </summary>
    public virtual string Address { get; set; } = string.Empty;

    /// <summary>
    /// 户籍地
    /// </summary>
    public virtual string DomicileAddress { get; set; } = string.Empty;

    /// <summary>
    /// 文化程度（0：其他；1：文盲；2：小学；3：初中；4：普通高中；5：技工学校；6：职业教育；7：职业高中；8：中等中专；9：大学专科；10：大学本科；11：硕士研究生；12：博士研究生）
    /// </summary>
    public virtual CultureLevel CultureLevel { get; set; }

    /// <summary>
    /// 政治面貌（0：其他；1：中共党员；2：中共预备党员；3：共青团员；4：民革党员；5：民盟盟员；6：民建会员；7：民进会员；8：农工党党员；9：致公党党员；10：九三学社社员；11：台盟盟员；12：无党派人士；13：群众）
    /// </summary>
    public virtual PoliticalStatus PoliticalStatus { get; set; }

    /// <summary>
    /// 毕业院校
    /// </summary>
    public virtual string College { get; set; } = string.Empty;

    /// <summary>
    /// 办公电话
    /// </summary>
    public virtual string OfficePhone { get; set; } = string.Empty;

    /// <summary>
    /// 紧急联系人
    /// </summary>
    public virtual string EmergencyContact { get; set; } = string.Empty;

    /// <summary>
    /// 紧急联系电话
    /// </summary>
    public virtual string EmergencyPhone { get; set; } = string.Empty;

    /// <summary>
    /// 紧急联系地址
    /// </summary>
    public virtual string EmergencyAddress { get; set; } = string.Empty;

    /// <summary>
    /// 个人简介
    /// </summary>
    public virtual string Introduction { get; set; } = string.Empty;

    /// <summary>
    /// 工号
    /// </summary>
    public virtual string JobNum { get; set; } = string.Empty;

    /// <summary>
    /// 职级/岗级
    /// </summary>
    public virtual string PositionLevel { get; set; } = string.Empty;

    /// <summary>
    /// 职称
    /// </summary>
    public virtual string PositionTitle { get; set; } = string.Empty;

    /// <summary>
    /// 职称证书编号
    /// </summary>
    public virtual string PositionNo { get; set; } = string.Empty;

    /// <summary>
    /// 擅长领域
    /// </summary>
    public virtual string Expertise { get; set; } = string.Empty;

    /// <summary>
    /// 入职日期
    /// </summary>
    public virtual DateTime JoinDate { get; set; }

    /// <summary>
    /// 在职状态（-1：其他；0：在职；1：离职；2：退休；3：进修；4：外出进修；5：离休；6：死亡；7：返聘；8：外聘；9：不在岗；10：专家门诊；11：借用；12：临时；13：暂时离职；14：调出（离）；15：规培；16：开除）
    /// </summary>
    public virtual WorkStatus WorkStatus { get; set; }

    /// <summary>
    /// 操作员类型（-1：其他；0：护士；1：医生）
    /// </summary>
    public virtual UserType UserType { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; } = string.Empty;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; } = string.Empty;

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = string.Empty;

    /// <summary>
    /// 三方厂家数据唯一标识
    /// </summary>
    public virtual string OutId { get; set; } = string.Empty;

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; } = string.Empty;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 操作员用户主键请求对象
/// </summary>
public class KeyUserInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
