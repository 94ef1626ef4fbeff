using System;

namespace CineBot.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// The given time converted to the zone named by its system id.
        /// </summary>
        public static DateTime GetDateTime(DateTime dateTime, string timeZoneId)
        {
            return TimeZoneInfo.ConvertTime(dateTime, TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
