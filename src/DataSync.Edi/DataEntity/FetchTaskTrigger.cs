using Rendanix.DataAccess;
using Furion.TimeCrontab;
using SqlSugar;

namespace Rendanix.DataSync.DataEntity;

/// <summary>
/// 抓取触发器： 实体类对象
/// </summary>
[SugarTable("fetch_task_trigger", "抓取触发器")]
public class FetchTaskTrigger : Entity<long>
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public FetchTaskTrigger()
    {
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="tenantPlatformId">服务商台Id</param>
    /// <param name="cronExpression">抓取周期表达式</param>
    /// <param name="cronStringFormat">抓取周期字符串格式</param>
    /// <param name="timeOffset">Cron的计时偏移值</param>
    /// <param name="disabled">是否禁用</param>
    public FetchTaskTrigger(long tenantPlatformId, string cronExpression, CronStringFormat? cronStringFormat, long? timeOffset, bool disabled)
    {
        TenantPlatformId = tenantPlatformId;
        CronExpression = cronExpression;
        CronStringFormat = cronStringFormat;
        TimeOffset = timeOffset;
        Disabled = disabled;
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">主键</param>
    /// <param name="tenantPlatformId">服务商台Id</param>
    /// <param name="cronExpression">抓取周期表达式</param>
    /// <param name="cronStringFormat">抓取周期字符串格式</param>
    /// <param name="timeOffset">Cron的计时偏移值</param>
    /// <param name="disabled">是否禁用</param>
    public FetchTaskTrigger(long id, long tenantPlatformId, string cronExpression, CronStringFormat? cronStringFormat, long? timeOffset, bool disabled)
    {
        Id = id;
        TenantPlatformId = tenantPlatformId;
        CronExpression = cronExpression;
        CronStringFormat = cronStringFormat;
        TimeOffset = timeOffset;
        Disabled = disabled;
    }

    /// <summary>
    /// 服务商台Id
    /// </summary>
    [SugarColumn(ColumnDescription = "租户服务商台 fk", IsNullable = false)]
    public long TenantPlatformId { get; set; }

    /// <summary>
    /// 任务Id
    /// </summary>
    [SugarColumn(ColumnDescription = "唯一任务 fk", IsNullable = false)]
    public long TaskId { get; set; }

    /// <summary>
    /// 抓取周期表达式
    /// </summary>
    [SugarColumn(ColumnName = "cron_expression", ColumnDescription = "抓取调度表达式", Length = EntityConstants.MaxStringLength)]
    public string CronExpression { get; set; } = null!;

    /// <summary>
    /// 抓取周期字符串格式
    /// </summary>
    [SugarColumn(ColumnName = "cron_string_format", ColumnDescription = "抓取周期字符串格式（支持秒级设定）")]
    public CronStringFormat? CronStringFormat { get; set; }

    /// <summary>
    /// Cron的计时偏移值
    /// </summary>
    [SugarColumn(ColumnName = "time_offset", ColumnDescription = "Cron的计时偏移值")]
    public long? TimeOffset { get; set; }

    /// <summary>
    /// 是否禁用
    /// </summary>
    [SugarColumn(ColumnName = "disabled", ColumnDescription = "是否禁用")]
    public bool Disabled { get; set; }
}
