using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 启用/禁用状态
/// </summary>
[Description("启用/禁用状态")]
public enum BaseStatus
{
    /// <summary>
    /// 启用
    /// </summary>
    [Description("启用")]
    Enabled = 0,

    /// <summary>
    /// 禁用
    /// </summary>
    [Description("禁用")]
    Disabled = 1
}
