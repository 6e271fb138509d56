// Stand-in for a CAP message-queue transport (the broker): delivers messages in-process, no broker is served here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;

namespace DotNetCore.CAP.InMemoryQueue;

/// <summary>
/// CAP 消费端工厂：每次为一个消费组创建一个消费者
/// </summary>
public class InMemoryConsumerClientFactory : IConsumerClientFactory
{
    private readonly InMemoryMessageQueue _queue;

    public InMemoryConsumerClientFactory(InMemoryMessageQueue queue)
    {
        _queue = queue;
    }

    /// <summary>
    /// 创建消费者
    /// </summary>
    public virtual Task<IConsumerClient> CreateAsync(string groupName, byte groupConcurrent)
    {
        return Task.FromResult<IConsumerClient>(new InMemoryConsumerClient(_queue, groupName, groupConcurrent));
    }
}

/// <summary>
/// CAP 消费者：读取本组队列，逐条交给 CAP 的回调；同组多个消费者竞争同一队列，每条消息只处理一次
/// </summary>
public class InMemoryConsumerClient : IConsumerClient
{
    private readonly InMemoryMessageQueue _queue;
    private readonly string _groupName;
    private readonly SemaphoreSlim? _concurrency;
    private ChannelReader<TransportMessage>? _reader;

    public InMemoryConsumerClient(InMemoryMessageQueue queue, string groupName, byte groupConcurrent)
    {
        _queue = queue;
        _groupName = groupName;
        _concurrency = groupConcurrent > 0 ? new SemaphoreSlim(groupConcurrent) : null;
    }

    /// <summary>
    /// 代理地址
    /// </summary>
    public virtual BrokerAddress BrokerAddress => InMemoryMessageQueue.Address;

    /// <summary>
    /// 收到消息的回调（CAP 设置）
    /// </summary>
    public virtual Func<TransportMessage, object?, Task>? OnMessageCallback { get; set; }

    /// <summary>
    /// 日志回调（CAP 设置）
    /// </summary>
    public virtual Action<LogMessageEventArgs>? OnLogCallback { get; set; }

    /// <summary>
    /// 主题无需在代理上创建，原样返回
    /// </summary>
    public virtual Task<ICollection<string>> FetchTopicsAsync(IEnumerable<string> topicNames)
    {
        return Task.FromResult<ICollection<string>>(topicNames.ToList());
    }

    /// <summary>
    /// 把本组绑定到这些主题
    /// </summary>
    public virtual Task SubscribeAsync(IEnumerable<string> topics)
    {
        ArgumentNullException.ThrowIfNull(topics);
        _reader = _queue.Subscribe(_groupName, topics);
        return Task.CompletedTask;
    }

    /// <summary>
    /// 持续读取本组队列直到取消（取消时抛出 OperationCanceledException，CAP 会吞掉）
    /// </summary>
    public virtual async Task ListeningAsync(TimeSpan timeout, CancellationToken cancellationToken)
    {
        var reader = _reader ?? throw new InvalidOperationException("SubscribeAsync must be called before ListeningAsync.");
        while (await reader.WaitToReadAsync(cancellationToken).ConfigureAwait(false))
        {
            while (reader.TryRead(out var message))
            {
                if (_concurrency == null)
                {
                    await DeliverAsync(message).ConfigureAwait(false);
                    continue;
                }
                await _concurrency.WaitAsync(cancellationToken).ConfigureAwait(false);
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await DeliverAsync(message).ConfigureAwait(false);
                    }
                    finally
                    {
                        _concurrency.Release();
                    }
                }, CancellationToken.None);
            }
        }
    }

    /// <summary>
    /// 确认：消息出队时已移出队列，无事可做
    /// </summary>
    public virtual Task CommitAsync(object? sender)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// 拒绝：稍后重新放回本组队列
    /// </summary>
    public virtual Task RejectAsync(object? sender)
    {
        if (sender is TransportMessage message)
        {
            _queue.Requeue(_groupName, message);
        }
        return Task.CompletedTask;
    }

    public virtual ValueTask DisposeAsync()
    {
        _reader = null;
        return ValueTask.CompletedTask;
    }

    private async Task DeliverAsync(TransportMessage message)
    {
        var callback = OnMessageCallback;
        if (callback == null)
        {
            _queue.Requeue(_groupName, message);
            return;
        }
        try
        {
            // sender 就是消息本身，CommitAsync/RejectAsync 会收到它
            await callback(message, message).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            OnLogCallback?.Invoke(new LogMessageEventArgs
            {
                LogType = MqLogType.ConsumeError,
                Reason = $"In-memory consumer of group '{_groupName}' failed to hand over message '{message.GetName()}': {ex.Message}"
            });
        }
    }
}
