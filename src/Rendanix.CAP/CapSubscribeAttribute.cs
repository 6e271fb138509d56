namespace Rendanix.CAP;

/// <summary>
/// CAP 订阅标记（框架内的同名特性，供 Rendanix 命名空间下的订阅类使用）
/// </summary>
public class CapSubscribeAttribute : DotNetCore.CAP.CapSubscribeAttribute
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="name">主题</param>
    /// <param name="isPartial">是否部分主题</param>
    public CapSubscribeAttribute(string name, bool isPartial = false) : base(name, isPartial)
    {
    }
}
