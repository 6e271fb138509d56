using Furion.TimeCrontab;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 抓取任务触发器响应对象
/// </summary>
public class FetchTaskTriggerResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户平台 Id
    /// </summary>
    public virtual long TenantPlatformId { get; set; }

    /// <summary>
    /// 抓取任务 Id
    /// </summary>
    public virtual long TaskId { get; set; }

    /// <summary>
    /// Cron 表达式
    /// </summary>
    public virtual string CronExpression { get; set; }

    /// <summary>
    /// 时间偏移量（获取时间范围，开始时间为到前时间前多少分钟的数据）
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
    /// Cron 表达式格式化类型
    /// </summary>
    public virtual CronStringFormat CronStringFormat { get; set; }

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
/// 抓取任务触发器列表项响应对象
/// </summary>
public class FetchTaskTriggerItemResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 租户平台 Id
    /// </summary>
    public virtual long TenantPlatformId { get; set; }

    /// <summary>
    /// 抓取任务 Id
    /// </summary>
    public virtual long TaskId { get; set; }

    /// <summary>
    /// Cron 表达式
    /// </summary>
    public virtual string CronExpression { get; set; }

    /// <summary>
    /// 时间偏移量（获取时间范围，开始时间为到前时间前多少分钟的数据）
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
    /// Cron 表达式格式化类型
    /// </summary>
    public virtual CronStringFormat CronStringFormat { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}
