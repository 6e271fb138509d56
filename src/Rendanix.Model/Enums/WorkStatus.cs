using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 在职状态
/// </summary>
[Description("在职状态")]
public enum WorkStatus
{
    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = -1,

    /// <summary>
    /// 在职
    /// </summary>
    [Description("在职")]
    OnJob = 0,

    /// <summary>
    /// 离职
    /// </summary>
    [Description("离职")]
    Resigned = 1,

    /// <summary>
    /// 退休
    /// </summary>
    [Description("退休")]
    Retired = 2,

    /// <summary>
    /// 进修
    /// </summary>
    [Description("进修")]
    FurtherStudy = 3,

    /// <summary>
    /// 外出进修
    /// </summary>
    [Description("外出进修")]
    ExternalFurtherStudy = 4,

    /// <summary>
    /// 离休
    /// </summary>
    [Description("离休")]
    RetiredCadre = 5,

    /// <summary>
    /// 死亡
    /// </summary>
    [Description("死亡")]
    Deceased = 6,

    /// <summary>
    /// 返聘
    /// </summary>
    [Description("返聘")]
    Rehired = 7,

    /// <summary>
    /// 外聘
    /// </summary>
    [Description("外聘")]
    ExternallyHired = 8,

    /// <summary>
    /// 不在岗
    /// </summary>
    [Description("不在岗")]
    OffPost = 9,

    /// <summary>
    /// 专家门诊
    /// </summary>
    [Description("专家门诊")]
    ExpertClinic = 10,

    /// <summary>
    /// 借用
    /// </summary>
    [Description("借用")]
    Borrowed = 11,

    /// <summary>
    /// 临时
    /// </summary>
    [Description("临时")]
    Temporary = 12,

    /// <summary>
    /// 暂时离职
    /// </summary>
    [Description("暂时离职")]
    TemporarilyLeft = 13,

    /// <summary>
    /// 调出（离）
    /// </summary>
    [Description("调出（离）")]
    TransferredOut = 14,

    /// <summary>
    /// 规培
    /// </summary>
    [Description("规培")]
    StandardizedTraining = 15,

    /// <summary>
    /// 开除
    /// </summary>
    [Description("开除")]
    Dismissed = 16
}
