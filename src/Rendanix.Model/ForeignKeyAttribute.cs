using Rendanix.Model;

namespace System;

/// <summary>
/// 外键标记（推送到业务平台时，按此转换为业务平台 Id）
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ForeignKeyAttribute : Attribute
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="table">关联表</param>
    /// <param name="column">关联列</param>
    public ForeignKeyAttribute(string table, string column)
    {
        Table = table;
        Column = column;
    }

    /// <summary>
    /// 关联表
    /// </summary>
    public string Table { get; }

    /// <summary>
    /// 关联列
    /// </summary>
    public string Column { get; }

    /// <summary>
    /// 更新规则
    /// </summary>
    public ForeignKeyRule Update { get; set; }

    /// <summary>
    /// 删除规则
    /// </summary>
    public ForeignKeyRule Delete { get; set; }

    /// <summary>
    /// 是否检查
    /// </summary>
    public bool IsCheck { get; set; }

    /// <summary>
    /// 是否复制
    /// </summary>
    public bool IsReplication { get; set; }
}
