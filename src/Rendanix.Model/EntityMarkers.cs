namespace Rendanix.Model;

/// <summary>
/// 实体标记：数据实体
/// </summary>
public interface IDataEntity
{
}

/// <summary>
/// 实体标记：实体
/// </summary>
public interface IEntity
{
}

/// <summary>
/// 实体标记：外部数据实体（带提供程序名称与外部 Id）
/// </summary>
public interface IExternalEntity
{
    /// <summary>
    /// 最新更新时间
    /// </summary>
    DateTime LatestTime { get; set; }
}

/// <summary>
/// 实体标记：需要同步到业务平台的实体
/// </summary>
public interface ISyncEntity
{
}

/// <summary>
/// 实体标记：带主键 Id
/// </summary>
public interface IBaseId
{
}

/// <summary>
/// 实体标记：带创建时间
/// </summary>
public interface ICreateTime
{
}

/// <summary>
/// 实体标记：带更新时间
/// </summary>
public interface IModifyTime
{
}

/// <summary>
/// 实体标记：带最新更新时间
/// </summary>
public interface ILatestTime
{
}

/// <summary>
/// 实体标记：带软删除标记
/// </summary>
public interface IDeleted
{
}

/// <summary>
/// 实体标记：支持软删除
/// </summary>
public interface IFakeDelete
{
}

/// <summary>
/// 实体标记：带名称
/// </summary>
public interface IName
{
}

/// <summary>
/// 实体标记：带备注
/// </summary>
public interface IRemark
{
}

/// <summary>
/// 实体标记：带编码
/// </summary>
public interface ICode
{
}

/// <summary>
/// 实体标记：带排序
/// </summary>
public interface IOrder
{
}

/// <summary>
/// 实体标记：带机构 Id
/// </summary>
public interface IOrgId
{
}

/// <summary>
/// 实体标记：带租户 Id
/// </summary>
public interface ITenantId
{
}

/// <summary>
/// 实体标记：带检索码
/// </summary>
public interface IRetrieval
{
}

/// <summary>
/// 实体标记：带层级
/// </summary>
public interface IHierarchy
{
}

/// <summary>
/// 实体标记：带同步状态
/// </summary>
public interface ISyncStatus
{
}

/// <summary>
/// 实体标记：带床位状态
/// </summary>
public interface IBedStatus
{
}

/// <summary>
/// 实体标记：带证件类型
/// </summary>
public interface ICardType
{
}

/// <summary>
/// 实体标记：带性别
/// </summary>
public interface IGender
{
}

/// <summary>
/// 实体标记：带用户类型
/// </summary>
public interface IUserType
{
}

/// <summary>
/// 实体标记：带采集方式
/// </summary>
public interface ICollectMethod
{
}

/// <summary>
/// 实体标记：带费用归属
/// </summary>
public interface ICostsRootIn
{
}

/// <summary>
/// 实体标记：带频次间隔单位
/// </summary>
public interface IFreqIntervalUnit
{
}

/// <summary>
/// 实体标记：带高低标志
/// </summary>
public interface IHighLowFlag
{
}

/// <summary>
/// 实体标记：带医保类型
/// </summary>
public interface IMedicareType
{
}

/// <summary>
/// 实体标记：带麻醉方式
/// </summary>
public interface INarcosisType
{
}

/// <summary>
/// 实体标记：带患者类型
/// </summary>
public interface IPatientType
{
}

/// <summary>
/// 实体标记：带支付方式
/// </summary>
public interface IPaymentMethod
{
}

/// <summary>
/// 实体标记：带报告文件类型
/// </summary>
public interface IReportFileType
{
}

/// <summary>
/// 实体标记：带医嘱期效类型
/// </summary>
public interface IDoctorAdvicePeriodType
{
}
