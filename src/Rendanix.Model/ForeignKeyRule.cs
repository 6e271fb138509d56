namespace Rendanix.Model;

/// <summary>
/// 外键更新/删除规则
/// </summary>
public enum ForeignKeyRule
{
    /// <summary>
    /// 默认
    /// </summary>
    Default,

    /// <summary>
    /// 无
    /// </summary>
    None,

    /// <summary>
    /// 不做处理
    /// </summary>
    NoAction,

    /// <summary>
    /// 不设置
    /// </summary>
    Noset,

    /// <summary>
    /// 不允许
    /// </summary>
    NotAllowed,

    /// <summary>
    /// 限制
    /// </summary>
    Restrict,

    /// <summary>
    /// 级联
    /// </summary>
    Cascade,
}
