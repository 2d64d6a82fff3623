using System;

namespace SelriTor.Utility
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Rounds down to a whole multiple of the minutes, e.g. 10:20 with 15 gives 10:15.
        /// </summary>
        public static DateTime RoundDownToMinutes(this DateTime dt, int minutes)
        {
            var ticks = TimeSpan.FromMinutes(minutes).Ticks;
            return new DateTime(dt.Ticks - dt.Ticks % ticks, dt.Kind);
        }

        /// <summary>
        /// Rounds up to a whole multiple of the minutes, e.g. 10:20 with 60 gives 11:00. A time
        /// already on a multiple stays as it is.
        /// </summary>
        public static DateTime RoundUpToMinutes(this DateTime dt, int minutes)
        {
            var ticks = TimeSpan.FromMinutes(minutes).Ticks;
            var rest = dt.Ticks % ticks;
            return rest == 0 ? dt : new DateTime(dt.Ticks - rest + ticks, dt.Kind);
        }
    }
}
