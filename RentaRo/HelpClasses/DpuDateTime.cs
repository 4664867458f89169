using System;

namespace RentaRo.HelpClasses
{
	// Times are kept in UTC. The database hands back times without a kind and stores whole milliseconds.
	public static class DpuDateTime
	{
		public static void MarkAsUtc(ref DateTime dt)
		{
			dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
		}

		// A time without a kind is taken as UTC already; a local time is converted.
		public static DateTime EnsureDateTimeUniversal(DateTime dt)
		{
			return dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : DateTime.SpecifyKind(dt, DateTimeKind.Utc);
		}

		// The form a time is stored and compared in: UTC, cut to whole milliseconds.
		public static DateTime DBDateTime(DateTime dt)
		{
			dt = EnsureDateTimeUniversal(dt);
			return new DateTime(dt.Ticks - dt.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
		}
	}
}
