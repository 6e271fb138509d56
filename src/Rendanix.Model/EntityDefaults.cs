namespace Rendanix.Model;

/// <summary>
/// 实体默认值
/// </summary>
public static class EntityDefaults
{
    /// <summary>
    /// 默认时间（与时间列的默认值 1753-01-01 00:00:00 一致）
    /// </summary>
    public static readonly DateTime DefaultTime = new(1753, 1, 1);
}
