/*
 * Builds date strings relative to the current local time, or reformats given date strings, parsing
 * with the ko-KR culture.
 */
namespace RenroLor.Building.BriteVo.common
{
    using System;
    using System.Globalization;

    public class DateFormat
    {
        public static string Day(int day)
        {
            return DateTime.Now.AddDays(day).ToString("yyyyMMdd");
        }

        public static string FormatDateTime(string date, string oldFormat, string newFormat)
        {
            return DateTime.ParseExact(date, oldFormat, new CultureInfo("ko-KR")).ToString(newFormat, DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Parsing "yyyyMM" sets Day to 1, so this steps to the next month's first day and back one
        /// day; for example, "202402" becomes 2024-03-01, then 2024-02-29, giving "20240229".
        /// </summary>
        public static string LastDay(string dateSTR)
        {
            DateTime time = DateTime.ParseExact(dateSTR, "yyyyMM", new CultureInfo("ko-KR"));
            return time.AddMonths(1).AddDays(-time.Day).ToString("yyyyMMdd", DateTimeFormatInfo.InvariantInfo);
        }

        public static string Month(int mon)
        {
            return DateTime.Now.AddMonths(mon).ToString("yyyyMM");
        }

        /// <summary>
        /// Despite shifting by years, the output is a full timestamp down to milliseconds.
        /// </summary>
        public static string Year(int year)
        {
            return DateTime.Now.AddYears(year).ToString("yyyyMMddHHmmssfff");
        }

        public static string CurrentDateTime(string str)
        {
            return DateTime.Now.ToString(str, DateTimeFormatInfo.InvariantInfo);
        }
    }
}
