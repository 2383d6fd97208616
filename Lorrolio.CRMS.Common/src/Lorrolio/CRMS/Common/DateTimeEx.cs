/*
 * Static date helpers keyed by DateInterval: DateDiff and DateAdd switch on the interval, with
 * DateDiff's quarter case calling Quarter, while other methods snap a date to the bounds of its
 * week, month or year or map a preset code to a future date. Month and year bounds are built by
 * formatting the year and month into text and parsing it back, so those results fall at midnight
 * and the parse follows the current culture. No state is shared between calls.
 */
using System;

namespace Lorrolio.CRMS.Common
{
    public sealed class DateTimeEx
    {
        /// <summary>
        /// SQL 中日期时间字面量的格式
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// SQL 中一天起始 (零时) 的日期时间字面量的格式
        /// </summary>
        public const string DATETIME_TimeStar = "yyyy-MM-dd 00:00:00";

        /// <summary>
        /// SQL 中日期字面量的格式
        /// </summary>
        public const string DATETIME_SHORT_FORMART = "yyyy-MM-dd";

        public DateTimeEx()
        {
        }

        /// <summary>
        /// 获取时间间隔部分的名称
        /// </summary>
        /// <param name="Interval"></param>
        /// <returns></returns>
        public static string GetDateIntervalName(DateInterval Interval)
        {
            // Values outside the eight cases return the empty string; WeekOfYear and DayOfYear are
            // aliases of Week and Day, so they get those labels.
            string type = string.Empty;

            switch (Interval)
            {
                case DateInterval.Second:
                    type = "秒";
                    break;
                case DateInterval.Minute:
                    type = "分";
                    break;
                case DateInterval.Hour:
                    type = "小时";
                    break;
                case DateInterval.Day:
                    type = "天";
                    break;
                case DateInterval.Week:
                    type = "周";
                    break;
                case DateInterval.Month:
                    type = "月";
                    break;
                case DateInterval.Quarter:
                    type = "季";
                    break;
                case DateInterval.Year:
                    type = "年";
                    break;
            }
            return type;
        }

        /// <summary>
        /// 求两个时间的差值
        /// </summary>
        /// <param name="Interval">时间间隔数据</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns>long</returns>
        public static long DateDiff(DateInterval Interval, DateTime StartDate, DateTime EndDate)
        {
            long lngDateDiffValue = 0;
            // Only the Second to Week cases use this span; its sign follows argument order, so an
            // EndDate before StartDate gives negative results.
            System.TimeSpan TS = new System.TimeSpan(EndDate.Ticks - StartDate.Ticks);
            switch (Interval)
            {
                case DateInterval.Second:
                    // The casts truncate toward zero: 90 seconds asked in minutes gives 1, and -90
                    // seconds gives -1.
                    lngDateDiffValue = (long)TS.TotalSeconds;
                    break;
                case DateInterval.Minute:
                    lngDateDiffValue = (long)TS.TotalMinutes;
                    break;
                case DateInterval.Hour:
                    lngDateDiffValue = (long)TS.TotalHours;
                    break;
                case DateInterval.Day:
                    lngDateDiffValue = (long)TS.Days;
                    break;
                case DateInterval.Week:
                    // Whole weeks by integer division of whole days: 13 days gives 1, 14 gives 2.
                    lngDateDiffValue = (long)(TS.Days / 7);
                    break;
                case DateInterval.Month:
                    // Counts calendar month boundaries and ignores day and time: a start in
                    // November and an end in the following February gives 1 * 12 + (2 - 11) = 3,
                    // even when the span is shorter than three full months.
                    lngDateDiffValue = (long)(EndDate.Year - StartDate.Year) * 12 + (EndDate.Month - StartDate.Month);
                    break;
                case DateInterval.Quarter:
                    // The same idea with quarter numbers: November (quarter 4) to the next
                    // February (quarter 1) gives 1 * 4 + (1 - 4) = 1.
                    lngDateDiffValue = (long)(EndDate.Year - StartDate.Year) * 4 + (Quarter(EndDate) - Quarter(StartDate));
                    break;
                case DateInterval.Year:
                    // Only the year numbers are compared, so the last day of one year and the
                    // first of the next differ by 1.
                    lngDateDiffValue = EndDate.Year - StartDate.Year;
                    break;
            }
            return (lngDateDiffValue);
        }

        /// <summary>
        /// Second to Week accept fractional amounts; Month, Quarter and Year need whole numbers, so
        /// Convert.ToInt32 rounds to the nearest integer with halves going to the even one: 1.5
        /// months adds 2, 2.5 adds 2.
        /// </summary>
        public static DateTime DateAdd(DateInterval Interval, DateTime tDate, double value)
        {
            switch (Interval)
            {
                case DateInterval.Second:
                    tDate = tDate.AddSeconds(value);
                    break;
                case DateInterval.Minute:
                    tDate = tDate.AddMinutes(value);
                    break;
                case DateInterval.Hour:
                    tDate = tDate.AddHours(value);
                    break;
                case DateInterval.Day:
                    tDate = tDate.AddDays(value);
                    break;
                case DateInterval.Week:
                    tDate = tDate.AddDays(value * 7);
                    break;
                case DateInterval.Month:
                    tDate = tDate.AddMonths(Convert.ToInt32(value));
                    break;
                case DateInterval.Quarter:
                    // A quarter is three months, multiplied before rounding: 0.5 quarter is 1.5,
                    // which rounds to 2 months.
                    tDate = tDate.AddMonths(Convert.ToInt32(value * 3));
                    break;
                case DateInterval.Year:
                    tDate = tDate.AddYears(Convert.ToInt32(value));
                    break;
            }
            return tDate;
        }

        /// <summary>
        /// 判断是否为合法的时间字符串
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns>bool</returns>
        public static bool IsDate(string strDate)
        {
            // DateTime.Parse follows the current culture, so the same text can pass on one server
            // and fail on another; a null string throws and the catch also turns that into false.
            try
            {
                DateTime t = DateTime.Parse(strDate);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 获取月未时间
        /// </summary>
        /// <param name="tDate"></param>
        /// <returns>DateTime</returns>
        public static DateTime GetEndofMonthDate(DateTime tDate)
        {
            // Stepping forward a month and then back one day from that month's first gives the
            // last day of the original month whatever its length: a December date moves to January
            // of the next year, and one day before its first is December 31. The result is
            // midnight.
            tDate = tDate.AddMonths(1);
            return Convert.ToDateTime(tDate.Year.ToString() + "-" + tDate.Month.ToString() + "-01").AddDays(-1);
        }

        /// <summary>
        /// 获取指定月的第一天
        /// </summary>
        /// <param name="tDate"></param>
        /// <returns>DateTime</returns>
        public static DateTime GetFirstofMonthDate(DateTime tDate)
        {
            // Rebuilding from year and month drops the day and the time, and the text is parsed
            // with the current culture.
            return Convert.ToDateTime(tDate.Year.ToString() + "-" + tDate.Month.ToString() + "-01");
        }

        /// <summary>
        /// 取指定日期的season
        /// </summary>
        /// <param name="tDate"></param>
        /// <returns></returns>
        public static int Quarter(DateTime tDate)
        {
            // Months 10 to 12 reach the default; DateTime.Month is always 1 to 12, so no other
            // value arrives.
            switch (tDate.Month)
            {
                case 1:
                case 2:
                case 3:
                    return 1;
                case 4:
                case 5:
                case 6:
                    return 2;
                case 7:
                case 8:
                case 9:
                    return 3;
                default:
                    return 4;
            }
        }

        /// <summary>
        /// 获取指定日期斜在的星期的第一天
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetFristDateOfWeek(DateTime date)
        {
            // Weeks run Sunday to Saturday here: each weekday steps back by its distance from
            // Sunday, so a Wednesday goes back 3 days, and a Sunday is returned as is. The time of
            // day is kept.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    date = date.AddDays(-1);
                    break;

                case DayOfWeek.Tuesday:
                    date = date.AddDays(-2);
                    break;
                case DayOfWeek.Wednesday:
                    date = date.AddDays(-3);
                    break;
                case DayOfWeek.Thursday:
                    date = date.AddDays(-4);
                    break;
                case DayOfWeek.Friday:
                    date = date.AddDays(-5);
                    break;
                case DayOfWeek.Saturday:
                    date = date.AddDays(-6);
                    break;
                case DayOfWeek.Sunday:
                    break;
            }
            return date;

        }

        /// <summary>
        /// 获取指定日期斜在的星期的最后一天
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetLastDateOfWeek(DateTime date)
        {
            // The matching Saturday of that week: Sunday adds 6, Thursday adds 2, and Saturday
            // stays. The time of day is kept.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    date = date.AddDays(5);
                    break;
                case DayOfWeek.Tuesday:
                    date = date.AddDays(4);
                    break;
                case DayOfWeek.Wednesday:
                    date = date.AddDays(3);
                    break;
                case DayOfWeek.Thursday:
                    date = date.AddDays(2);
                    break;
                case DayOfWeek.Friday:
                    date = date.AddDays(1);
                    break;
                case DayOfWeek.Saturday:
                    break;
                case DayOfWeek.Sunday:
                    date = date.AddDays(6);
                    break;
            }
            return date;

        }

        /// <summary>
        /// 获取指定日期的那年的第一天
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetFirstDateOfYear(DateTime date)
        {
            return DateTime.Parse(date.Year.ToString() + "-01-01");

        }

        /// <summary>
        /// 获取指定日期的那年的最后一天
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime GetEndDateOfYear(DateTime date)
        {
            // The result is midnight at the start of December 31, so a range ending at this value
            // leaves out later times on that day.
            return DateTime.Parse(date.Year.ToString() + "-12-31");

        }

        /// <summary>
        /// 取得多少天后日期
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DateTime getDays(int type)
        {

            int day;
            try
            {
                day = Convert.ToInt32(type);
            }
            catch
            {
                return DateTime.Now;
            }
            // Any code other than 1 to 5 hits the default and leaves this at new DateTime(), which
            // is DateTime.MinValue, so callers get that value rather than an error.
            DateTime cdate = new DateTime();
            switch (type)
            {
                case 1: //一天后
                    // Each result keeps the current local time of day because it starts from
                    // DateTime.Now.
                    cdate = DateTime.Now.AddDays(1);
                    break;
                case 2://三天后
                    cdate = DateTime.Now.AddDays(3);
                    break;
                case 3://一周后
                    cdate = DateTime.Now.AddDays(7);
                    break;
                case 4://一月后
                    cdate = DateTime.Now.AddMonths(1);
                    break;
                case 5://三月后
                    cdate = DateTime.Now.AddMonths(3);
                    break;
                default:
                    break;
            }
            return cdate;

        }

    }
}
