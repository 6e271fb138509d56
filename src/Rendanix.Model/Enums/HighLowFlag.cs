using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 高低标识
/// </summary>
/// <remarks>列说明只列出（H：偏高；L：偏低），默认值为空（EMPTY）</remarks>
[Description("高低标识")]
public enum HighLowFlag
{
    /// <summary>
    /// 空
    /// </summary>
    [Description("空")]
    EMPTY = 0,

    /// <summary>
    /// 偏高
    /// </summary>
    [Description("偏高")]
    H = 1,

    /// <summary>
    /// 偏低
    /// </summary>
    [Description("偏低")]
    L = 2
}
