// Stand-in for a CAP message-queue transport (the broker): delivers messages in-process, no broker is served here.
using System;
using DotNetCore.CAP;
using DotNetCore.CAP.InMemoryQueue;
using DotNetCore.CAP.Transport;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace DotNetCore.CAP.InMemoryQueue
{
    /// <summary>
    /// 向 CAP 注册进程内传输
    /// </summary>
    public class InMemoryQueueCapOptionsExtension : ICapOptionsExtension
    {
        /// <summary>
        /// 注册服务
        /// </summary>
        public virtual void AddServices(IServiceCollection services)
        {
            services.AddSingleton(new CapMessageQueueMakerService("InMemory"));
            services.TryAddSingleton<InMemoryMessageQueue>();
            services.TryAddSingleton<ITransport, InMemoryTransport>();
            services.TryAddSingleton<IConsumerClientFactory, InMemoryConsumerClientFactory>();
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// CAP 进程内传输的配置扩展
    /// </summary>
    public static class InMemoryQueueCapOptionsExtensions
    {
        /// <summary>
        /// 使用进程内消息队列作为 CAP 的传输
        /// </summary>
        public static CapOptions UseInMemoryMessageQueue(this CapOptions options)
        {
            ArgumentNullException.ThrowIfNull(options);
            options.RegisterExtension(new InMemoryQueueCapOptionsExtension());
            return options;
        }
    }
}
