using System;
using System.Diagnostics;

namespace BeeperSync.Workers
{
	/// <summary>
	/// Local time with sub-millisecond steps: DateTime.Now taken once, plus a Stopwatch.
	/// </summary>
	static class HighResClock
	{
		private static readonly DateTime s_Start = DateTime.Now;
		private static readonly Stopwatch s_Watch = Stopwatch.StartNew();

		public static DateTime Now
		{
			get { return s_Start.AddTicks( s_Watch.Elapsed.Ticks ); }
		}
	}
}
