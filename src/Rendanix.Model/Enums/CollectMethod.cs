using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 采集方式
/// </summary>
/// <remarks>Platform.CollectMethod 与 Adapters.CollectMethod 默认 AutomaticApplyON</remarks>
[Description("采集方式")]
public enum CollectMethod
{
    /// <summary>
    /// 自动申请开启
    /// </summary>
    [Description("自动申请开启")]
    AutomaticApplyON = 2
}
