using Furion.DependencyInjection;
using Microsoft.Extensions.Caching.Memory;

namespace Rendanix.Caching;

/// <summary>
/// 缓存服务
/// </summary>
public interface ICacheService
{
    /// <summary>
    /// 读取缓存，不存在时返回默认值
    /// </summary>
    T? Get<T>(string key);

    /// <summary>
    /// 写入缓存
    /// </summary>
    void Set<T>(string key, T value);

    /// <summary>
    /// 写入缓存，指定有效期
    /// </summary>
    void Set<T>(string key, T value, TimeSpan expiration);

    /// <summary>
    /// 移除缓存
    /// </summary>
    void Remove(string key);
}

/// <summary>
/// 基于内存缓存的缓存服务
/// </summary>
public class MemoryCacheService : ICacheService, ISingleton
{
    private readonly IMemoryCache _memoryCache;

    /// <summary>
    /// 构造函数
    /// </summary>
    public MemoryCacheService(IMemoryCache memoryCache)
    {
        _memoryCache = memoryCache;
    }

    /// <inheritdoc/>
    public T? Get<T>(string key) => _memoryCache.TryGetValue(key, out var value) && value is T result ? result : default;

    /// <inheritdoc/>
    public void Set<T>(string key, T value) => _memoryCache.Set(key, value);

    /// <inheritdoc/>
    public void Set<T>(string key, T value, TimeSpan expiration) => _memoryCache.Set(key, value, expiration);

    /// <inheritdoc/>
    public void Remove(string key) => _memoryCache.Remove(key);
}
