namespace Rendanix.Model;

/// <summary>
/// 人员简要信息
/// </summary>
public class SimplePersonnel
{
    /// <summary>
    /// 身份证号
    /// </summary>
    public virtual string? IdCardNum { get; set; }
}
