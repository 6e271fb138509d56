// Stand-in for the user center's request types (another service of the platform, not in this repository): members used only.
// Besides the member MappingRegister names, SetPatientRequest carries the few same-named members that Mapster copies over
// from PatientInfo when a record is pushed (the same data under the same name).
using Rendanix.Model;

namespace Rendanix.UserCenter.Request;

/// <summary>
/// 设置病人请求类（由病人基础信息转换）
/// </summary>
public class SetPatientRequest
{
    /// <summary>
    /// 姓名（病人姓名）
    /// </summary>
    public virtual string? Name { get; set; }

    /// <summary>
    /// 出生日期
    /// </summary>
    public virtual DateTime BirthDate { get; set; }

    /// <summary>
    /// 性别
    /// </summary>
    public virtual Gender Gender { get; set; }

    /// <summary>
    /// 证件类型
    /// </summary>
    public virtual CardType CardType { get; set; }

    /// <summary>
    /// 证件号码
    /// </summary>
    public virtual string? IdCardNum { get; set; }
}
