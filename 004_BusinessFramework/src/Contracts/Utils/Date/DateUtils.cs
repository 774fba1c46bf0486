/*
 * Computes month-end timestamps at 23:59:59 on a month's last day, either for a given month or
 * relative to the current local time. The "effective" month end is the current month's end when
 * today is the last day of the month, and the previous month's end otherwise. The previous
 * effective month end is one month before that.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Date
{
    public static class DateUtils
    {
        public static DateTime GetEOM(DateTime date)
        {
            return GetEOM((Month) (byte) date.Month, date.Year);
        }

        public static DateTime GetEOM(Month Month, int Year)
        {
            // Month is cast to its number, and DaysInMonth accounts for leap years, so February of
            // a leap year ends on the 29th at 23:59:59.
            return new DateTime(Year, (byte)Month, DateTime.DaysInMonth(Year, (byte)Month), 23, 59, 59);
        }

        public static bool IsEOM(DateTime date)
        {
            // Only the calendar day is compared, so any time on the last day counts.
            return GetEOM((Month) (byte) date.Month, date.Year).Date == date.Date;
        }

        public static bool IsEOM()
        {
            return IsEOM(DateTime.Now);
        }

        public static DateTime GetPreviousEOM(Month Month, int Year)
        {
            var month = new DateTime(Year, (byte)Month, 1, 0, 0, 0);
            // One second before the first of the month falls at 23:59:59 on the previous month's
            // last day, and this crosses year boundaries too.
            return month.AddSeconds(-1);
        }

        //возвращает конец прошлого месяца
        public static DateTime GetPreviousEOM()
        {
            var today = DateTime.Now;
            return GetPreviousEOM((Month) (byte) today.Month, today.Year);
        }

        //возвращает конец текущего месяца
        public static DateTime GetEOM()
        {
            var today = DateTime.Now;
            return GetEOM((Month) (byte) today.Month, today.Year);
        }

        //возвращает конец прошлого месяца, если сейчас не конец месяца
        public static DateTime GetEffectiveEOM()
        {
            if (!IsEOM())
            {
                return GetPreviousEOM();
            }
            else
            {
                return GetEOM();
            }
        }

        //возвращает конец предыдущего месяца
        public static DateTime GetPreviousEffectiveEOM()
        {
            var today = DateTime.Now;
            DateTime effectivePreviousMonth;
            // On a month's last day this returns the previous month's end. On any other day it
            // returns the end of the month two back, for example January's end in mid-March.
            if (IsEOM())
            {
                effectivePreviousMonth = today.AddMonths(-1);
            }
            else
            {
                effectivePreviousMonth = today.AddMonths(-2);
            }
            return GetEOM((Month) (byte) effectivePreviousMonth.Month, effectivePreviousMonth.Year);
        }
    }
}
