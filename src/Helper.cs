/*
 * Gregorian leap-year rule: 2024 and 2000 qualify, 1900 does not.
 */
namespace PELDEBEX.Library.Schedule
{
    internal static class Helper
    {
        public static bool IsLeapYear(int year)
        {
            return year % 4 == 0 && year % 100 != 0 || year % 400 == 0; // 能被4整除并且不能被100整除 || 能被400整
        }
    }
}
