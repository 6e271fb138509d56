using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 病人手术记录信息响应对象
/// </summary>
public class PatientOperationResponse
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
    /// 手术申请单编码
    /// </summary>
    public virtual string OperationCode { get; set; }

    /// <summary>
    /// 开始手术时间
    /// </summary>
    public virtual DateTime BeginDate { get; set; }

    /// <summary>
    /// 结束手术时间
    /// </summary>
    public virtual DateTime EndDate { get; set; }

    /// <summary>
    /// 手术名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 手术编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 主刀医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateUserId { get; set; }

    /// <summary>
    /// 主刀医生名称
    /// </summary>
    public virtual string OperateUserName { get; set; }

    /// <summary>
    /// 预定手术时间
    /// </summary>
    public virtual DateTime ReserveDate { get; set; }

    /// <summary>
    /// 术前诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 是否撤销手术
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 手术撤销时间
    /// </summary>
    public virtual DateTime RepealDate { get; set; }

    /// <summary>
    /// 手术撤销原因
    /// </summary>
    public virtual string RepealCause { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据手术记录唯一标识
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
/// 病人手术记录信息列表项响应对象
/// </summary>
public class PatientOperationItemResponse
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
    /// 手术申请单编码
    /// </summary>
    public virtual string OperationCode { get; set; }

    /// <summary>
    /// 开始手术时间
    /// </summary>
    public virtual DateTime BeginDate { get; set; }

    /// <summary>
    /// 结束手术时间
    /// </summary>
    public virtual DateTime EndDate { get; set; }

    /// <summary>
    /// 手术名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 手术编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 主刀医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateUserId { get; set; }

    /// <summary>
    /// 主刀医生名称
    /// </summary>
    public virtual string OperateUserName { get; set; }

    /// <summary>
    /// 预定手术时间
    /// </summary>
    public virtual DateTime ReserveDate { get; set; }

    /// <summary>
    /// 术前诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 是否撤销手术
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 手术撤销时间
    /// </summary>
    public virtual DateTime RepealDate { get; set; }

    /// <summary>
    /// 手术撤销原因
    /// </summary>
    public virtual string RepealCause { get; set; }

    /// <summary>
    /// 检索码
    /// </summary>
    public virtual string RetrievalCode { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string Remark { get; set; }

    /// <summary>
    /// 业务平台唯一标识
    /// </summary>
    public virtual long BusinessId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 三方厂家数据手术记录唯一标识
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
