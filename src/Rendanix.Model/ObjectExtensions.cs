/*
 * Gives any value three helpers. HasVal and IsEmpty decide from the value's runtime type whether
 * it counts as present. ToMD5 hashes a JSON form whose properties are sorted by name, so equal
 * content gives the same lowercase hex digest whatever the declaration order. Clone makes a deep
 * copy by a JSON round trip. Both JSON paths ignore reference loops, so a cyclic graph is cut
 * instead of throwing.
 */
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Rendanix.Model;

/// <summary>
/// 对象扩展方法
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// 是否有值：非 null、非空白字符串、非零数值、非空集合
    /// </summary>
    public static bool HasVal<T>(this T? value)
    {
        // Case order matters: a string is also IEnumerable, so the string case must come first or
        // "  " would count as having a value because it has characters.
        switch (value)
        {
            case null:
                return false;
            case string s:
                return !string.IsNullOrWhiteSpace(s);
            case IEnumerable e:
                // Only the first element is fetched. An empty list gives false, and a list holding
                // a single null gives true.
                return e.GetEnumerator().MoveNext();
            case float or double:
                // 0.0 and -0.0 give false, while NaN gives true because NaN != 0.
                return Convert.ToDouble(value) != 0;
            case sbyte or byte or short or ushort or int or uint or long or ulong or decimal:
                // Decimal holds every listed integer type exactly, ulong.MaxValue included, so the
                // comparison cannot overflow.
                return Convert.ToDecimal(value) != 0;
            default:
                // Every other type counts as present, so HasVal(false), a default DateTime and an
                // enum whose value is 0 all give true.
                return true;
        }
    }

    /// <summary>
    /// 是否为空（与 <see cref="HasVal{T}(T)"/> 相反）
    /// </summary>
    public static bool IsEmpty<T>(this T? value) => !value.HasVal();

    /// <summary>
    /// 计算对象内容的 MD5（忽略标记了 <see cref="OrderIgnoreAttribute"/> 的记账字段），相同数据得到相同结果
    /// </summary>
    public static string ToMD5<T>(this T value)
    {
        // The fixed seven-digit fraction keeps tick precision. Kind and offset are not written, so
        // the same wall-clock time in different kinds hashes the same.
        var json = JsonConvert.SerializeObject(value, Md5Settings);
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(json)));
    }

    /// <summary>
    /// 深拷贝
    /// </summary>
    public static T Clone<T>(this T value)
        => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, CloneSettings), CloneSettings)!;

    /// <summary>
    /// A property that points back to an ancestor is left out of the copy and keeps its default
    /// value there.
    /// </summary>
    private static readonly JsonSerializerSettings CloneSettings = new() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

    private static readonly JsonSerializerSettings Md5Settings = new()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        ContractResolver = new OrderedContractResolver(),
        DateFormatString = "yyyy-MM-dd HH:mm:ss.fffffff",
    };

    /// <summary>
    /// 按名称排序并去掉 OrderIgnore 属性的契约解析器
    /// </summary>
    private class OrderedContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Properties carrying OrderIgnore are dropped. The ordinal sort puts uppercase first, so
        /// Name, age and Age come out as Age, Name, age.
        /// </summary>
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            => base.CreateProperties(type, memberSerialization)
                .Where(p => p.AttributeProvider?.GetAttributes(typeof(OrderIgnoreAttribute), true).Count is null or 0)
                .OrderBy(p => p.PropertyName, StringComparer.Ordinal)
                .ToList();
    }
}
