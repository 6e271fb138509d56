using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 病人血袋排台信息响应对象
/// </summary>
public class PatientBloodBagInfoResponse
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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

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

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}

/// <summary>
/// 病人血袋排台信息列表项响应对象
/// </summary>
public class PatientBloodBagInfoItemResponse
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
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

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

    /// <summary>
    /// 同步状态
    /// </summary>
    public virtual SyncStatus SyncStatus { get; set; }

    /// <summary>
    /// 同步到业务平台时间
    /// </summary>
    public virtual DateTime SyncBusinessTime { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }
}
