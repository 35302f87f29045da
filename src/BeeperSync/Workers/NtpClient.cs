using System;
using System.Net;
using System.Net.Sockets;

namespace BeeperSync.Workers
{
	/// <summary>
	/// SNTP client: each Synchronise is one exchange with Constants.NTP_SERVER, whose clock offset
	/// and roundtrip delay are handed to the pulse thread through Constants.
	/// </summary>
	class NtpClient
	{
		private const int NTP_PORT = 123;
		private const int TIMEOUT = 3000;				///<ms to wait for the answer
		private static readonly DateTime s_Epoch = new DateTime( 1900, 1, 1, 0, 0, 0, DateTimeKind.Utc );

		private bool m_HasOffset = false;				///<a first offset has been set

		/// <summary>
		/// Asks the server for its time and applies the answer. Returns null, or why it failed.
		/// </summary>
		public string Synchronise()
		{
			if ( string.IsNullOrEmpty( Constants.NTP_SERVER ) ) {
				return "no server set";
			}
			byte[] request = new byte[48];
			request[0] = 0x1B;							///<version 3, mode 3 (client)
			try {
				using ( UdpClient udp = new UdpClient() ) {
					udp.Client.ReceiveTimeout = TIMEOUT;
					udp.Connect( Constants.NTP_SERVER, NTP_PORT );
					DateTime t1 = HighResClock.Now.ToUniversalTime();
					udp.Send( request, request.Length );
					IPEndPoint server = null;
					byte[] reply = udp.Receive( ref server );
					DateTime t4 = HighResClock.Now.ToUniversalTime();
					if ( reply.Length < 48 ) {
						return Constants.NTP_SERVER + ": short answer";
					}
					Apply( t1, ReadTimestamp( reply, 32 ), ReadTimestamp( reply, 40 ), t4 );
				}
			}
			catch ( SocketException ex ) {
				return Constants.NTP_SERVER + ": " + ex.Message;
			}
			return null;
		}

		/// <summary>
		/// T1 request sent, T2 request received, T3 answer sent, T4 answer received. The first
		/// offset is set at once; later ones wait for the pulse thread, which applies only small
		/// changes.
		/// </summary>
		internal void Apply( DateTime t1, DateTime t2, DateTime t3, DateTime t4 )
		{
			int offset = (int) Math.Round( ((t2 - t1) + (t3 - t4)).TotalMilliseconds / 2 );
			Constants.s_NewRoundtripDelay = (int) Math.Round( ((t4 - t1) - (t3 - t2)).TotalMilliseconds );
			if ( m_HasOffset ) {
				Constants.s_NewLocalClockOffset = offset;
				Constants.s_HasNewOffset = true;
			}
			else {
				Constants.LocalClockOffset = offset;
				m_HasOffset = true;
			}
		}

		/// <summary>
		/// An NTP timestamp: big-endian seconds since 1900 and fraction of a second.
		/// </summary>
		private static DateTime ReadTimestamp( byte[] reply, int index )
		{
			long seconds = (uint) IPAddress.NetworkToHostOrder( BitConverter.ToInt32( reply, index ) );
			long fraction = (uint) IPAddress.NetworkToHostOrder( BitConverter.ToInt32( reply, index + 4 ) );
			return s_Epoch.AddTicks( seconds * TimeSpan.TicksPerSecond + (fraction * TimeSpan.TicksPerSecond >> 32) );
		}
	}
}
