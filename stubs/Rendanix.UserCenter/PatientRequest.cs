// Stand-in for the user center's request types (another service of the platform, not in this repository): members used only.
namespace Rendanix.UserCenter.Request;

/// <summary>
/// 设置病人请求
/// </summary>
public class SetPatientRequest
{
    /// <summary>
    /// 姓名
    /// </summary>
    public virtual string? Name { get; set; }
}
