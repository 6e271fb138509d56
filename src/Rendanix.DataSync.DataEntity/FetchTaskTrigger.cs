/*
 * Maps a fetch schedule to the FetchTaskTrigger table, binding a tenant platform to a fetch task
 * with a cron expression. The unique index on (TenantPlatformId, TaskId) allows at most one
 * trigger per platform and task pair. Task and TenantPlatform are one-to-one navigations resolved
 * from those ids and are excluded from both JSON serializers. CronStringFormat starts at
 * WithSeconds through its initializer, and CreateTime and ModifyTime start at DateTime.Now. The
 * constructors rely on these initial values when an optional argument is null. Disabled and
 * IsDeleted are separate flags.
 */
namespace Rendanix.DataSync.DataEntity
{
    /// <summary>
    /// 抓取任务触发器数据模型实体类
    /// </summary>
    [SqlSugar.SugarTable("FetchTaskTrigger", "抓取任务触发器表")]
    [System.ComponentModel.DataAnnotations.Schema.Table("FetchTaskTrigger")]
    [Rendanix.Model.SysTableAttribute]
    [System.Serializable]
    [SqlSugar.SugarIndex("index_{table}_task", nameof(TenantPlatformId), SqlSugar.OrderByType.Asc, nameof(TaskId), SqlSugar.OrderByType.Asc, true)] // 二级索引
    [System.ComponentModel.DisplayName("抓取任务触发器数据模型实体类")]
    [System.ComponentModel.Description("抓取任务触发器数据模型实体类")]
    public class FetchTaskTrigger : Rendanix.Model.IDataEntity, Rendanix.Model.IFakeDelete, Rendanix.Model.ICreateTime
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
        public FetchTaskTrigger(long tenantPlatformId, string cronExpression, Furion.TimeCrontab.CronStringFormat? cronStringFormat, long? timeOffset, bool disabled)
        {
            // No constructor sets TaskId, so it stays 0 until the caller assigns it. Because
            // TaskId is the second column of the unique index, two triggers for the same platform
            // that both keep TaskId at 0 would collide.
            TenantPlatformId = tenantPlatformId;
            // The expression is stored unchecked. Its field order must match CronStringFormat; for
            // example, under WithSeconds it reads seconds, minutes, hours, day, month, week. The
            // column holds at most 32 characters.
            CronExpression = cronExpression;
            // By this point the property initializer has already set WithSeconds, so passing null
            // keeps WithSeconds. The result is not the column's declared default of 0. Any
            // non-null argument replaces it.
            CronStringFormat = cronStringFormat ?? CronStringFormat;
            // TimeOffset has no initializer, so a null argument leaves it at 0. The column
            // description says it is the number of minutes before the current time at which the
            // fetch range begins. For example, a value of 30 would start the range 30 minutes ago.
            TimeOffset = timeOffset ?? TimeOffset;
            // Disabled is set directly and is independent of the soft-delete flag IsDeleted.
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
        public FetchTaskTrigger(long id, long tenantPlatformId, string cronExpression, Furion.TimeCrontab.CronStringFormat? cronStringFormat, long? timeOffset, bool disabled)
            : this(tenantPlatformId, cronExpression, cronStringFormat, timeOffset, disabled)
        {
            // The chained constructor runs first, including all property initializers and its null
            // fallbacks. Only after that is Id set, replacing its default of 0.
            Id = id;
        }

        /// <summary>
        /// 主键Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.Display(Name = "主键Id")]
        [System.ComponentModel.DisplayName("主键Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        public virtual long Id { get; set; }

        /// <summary>
        /// 租户平台 Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户平台 Id")]
        [System.ComponentModel.DisplayName("租户平台 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "租户平台 Id", DefaultValue = "0")]
        [System.ForeignKey("TenantPlatform", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long TenantPlatformId { get; set; }

        /// <summary>
        /// 抓取任务 Id
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "抓取任务 Id")]
        [System.ComponentModel.DisplayName("抓取任务 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "抓取任务 Id", DefaultValue = "0")]
        [System.ForeignKey("FetchTask", "Id", Update = Rendanix.Model.ForeignKeyRule.Cascade, Delete = Rendanix.Model.ForeignKeyRule.Cascade, IsCheck = false, IsReplication = false)]
        public virtual long TaskId { get; set; }

        /// <summary>
        /// Cron 表达式
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Cron 表达式")]
        [System.ComponentModel.DisplayName("Cron 表达式")]
        [SqlSugar.SugarColumn(ColumnDescription = "Cron 表达式", DefaultValue = "", Length = 32)]
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public virtual string CronExpression { get; set; }

        /// <summary>
        /// 时间偏移量
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "时间偏移量")]
        [System.ComponentModel.DisplayName("时间偏移量")]
        [SqlSugar.SugarColumn(ColumnDescription = "时间偏移量（获取时间范围，开始时间为到前时间前多少分钟的数据）", DefaultValue = "0")]
        public virtual long TimeOffset { get; set; }

        /// <summary>
        /// 已禁用
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "已禁用")]
        [System.ComponentModel.DisplayName("已禁用")]
        [SqlSugar.SugarColumn(ColumnDescription = "已禁用", DefaultValue = "0")]
        public virtual bool Disabled { get; set; }

        /// <summary>
        /// 软删除
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "软删除")]
        [System.ComponentModel.DisplayName("软删除")]
        [SqlSugar.SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        /// <summary>
        /// Cron 表达式格式化类型
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Cron 表达式格式化类型")]
        [System.ComponentModel.DisplayName("Cron 表达式格式化类型")]
        [SqlSugar.SugarColumn(ColumnDescription = "Cron 表达式格式化类型（0：默认格式，书写顺序：分 时 天 月 周；1：带年份格式，书写顺序：分 时 天 月 周 年；2：带秒格式，书写顺序：秒 分 时 天 月 周；3：带秒和年格式，书写顺序：秒 分 时 天 月 周 年）", DefaultValue = "0")]
        public virtual Furion.TimeCrontab.CronStringFormat CronStringFormat { get; set; } = Furion.TimeCrontab.CronStringFormat.WithSeconds;

        /// <summary>
        /// 创建时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "创建时间")]
        [System.ComponentModel.DisplayName("创建时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        public virtual System.DateTime? CreateTime { get; set; } = System.DateTime.Now;

        /// <summary>
        /// 更新时间
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "更新时间")]
        [System.ComponentModel.DisplayName("更新时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "更新时间")]
        public virtual System.DateTime? ModifyTime { get; set; } = System.DateTime.Now;

        #region 导航属性

        /// <summary>
        /// 抓取任务 
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "抓取任务 ")]
        [System.ComponentModel.DisplayName("抓取任务 ")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(TaskId))]
        public virtual FetchTask Task { get; set; }

        /// <summary>
        /// 租户平台 
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "租户平台 ")]
        [System.ComponentModel.DisplayName("租户平台 ")]
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [SqlSugar.Navigate(SqlSugar.NavigateType.OneToOne, nameof(TenantPlatformId))]
        public virtual TenantPlatform TenantPlatform { get; set; }

        #endregion
    }
}
