/*
 * Converts a time to whole seconds since the Unix epoch in UTC, rounded to the nearest second.
 */
using System;

namespace dalmera.Bancos.Bradesco.Helpers
{
    public abstract class UnixEpochHelper
    {
        public static DateTime Value { get; } = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private UnixEpochHelper() { }

        public static long GetSecondsSince(DateTimeOffset time) => (long)Math.Round((time - Value).TotalSeconds);
        /// <summary>
        /// A DateTime of Kind Local or Unspecified is read as local time before subtracting.
        /// </summary>
        public static long GetSecondsSince(DateTime time) => GetSecondsSince(new DateTimeOffset(time));
    }
}
