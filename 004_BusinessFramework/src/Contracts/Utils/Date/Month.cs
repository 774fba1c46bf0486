/*
 * Month names for the values 1 to 12, stored in one byte; zero names no month.
 */
namespace BusinessFramework.Contracts.Utils.Date
{
    /// <summary>
    /// Months numbered as DateTime.Month (1-12).
    /// </summary>
    public enum Month : byte
    {
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}
