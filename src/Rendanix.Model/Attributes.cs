namespace Rendanix.Model;

/// <summary>
/// 系统表标记
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SysTableAttribute : Attribute
{
}

/// <summary>
/// 检索码来源字段标记
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class RetrievalAttribute : Attribute
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="sourceField">生成检索码的来源字段</param>
    public RetrievalAttribute(string sourceField)
    {
        SourceField = sourceField;
    }

    /// <summary>
    /// 生成检索码的来源字段
    /// </summary>
    public string SourceField { get; }
}
