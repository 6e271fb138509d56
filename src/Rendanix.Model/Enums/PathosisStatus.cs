using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 病情状态
/// </summary>
[Description("病情状态")]
public enum PathosisStatus
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 病危
    /// </summary>
    [Description("病危")]
    Critical = 1,

    /// <summary>
    /// 病重
    /// </summary>
    [Description("病重")]
    Serious = 2
}
