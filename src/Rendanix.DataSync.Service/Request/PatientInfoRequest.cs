using Rendanix.Model;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人基础信息请求对象
/// </summary>
public class SetPatientInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 病人姓名
    /// </summary>
    public virtual string PatientName { get; set; } = default!;

    /// <summary>
    /// 出生日期
    /// </summary>
    public virtual DateTime BirthDate { get; set; }

    /// <summary>
    /// 病人性别
    /// </summary>
    public virtual Gender Gender { get; set; }

    /// <summary>
    /// 证件类型
    /// </summary>
    public virtual CardType CardType { get; set; }

    /// <summary>
    /// 证件号码
    /// </summary>
    public virtual string IdCardNum { get; set; } = default!;

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; } = default!;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; } = default!;

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; } = default!;

    /// <summary>
    /// 三方厂家数据病人唯一标识
    /// </summary>
    public virtual string OutId { get; set; } = default!;

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; } = default!;

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 病人基础信息主键请求对象
/// </summary>
public class KeyPatientInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}
