using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置病人血袋排台信息请求参数
/// </summary>
public class SetPatientBloodBagInfoRequest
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
    /// 病人住院信息唯一标识
    /// </summary>
    public virtual long BeHospitalizedId { get; set; }

    /// <summary>
    /// 病人所属机构ID，机构数据唯一标识
    /// </summary>
    public virtual long OrgId { get; set; }

    /// <summary>
    /// 输血医嘱ID，三方厂家数据医嘱唯一标识
    /// </summary>
    public virtual long AdviceId { get; set; }

    /// <summary>
    /// RHD
    /// </summary>
    public virtual string BloodRHD { get; set; }

    /// <summary>
    /// 血液种类
    /// </summary>
    public virtual BloodKind BloodKind { get; set; }

    /// <summary>
    /// 血型
    /// </summary>
    public virtual BloodType BloodType { get; set; }

    /// <summary>
    /// 输血容量
    /// </summary>
    public virtual decimal BloodVolume { get; set; }

    /// <summary>
    /// 输血量单位
    /// </summary>
    public virtual string BloodUnit { get; set; }

    /// <summary>
    /// 输血途径
    /// </summary>
    public virtual BloodWay BloodWay { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 领取时间
    /// </summary>
    public virtual DateTime ReceiveDate { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据病人血袋信息唯一标识
    /// </summary>
    public virtual string OutId { get; set; }

    /// <summary>
    /// 源数据MD5
    /// </summary>
    public virtual string OriginMd5 { get; set; }

    /// <summary>
    /// 最新更新时间
    /// </summary>
    public virtual DateTime LatestTime { get; set; }
}

/// <summary>
/// 病人血袋排台信息关键字请求参数
/// </summary>
public class KeyPatientBloodBagInfoRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 病人血袋排台信息分页查询请求参数
/// </summary>
public class PagePatientBloodBagInfoRequest : PageRequest
{
}

/// <summary>
/// 病人血袋排台信息列表查询请求参数
/// </summary>
public class ListPatientBloodBagInfoRequest
{
}
