using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 报告文件数据方式
/// </summary>
[Description("报告文件数据方式")]
public enum ReportFileType
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 远程文件访问方式
    /// </summary>
    [Description("远程文件访问方式")]
    RemoteFile = 1,

    /// <summary>
    /// 远程图片访问方式
    /// </summary>
    [Description("远程图片访问方式")]
    RemoteImage = 2,

    /// <summary>
    /// Url地址访问方式
    /// </summary>
    [Description("Url地址访问方式")]
    Url = 3,

    /// <summary>
    /// 图片BASE64数据格式访问方式
    /// </summary>
    [Description("图片BASE64数据格式访问方式")]
    Base64Image = 4
}
