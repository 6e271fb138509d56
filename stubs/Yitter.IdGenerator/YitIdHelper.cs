// Stand-in for the Yitter.IdGenerator package (not served): YitIdHelper.NextId(), a time-ordered unique 64-bit id.
namespace Yitter.IdGenerator;

/// <summary>
/// 雪花 Id 生成器：毫秒时间戳左移 12 位加序号，线程安全，单调递增
/// </summary>
public static class YitIdHelper
{
    private static readonly object _lock = new();
    private static long _last;

    /// <summary>
    /// 下一个 Id
    /// </summary>
    public static long NextId()
    {
        lock (_lock)
        {
            var id = (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1577836800000L) << 12;
            _last = id > _last ? id : _last + 1;
            return _last;
        }
    }
}
