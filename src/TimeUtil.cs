using System;

namespace Briletro
{
	/// <summary>
	/// Time conversions between UTC ticks from the server and the device's local time.
	/// </summary>
	public static class TimeUtil
	{
		/// <summary>Seconds since 1970-01-01 UTC as a UTC DateTime.</summary>
		public static DateTime UnixTime2DateTime(int unixTime)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixTime).UtcDateTime;
		}

		/// <summary>Ticks to add to a UTC time to get the local time at the given moment.</summary>
		public static long GetUtcTimeOffset(DateTime now)
		{
			return TimeZoneInfo.Local.GetUtcOffset(now).Ticks;
		}

		/// <summary>UTC ticks plus the offset from GetUtcTimeOffset, as a local DateTime.</summary>
		public static DateTime UtcTime2LocalTime(long utcTicks, long offset)
		{
			return new DateTime(utcTicks + offset, DateTimeKind.Local);
		}

		/// <summary>The inverse of UtcTime2LocalTime: local ticks back to UTC ticks.</summary>
		public static long LocalTime2UtcTime(long localTicks, long offset)
		{
			return localTicks - offset;
		}

		/// <summary>True when the two times fall on different calendar days (time of day ignored).</summary>
		public static bool IsDiffDate(DateTime a, DateTime b)
		{
			return a.Date != b.Date;
		}
	}
}
