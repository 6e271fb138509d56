using DotNetCore.CAP;
using Microsoft.Extensions.DependencyInjection;
using Rendanix.Model;

namespace Rendanix.CAP;

/// <summary>
/// 消息中心：通过应用的 <see cref="ICapPublisher"/> 发布消息
/// </summary>
public static class MessageCenter
{
    private static IServiceProvider? _serviceProvider;

    /// <summary>
    /// 启动时设置应用的根服务提供器
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

    /// <summary>
    /// 发布消息
    /// </summary>
    /// <param name="name">事件名</param>
    /// <param name="content">消息内容</param>
    /// <param name="cancellationToken"></param>
    public static Task PublishAsync<T>(string name, T? content, CancellationToken cancellationToken = default)
        => _serviceProvider!.GetRequiredService<ICapPublisher>().PublishAsync(name, content, cancellationToken: cancellationToken);

    /// <summary>
    /// 发布同步结果
    /// </summary>
    /// <param name="name">结果事件名</param>
    /// <param name="result">同步结果</param>
    /// <param name="cancellationToken"></param>
    public static Task PublishSyncResultAsync(string name, SyncResult result, CancellationToken cancellationToken = default)
        => PublishAsync(name, result, cancellationToken);
}
