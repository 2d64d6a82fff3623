using System;
using System.Collections.Generic;
using System.Linq;

namespace SelriTor.Utility
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Every day of the month of the given date, at midnight.
        /// </summary>
        public static IEnumerable<DateTime> GetAllDaysInMonth(DateTime month)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            return Enumerable.Range(0, DateTime.DaysInMonth(month.Year, month.Month)).Select(day => first.AddDays(day));
        }

        /// <summary>
        /// 0 to 23.
        /// </summary>
        public static IEnumerable<int> GetAllHoursInDay()
        {
            return Enumerable.Range(0, 24);
        }

        /// <summary>
        /// 0 to 59 in the given step, e.g. 0, 5, ... 55 for a step of 5.
        /// </summary>
        public static IEnumerable<int> GetAllMinuteInHour(int step)
        {
            for (int minute = 0; minute < 60; minute += step)
            {
                yield return minute;
            }
        }

        /// <summary>
        /// The times from "from" to "to", both included, in steps of the given minutes.
        /// </summary>
        public static IEnumerable<DateTime> TimesBetween(DateTime from, DateTime to, int stepMinutes)
        {
            for (var time = from; time <= to; time = time.AddMinutes(stepMinutes))
            {
                yield return time;
            }
        }
    }
}
