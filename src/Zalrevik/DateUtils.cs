using System;
using UnityEngine;
using Object = System.Object;

namespace Zalrevik {
    public static class DateUtils {

        static readonly DateTime GMTBase = new DateTime(1970, 1, 1, 0, 0, 0);       //取到毫秒

        /// <summary>
        /// 1970年1月1日 00:00:00 至今的毫秒数, It is a identical time in different time zone.
        /// </summary>
        public static long CurrentTimeMillis() {
            return (long)(DateTime.UtcNow - GMTBase).TotalMilliseconds;
        }



        /// <summary>
        /// 1970年1月1日 00:00:00 至 utcDt 的毫秒数, It is a identical time in different time zone.
        /// </summary>
        public static long GetTimeMillis(DateTime utcDt) {
            return (long)(utcDt - GMTBase).TotalMilliseconds;
        }


        public static DateTime FromTimeMillis(long timeMillis) {
            return new DateTime(GMTBase.Ticks + timeMillis * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }

        public static bool IsToday(long timeMillis) {
            return IsToday(FromTimeMillis(timeMillis).ToLocalTime());
        }

        public static bool IsToday(DateTime dt) {
            DateTime now = DateTime.Now;
            return (dt.Year == now.Year && dt.Month == now.Month && dt.Day == now.Day);
        }

        public static DateTime AddTimePart(DateTime day, string timePart, string format) {
            return DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", day, timePart), "yyyy-MM-dd " + format, null);

        }

    }

}
