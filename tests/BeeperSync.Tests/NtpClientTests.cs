/*
 * Checks NtpClient against a local server, and checks Apply with fixed timestamps. SetClock first
 * seeds every shared clock field with a known value, so each test can tell which fields a call
 * changed and which it left alone.
 */
using System;
using BeeperSync.Workers;
using Xunit;

namespace BeeperSync.Tests
{
	/// <summary>
	/// Run through stubs/run: chronyd answers on 127.0.0.1.
	/// </summary>
	public class NtpClientTests
	{
		static void SetClock( int offset )
		{
			Constants.LocalClockOffset = offset;
			Constants.s_NewLocalClockOffset = offset;
			Constants.s_NewRoundtripDelay = offset;
			Constants.s_HasNewOffset = false;
		}

		[Fact]
		public void ChronydSetsTheFirstOffsetAtOnceAndLaterOnesPending()
		{
			Constants.NTP_SERVER = "127.0.0.1";
			// 5000 is far from the near-zero offset a local server gives, so the range check below
			// proves the value was overwritten.
			SetClock( 5000 );
			NtpClient ntp = new NtpClient();
			Assert.Null( ntp.Synchronise() );
			Assert.InRange( Constants.LocalClockOffset, -5, 5 );
			Assert.InRange( Constants.s_NewRoundtripDelay, 0, 50 );
			Assert.False( Constants.s_HasNewOffset );

			int first = Constants.LocalClockOffset;
			// Seeded again, so the second answer is seen to rewrite the delay.
			Constants.s_NewRoundtripDelay = 5000;
			Assert.Null( ntp.Synchronise() );
			// The same client already holds an offset, so this one waits as pending and
			// LocalClockOffset stays at first.
			Assert.True( Constants.s_HasNewOffset );
			Assert.InRange( Constants.s_NewLocalClockOffset, -5, 5 );
			Assert.InRange( Constants.s_NewRoundtripDelay, 0, 50 );
			Assert.Equal( first, Constants.LocalClockOffset );
		}

		[Fact]
		public void OffsetAndDelayComeFromTheFourTimestamps()
		{
			SetClock( 0 );
			DateTime t1 = new DateTime( 2026, 12, 18, 12, 0, 0, DateTimeKind.Utc );
			// With T1=0, T2=60, T3=61 and T4=41 ms, the offset is ((60-0)+(61-41))/2 = 40 and the
			// delay is (41-0)-(61-60) = 40; a fresh client writes the offset straight into
			// LocalClockOffset.
			new NtpClient().Apply( t1, t1.AddMilliseconds( 60 ), t1.AddMilliseconds( 61 ), t1.AddMilliseconds( 41 ) );
			Assert.Equal( 40, Constants.LocalClockOffset );
			Assert.Equal( 40, Constants.s_NewRoundtripDelay );
		}

		[Fact]
		public void UnknownOrEmptyServerLeavesTheClockAndSaysWhy()
		{
			SetClock( 7 );
			Constants.NTP_SERVER = "no-such-host.invalid";
			// The name cannot be resolved, so the SocketException is reported after the server
			// name.
			Assert.StartsWith( "no-such-host.invalid: ", new NtpClient().Synchronise() );
			Constants.NTP_SERVER = "";
			Assert.Equal( "no server set", new NtpClient().Synchronise() );
			Assert.Equal( new[] { 7, 7, 7 }, new[] { Constants.LocalClockOffset, Constants.s_NewLocalClockOffset, Constants.s_NewRoundtripDelay } );
			Assert.False( Constants.s_HasNewOffset );
		}
	}
}
