namespace Newtonsoft.Json;

/// <summary>
/// 计算数据 MD5 时忽略的属性（Id、提供程序、外部 Id、业务 Id、同步状态、时间、租户等记账字段）
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class OrderIgnoreAttribute : Attribute
{
}
