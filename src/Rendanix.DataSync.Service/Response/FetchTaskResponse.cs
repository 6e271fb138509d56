using Furion.TimeCrontab;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 抓取任务响应对象
/// </summary>
public class FetchTaskResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 抓取数据适配器程序集名
    /// </summary>
    public virtual string AdapterAssemblyName { get; set; }

    /// <summary>
    /// 抓取数据适配器类型名
    /// </summary>
    public virtual string AdapterTypeName { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}

/// <summary>
/// 抓取任务列表项响应对象（抓取任务及其触发器）
/// </summary>
public class FetchTaskItemResponse
{
    /// <summary>
    /// 主键Id（抓取任务触发器 Id）
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 抓取数据适配器程序集名
    /// </summary>
    public virtual string AdapterAssemblyName { get; set; }

    /// <summary>
    /// 抓取数据适配器类型名
    /// </summary>
    public virtual string AdapterTypeName { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    /// 抓取任务 Id
    /// </summary>
    public virtual long TaskId { get; set; }

    /// <summary>
    /// Cron 表达式
    /// </summary>
    public virtual string CronExpression { get; set; }

    /// <summary>
    /// Cron 表达式格式化类型
    /// </summary>
    public virtual CronStringFormat CronStringFormat { get; set; }

    /// <summary>
    /// 时间偏移量
    /// </summary>
    public virtual long TimeOffset { get; set; }

    /// <summary>
    /// 已禁用
    /// </summary>
    public virtual bool Disabled { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}

/// <summary>
/// 抓取任务项（调度器读取的任务列表行）
/// </summary>
public class FetchTaskItem
{
    /// <summary>
    /// 主键Id（抓取任务触发器 Id）
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户Id
    /// </summary>
    public virtual long TenantId { get; set; }

    /// <summary>
    /// 提供程序名称
    /// </summary>
    public virtual string ProviderName { get; set; }

    /// <summary>
    /// 平台主机地址
    /// </summary>
    public virtual string HostUrl { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证
    /// </summary>
    public virtual string AppKey { get; set; }

    /// <summary>
    /// 第三方用户唯一凭证密钥
    /// </summary>
    public virtual string AppSecret { get; set; }

    /// <summary>
    /// 抓取数据适配器类型名（程序集限定名：类型名,程序集名）
    /// </summary>
    public virtual string AdapterTypeName { get; set; }

    /// <summary>
    /// Cron 表达式
    /// </summary>
    public virtual string CronExpression { get; set; }

    /// <summary>
    /// Cron 表达式格式化类型
    /// </summary>
    public virtual CronStringFormat CronStringFormat { get; set; }

    /// <summary>
    /// 时间偏移量（获取时间范围，开始时间为到前时间前多少分钟的数据）
    /// </summary>
    public virtual long TimeOffset { get; set; }

    /// <summary>
    /// 任务描述
    /// </summary>
    public virtual string Description { get; set; }
}
