/*
 * Checks 18-character resident ID numbers. The first 17 characters must be digits, characters 7 to
 * 14 must form a real yyyyMMdd date, and the last must equal the check character derived from a
 * weighted digit sum.
 */
using System.Globalization;

namespace Rendanix.Model;

/// <summary>
/// 居民身份证号扩展方法
/// </summary>
public static class IdCardExtensions
{
    private static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
    private const string CheckCodes = "10X98765432";

    /// <summary>
    /// 校验 18 位居民身份证号（出生日期与校验码）
    /// </summary>
    public static bool ValidateIdCard(this string? idCard)
    {
        if (idCard is null || idCard.Length != 18 || !idCard[..17].All(char.IsAsciiDigit))
            return false;
        if (!DateTime.TryParseExact(idCard.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            return false;
        // The sum mod 11 indexes CheckCodes, so a remainder of 2 requires 'X'; lowercase 'x' also
        // passes.
        var sum = Weights.Select((weight, i) => weight * (idCard[i] - '0')).Sum();
        return char.ToUpperInvariant(idCard[17]) == CheckCodes[sum % 11];
    }

    /// <summary>
    /// 从 18 位居民身份证号读取出生日期
    /// </summary>
    public static DateTime IdCardToBirthday(this string idCard)
        => DateTime.ParseExact(idCard.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
}
