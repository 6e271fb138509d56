namespace Rendanix.DataSync.Filters;

/// <summary>
/// 抓取过滤器：适配器在处理抓取到的数据前执行
/// </summary>
public abstract class FetchFilter
{
    /// <summary>
    /// 执行顺序
    /// </summary>
    public virtual int Order => 0;

    /// <summary>
    /// 判断是否对该数据类型执行
    /// </summary>
    /// <param name="filterContext"></param>
    /// <returns></returns>
    public abstract bool CanExecute(FilterContext filterContext);

    /// <summary>
    /// 执行前方法
    /// </summary>
    /// <param name="context"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual Task ExecutingAsync(ExecutingContext context, CancellationToken cancellationToken = default) => Task.CompletedTask;
}

/// <summary>
/// 过滤器上下文
/// </summary>
public class FilterContext
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public virtual Type DataType { get; set; } = typeof(object);
}

/// <summary>
/// 执行上下文
/// </summary>
public class ExecutingContext : FilterContext
{
    /// <summary>
    /// 抓取到的数据
    /// </summary>
    public virtual object? Payload { get; set; }

    /// <summary>
    /// 是否取消处理该数据
    /// </summary>
    public virtual bool IsCancelled { get; set; }

    /// <summary>
    /// 服务提供器
    /// </summary>
    public virtual IServiceProvider ServiceProvider { get; set; } = null!;
}

/// <summary>
/// 仅抓取报销目标（报销申请人）的数据类型标记
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class OnlyReimbTargetAttribute : Attribute
{
}
