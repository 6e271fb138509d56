using Furion.TimeCrontab;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置抓取任务触发器请求对象
/// </summary>
public class SetFetchTaskTriggerRequest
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
    /// Cron 表达式格式化类型（0：默认格式，书写顺序：分 时 天 月 周；1：带年份格式，书写顺序：分 时 天 月 周 年；2：带秒格式，书写顺序：秒 分 时 天 月 周；3：带秒和年格式，书写顺序：秒 分 时 天 月 周 年）
    /// </summary>
    public virtual CronStringFormat CronStringFormat { get; set; } = CronStringFormat.WithSeconds;
}

/// <summary>
/// 抓取任务触发器主键请求对象
/// </summary>
public class KeyFetchTaskTriggerRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 抓取任务触发器分页请求对象
/// </summary>
public class PageFetchTaskTriggerRequest : PageRequest
{
}

/// <summary>
/// 抓取任务触发器列表请求对象
/// </summary>
public class ListFetchTaskTriggerRequest
{
}
