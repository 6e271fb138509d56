using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 错误码
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// 请求参数错误
    /// </summary>
    [Description("请求参数错误")]
    BadRequest,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    COM0005,

    /// <summary>
    /// 请求参数错误
    /// </summary>
    [Description("请求参数错误")]
    Custom,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    D0001,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D0006,

    /// <summary>
    /// 租户名已存在
    /// </summary>
    [Description("租户名已存在")]
    D0009,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    D1000,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    D1001,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D1002,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D1005,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D1006,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    D1009,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    D1016,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    D1024,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    D1032,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    D1044,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    D1047,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D1500,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    D1501,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    D1503,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    D1509,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    D1548,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    D1702,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    D2005,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    D2050,

    /// <summary>
    /// 指定启禁用状态无效
    /// </summary>
    [Description("指定启禁用状态无效")]
    D3000,

    /// <summary>
    /// 名称或提供程序名称已存在
    /// </summary>
    [Description("名称或提供程序名称已存在")]
    D6009,

    /// <summary>
    /// 采集方式无效
    /// </summary>
    [Description("采集方式无效")]
    D6047,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    D9000,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    Data38,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    Data39,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    DataIsLost,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    DataNotExist,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    Database,

    /// <summary>
    /// 数据重复
    /// </summary>
    [Description("数据重复")]
    DuplicateData,

    /// <summary>
    /// 名称重复
    /// </summary>
    [Description("名称重复")]
    DuplicateName,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    ExistExist,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    ExistInvalid,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    F00011,

    /// <summary>
    /// 参数无效
    /// </summary>
    [Description("参数无效")]
    InvalidParam,

    /// <summary>
    /// 请求对象无效
    /// </summary>
    [Description("请求对象无效")]
    InvalidRequestObject,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    Main,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    MissingEntity,

    /// <summary>
    /// 请求对象无效
    /// </summary>
    [Description("请求对象无效")]
    NoEntity,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    NullParameter,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    Other_Data_Exist_Duplicate,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    Other_Data_NotExist,

    /// <summary>
    /// 请求参数错误
    /// </summary>
    [Description("请求参数错误")]
    Params,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    R0001,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    SW0001,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    SW0005,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    SW0009,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    SW0047,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    SyncStatusInvalid,

    /// <summary>
    /// 数据重复
    /// </summary>
    [Description("数据重复")]
    dataRepeat,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    data_absence,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    exist,

    /// <summary>
    /// 获取子任务失败
    /// </summary>
    [Description("获取子任务失败")]
    fetch_children_failure,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    ide_exists,

    /// <summary>
    /// 枚举值无效
    /// </summary>
    [Description("枚举值无效")]
    invalid_enum_value,

    /// <summary>
    /// 参数无效
    /// </summary>
    [Description("参数无效")]
    invalid_parameter,

    /// <summary>
    /// 请求无效
    /// </summary>
    [Description("请求无效")]
    invalid_request,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    not_found,

    /// <summary>
    /// 数值转换错误
    /// </summary>
    [Description("数值转换错误")]
    number_conversion_error,

    /// <summary>
    /// 参数错误
    /// </summary>
    [Description("参数错误")]
    parameterError,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    systemDataNotExist,

    /// <summary>
    /// 请求参数不能为空
    /// </summary>
    [Description("请求参数不能为空")]
    vr_0,

    /// <summary>
    /// 同步状态无效
    /// </summary>
    [Description("同步状态无效")]
    vr_47,

    /// <summary>
    /// 数据不存在
    /// </summary>
    [Description("数据不存在")]
    vr_5,

    /// <summary>
    /// 数据已存在
    /// </summary>
    [Description("数据已存在")]
    vr_9,

    /// <summary>
    /// 状态值异常
    /// </summary>
    [Description("状态值异常")]
    状态值异常,

    /// <summary>
    /// 数据重复
    /// </summary>
    [Description("数据重复")]
    数据重复,

    /// <summary>
    /// 对象不存在
    /// </summary>
    [Description("对象不存在")]
    对象不存在,
}
