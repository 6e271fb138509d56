using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 病人检查信息响应对象
/// </summary>
public class PatientInspectionResponse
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
    /// 检查前临床诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 检查申请单编码
    /// </summary>
    public virtual string InspectionCode { get; set; }

    /// <summary>
    /// 预定检查时间
    /// </summary>
    public virtual DateTime ReserveTime { get; set; }

    /// <summary>
    /// 检查名称（生成检索码）
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 检查编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 送检医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long SendDoctorId { get; set; }

    /// <summary>
    /// 送检医生名称
    /// </summary>
    public virtual string SendDoctorName { get; set; }

    /// <summary>
    /// 送检机构ID，机构数据唯一标识
    /// </summary>
    public virtual long SendOrgId { get; set; }

    /// <summary>
    /// 送检机构名称
    /// </summary>
    public virtual string SendOrgName { get; set; }

    /// <summary>
    /// 检查时间
    /// </summary>
    public virtual DateTime InspectionTime { get; set; }

    /// <summary>
    /// 是否撤销
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 撤销原因
    /// </summary>
    public virtual string RepealCause { get; set; }

    /// <summary>
    /// 检查部位
    /// </summary>
    public virtual string Part { get; set; }

    /// <summary>
    /// 检查后诊断结构
    /// </summary>
    public virtual string InspectionDiagnose { get; set; }

    /// <summary>
    /// 检查结果
    /// </summary>
    public virtual string InspectionResult { get; set; }

    /// <summary>
    /// 检查医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateDoctorId { get; set; }

    /// <summary>
    /// 检查医生名称
    /// </summary>
    public virtual string OperateDoctorName { get; set; }

    /// <summary>
    /// 检查机构ID，机构数据唯一标识
    /// </summary>
    public virtual long OperateOrgId { get; set; }

    /// <summary>
    /// 检查机构名称
    /// </summary>
    public virtual string OperateOrgName { get; set; }

    /// <summary>
    /// 审核医生ID，操作员唯一标识
    /// </summary>
    public virtual long AuditDoctorId { get; set; }

    /// <summary>
    /// 审核医生名称
    /// </summary>
    public virtual string AuditDoctorName { get; set; }

    /// <summary>
    /// 检查报告时间
    /// </summary>
    public virtual DateTime ReportDate { get; set; }

    /// <summary>
    /// 检查报告文件（可以是：报告pdf的访问路径、报告图片的访问路径、报告图片的BASE64数据）
    /// </summary>
    public virtual string ReportFile { get; set; }

    /// <summary>
    /// 检查报告文件数据方式（0：无；1：远程文件访问方式；2：远程图片访问方式；3：Url地址访问方式；4：图片BASE64数据格式访问方式）
    /// </summary>
    public virtual ReportFileType ReportFileType { get; set; }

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
    /// 三方厂家数据病人检查信息唯一标识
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
    /// 同步状态（0：未同步；1：同步成功；2：同步失败）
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
/// 病人检查信息列表项响应对象
/// </summary>
public class PatientInspectionItemResponse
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
    /// 检查前临床诊断结果
    /// </summary>
    public virtual string Diagenose { get; set; }

    /// <summary>
    /// 检查申请单编码
    /// </summary>
    public virtual string InspectionCode { get; set; }

    /// <summary>
    /// 预定检查时间
    /// </summary>
    public virtual DateTime ReserveTime { get; set; }

    /// <summary>
    /// 检查名称（生成检索码）
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 检查编码
    /// </summary>
    public virtual string Code { get; set; }

    /// <summary>
    /// 送检医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long SendDoctorId { get; set; }

    /// <summary>
    /// 送检医生名称
    /// </summary>
    public virtual string SendDoctorName { get; set; }

    /// <summary>
    /// 送检机构ID，机构数据唯一标识
    /// </summary>
    public virtual long SendOrgId { get; set; }

    /// <summary>
    /// 送检机构名称
    /// </summary>
    public virtual string SendOrgName { get; set; }

    /// <summary>
    /// 检查时间
    /// </summary>
    public virtual DateTime InspectionTime { get; set; }

    /// <summary>
    /// 是否撤销
    /// </summary>
    public virtual bool IsRepeal { get; set; }

    /// <summary>
    /// 撤销原因
    /// </summary>
    public virtual string RepealCause { get; set; }

    /// <summary>
    /// 检查部位
    /// </summary>
    public virtual string Part { get; set; }

    /// <summary>
    /// 检查后诊断结构
    /// </summary>
    public virtual string InspectionDiagnose { get; set; }

    /// <summary>
    /// 检查结果
    /// </summary>
    public virtual string InspectionResult { get; set; }

    /// <summary>
    /// 检查医生ID，操作员数据唯一标识
    /// </summary>
    public virtual long OperateDoctorId { get; set; }

    /// <summary>
    /// 检查医生名称
    /// </summary>
    public virtual string OperateDoctorName { get; set; }

    /// <summary>
    /// 检查机构ID，机构数据唯一标识
    /// </summary>
    public virtual long OperateOrgId { get; set; }

    /// <summary>
    /// 检查机构名称
    /// </summary>
    public virtual string OperateOrgName { get; set; }

    /// <summary>
    /// 审核医生ID，操作员唯一标识
    /// </summary>
    public virtual long AuditDoctorId { get; set; }

    /// <summary>
    /// 审核医生名称
    /// </summary>
    public virtual string AuditDoctorName { get; set; }

    /// <summary>
    /// 检查报告时间
    /// </summary>
    public virtual DateTime ReportDate { get; set; }

    /// <summary>
    /// 检查报告文件（可以是：报告pdf的访问路径、报告图片的访问路径、报告图片的BASE64数据）
    /// </summary>
    public virtual string ReportFile { get; set; }

    /// <summary>
    /// 检查报告文件数据方式（0：无；1：远程文件访问方式；2：远程图片访问方式；3：Url地址访问方式；4：图片BASE64数据格式访问方式）
    /// </summary>
    public virtual ReportFileType ReportFileType { get; set; }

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
    /// 三方厂家数据病人检查信息唯一标识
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
    /// 同步状态（0：未同步；1：同步成功；2：同步失败）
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
