using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 病人类别
/// </summary>
[Description("病人类别")]
public enum PatientType
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 一般贫困户
    /// </summary>
    [Description("一般贫困户")]
    GeneralPoor = 1,

    /// <summary>
    /// 建卡立档贫困户
    /// </summary>
    [Description("建卡立档贫困户")]
    RegisteredPoor = 2
}
