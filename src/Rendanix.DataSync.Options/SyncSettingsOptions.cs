using Furion.ConfigurableOptions;
using Microsoft.Extensions.Configuration;

namespace Rendanix.DataSync.Options;

/// <summary>
/// 同步配置（配置节 SyncSettings）：批量大小，以及每个实体推送到业务平台的事件与请求类型
/// </summary>
public class SyncSettingsOptions : Dictionary<string, SysncSetting>, IConfigurableOptions<SyncSettingsOptions>
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public SyncSettingsOptions() : base(StringComparer.OrdinalIgnoreCase)
    {
    }

    /// <summary>
    /// 每批同步数量
    /// </summary>
    public virtual int BatchSize { get; set; }

    /// <summary>
    /// 获取实体的同步配置，没有时返回 null
    /// </summary>
    /// <param name="name">实体名</param>
    public new SysncSetting? this[string name] => TryGetValue(name, out var setting) ? setting : null;

    /// <summary>
    /// 绑定后配置：字典不绑定自身属性，在此读取批量大小
    /// </summary>
    public void PostConfigure(SyncSettingsOptions options, IConfiguration configuration)
    {
        options.BatchSize = configuration.GetValue<int>(nameof(BatchSize));
        options.Remove(nameof(BatchSize));
    }
}

/// <summary>
/// 单个实体的同步配置
/// </summary>
public class SysncSetting
{
    /// <summary>
    /// 推送事件名
    /// </summary>
    public virtual string? EventId { get; set; }

    /// <summary>
    /// 推送请求类型（程序集限定名，配置键 RequestType）
    /// </summary>
    [ConfigurationKeyName("RequestType")]
    public virtual string? RequestTypeName { get; set; }

    /// <summary>
    /// 推送请求类型
    /// </summary>
    public virtual Type? RequestType => string.IsNullOrWhiteSpace(RequestTypeName) ? null : Type.GetType(RequestTypeName, false);

    /// <summary>
    /// 配置是否有效
    /// </summary>
    public virtual bool IsValid() => !string.IsNullOrWhiteSpace(EventId) && RequestType != null;
}
