// Stand-in for a CAP message-queue transport (the broker): delivers messages in-process, no broker is served here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;
using DotNetCore.CAP.Internal;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;

namespace DotNetCore.CAP.InMemoryQueue;

/// <summary>
/// 进程内消息队列（DI 单例）：每个消费组一条队列，主题绑定到订阅它的消费组；
/// 一条消息发到主题后，每个订阅该主题的消费组各得一份，组内只由一个消费者处理。
/// 绑定在第一次发送时按 CAP 已发现的订阅者预先建立（如同代理上已存在的持久队列），
/// 所以消费者开始读取之前发出的消息也会留在该组队列里等待
/// </summary>
public class InMemoryMessageQueue
{
    /// <summary>
    /// 代理地址
    /// </summary>
    public static readonly BrokerAddress Address = new("InMemory", "in-process");

    /// <summary>
    /// 被拒绝的消息重新入队前的等待
    /// </summary>
    public virtual TimeSpan RequeueDelay { get; set; } = TimeSpan.FromSeconds(1);

    private readonly IServiceProvider _serviceProvider;
    private readonly object _lock = new();
    private bool _declared;

    // 主题 -> 绑定的消费组
    private readonly Dictionary<string, HashSet<string>> _bindings = new(StringComparer.OrdinalIgnoreCase);

    // 已有消费者在读取的主题
    private readonly HashSet<string> _listening = new(StringComparer.OrdinalIgnoreCase);

    // 消费组 -> 该组的队列
    private readonly ConcurrentDictionary<string, Channel<TransportMessage>> _queues = new(StringComparer.Ordinal);

    public InMemoryMessageQueue(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// 把消费组绑定到主题（可重复调用），返回该组队列的读取端
    /// </summary>
    public virtual ChannelReader<TransportMessage> Subscribe(string group, IEnumerable<string> topics)
    {
        ArgumentNullException.ThrowIfNull(group);
        ArgumentNullException.ThrowIfNull(topics);
        var queue = GetQueue(group);
        lock (_lock)
        {
            foreach (var topic in topics)
            {
                Bind(topic, group);
                _listening.Add(topic);
            }
        }
        return queue.Reader;
    }

    /// <summary>
    /// 发送：按消息名（主题）投递给每个已订阅的消费组，各组一份副本；无人订阅的主题丢弃
    /// </summary>
    public virtual void Send(TransportMessage message)
    {
        var topic = message.GetName();
        string[] groups;
        lock (_lock)
        {
            DeclareKnownSubscribers();
            groups = _bindings.TryGetValue(topic, out var bound) ? bound.ToArray() : Array.Empty<string>();
        }
        var body = message.Body.ToArray();
        foreach (var group in groups)
        {
            var headers = new Dictionary<string, string?>(message.Headers)
            {
                [DotNetCore.CAP.Messages.Headers.Group] = group
            };
            if (!GetQueue(group).Writer.TryWrite(new TransportMessage(headers, body)))
            {
                throw new PublisherSentFailedException($"In-memory queue of group '{group}' is closed.");
            }
        }
    }

    /// <summary>
    /// 被拒绝的消息在 <see cref="RequeueDelay"/> 后重新进入该组队列
    /// </summary>
    public virtual void Requeue(string group, TransportMessage message)
    {
        var queue = GetQueue(group);
        _ = Task.Delay(RequeueDelay).ContinueWith(_ => queue.Writer.TryWrite(message), TaskScheduler.Default);
    }

    /// <summary>
    /// 是否已有 CAP 消费者在读取该主题（CAP 启动完成的信号：存储已建表、发送端已启动；测试可据此等待）
    /// </summary>
    public virtual bool HasSubscriber(string topic)
    {
        lock (_lock)
        {
            return _listening.Contains(topic);
        }
    }

    // 按 CAP 发现的订阅者（主题、消费组）预先建立绑定，只做一次；在 _lock 内调用
    private void DeclareKnownSubscribers()
    {
        if (_declared)
        {
            return;
        }
        _declared = true;
        var selector = _serviceProvider.GetService(typeof(IConsumerServiceSelector)) as IConsumerServiceSelector;
        if (selector == null)
        {
            return;
        }
        IReadOnlyList<ConsumerExecutorDescriptor> descriptors;
        try
        {
            descriptors = selector.SelectCandidates();
        }
        catch (Exception)
        {
            // 发现失败时只按消费者的实际订阅投递
            return;
        }
        foreach (var descriptor in descriptors)
        {
            Bind(descriptor.TopicName, descriptor.Attribute.Group);
            GetQueue(descriptor.Attribute.Group);
        }
    }

    private void Bind(string topic, string group)
    {
        if (!_bindings.TryGetValue(topic, out var groups))
        {
            _bindings[topic] = groups = new HashSet<string>(StringComparer.Ordinal);
        }
        groups.Add(group);
    }

    private Channel<TransportMessage> GetQueue(string group) =>
        _queues.GetOrAdd(group, _ => Channel.CreateUnbounded<TransportMessage>(new UnboundedChannelOptions
        {
            SingleReader = false,
            SingleWriter = false
        }));
}

/// <summary>
/// CAP 发送端：写入进程内队列
/// </summary>
public class InMemoryTransport : ITransport
{
    private readonly InMemoryMessageQueue _queue;

    public InMemoryTransport(InMemoryMessageQueue queue)
    {
        _queue = queue;
    }

    /// <summary>
    /// 代理地址
    /// </summary>
    public virtual BrokerAddress BrokerAddress => InMemoryMessageQueue.Address;

    /// <summary>
    /// 发送消息
    /// </summary>
    public virtual Task<OperateResult> SendAsync(TransportMessage message)
    {
        try
        {
            _queue.Send(message);
            return Task.FromResult(OperateResult.Success);
        }
        catch (Exception ex)
        {
            var wrapped = ex as PublisherSentFailedException ?? new PublisherSentFailedException(ex.Message, ex);
            return Task.FromResult(OperateResult.Failed(wrapped));
        }
    }
}
