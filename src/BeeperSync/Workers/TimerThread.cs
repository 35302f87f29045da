/*
 * Drives a per-second sync signal: a worker thread polls a corrected clock and, once in the first
 * 500 ms of each second, posts a pulse notification and, when enabled, toggles a serial DTR line
 * or writes parallel-port values to form the pulse edges. Between 510 and 800 ms it applies a new
 * clock offset handed over through Constants. Init stops any earlier worker and port and starts
 * the thread, InitSyncPort then picks the output, and DoFinalize stops both.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;
using Shared.Notification;

namespace BeeperSync.Workers
{
	class TimerThread
	{
		static int s_Port;
		static string s_PortName;
		static int s_WaitValue;
		static int s_PulseValue;
		static int s_Duration;

		[System.Runtime.InteropServices.DllImport( "Kernel32.dll" )]
		public static extern bool Beep( UInt32 frequency, UInt32 duration );

		public static bool s_LPTSync = false;					///<if generate pulse signal output from LPT port output		
		public static bool s_Acucheck = false;					///<if use to receive signal for test                            
		/// <summary>
		/// The loop treats 0 as a pulse at second 0 of each minute, 1 as every tenth second, and
		/// any other value as every second.
		/// </summary>
		public static int s_LPTPulseType = 1;				///<pulse period type(1s,10s,12h)                                
		public static bool s_LeadingEdge = false;				///<if output rising edge pulse, else falling edge pulse         

		private static Thread s_TimerThread = null;
		private static bool s_QuitThread = false;
		private static SerialPort s_SerialPort = null;

		public static void Init()
		{
			// Init drops any open serial port, so InitSyncPort must follow Init for serial output
			// to take effect.
			if ( s_SerialPort != null && s_SerialPort.IsOpen ) {
				s_SerialPort.Close();
			}
			s_SerialPort = null;

			s_WaitValue = Constants.HI_VALUE;
			s_PulseValue = Constants.LO_VALUE;
			s_Duration = Constants.PULSE_DURATION;

			// Stops a worker left by an earlier Init before the new one starts.
			DoFinalize();					//finalizing unfinish work

			s_QuitThread = false;

			s_TimerThread = new Thread( new ParameterizedThreadStart( TimerThreadExecute ) );
			if ( Constants.PROCESS_PRIORITY == 3 ) {
				s_TimerThread.Priority = ThreadPriority.Highest;
			}
			else if ( Constants.PROCESS_PRIORITY == 2 ) {
				s_TimerThread.Priority = ThreadPriority.AboveNormal;
			}
			else if ( Constants.PROCESS_PRIORITY == 1 ) {
				s_TimerThread.Priority = ThreadPriority.Normal;
			}
			s_TimerThread.Start();
		}

		private static TimerThread m_Instance = new TimerThread();
		
		public static void InitSyncPort( int port, string portName )
		{
			s_Port = port;

			s_PortName = portName;

			// COM names use DTR high as the idle level at 9600 baud; other names use the
			// parallel-port address, and the idle value is written only when PortAccess reports
			// the ports usable.
			if ( s_PortName.StartsWith( "COM" ) ) {
				s_SerialPort = new SerialPort( s_PortName, 9600 );
				s_SerialPort.DtrEnable = true;
				s_SerialPort.Open();
			}
			else {
				s_SerialPort = null;
				if(PortAccess.LPTPortsOK) {
					PortAccess.Output( s_Port, s_WaitValue );
				}
			}
		}

		public static void DoFinalize()					//ending thread
		{
			if ( s_SerialPort != null && s_SerialPort.IsOpen ) {
				s_SerialPort.Close();
			}

			// The loop gets 500 ms to see the quit flag before the thread is aborted and joined
			// anyway.
			if ( s_TimerThread != null && s_TimerThread.IsAlive ) {
				s_QuitThread = true;
				Thread.Sleep( 500 );
				s_TimerThread.Abort();
				s_TimerThread.Join();
			}
		}

		// Pulse signal generation logic
		private static void TimerThreadExecute( object state )
		{
			try {
				bool tickOP = false;		          ///<flag as tick is output 
				bool PreOP = true;		          ///<flag as not output 

				bool OPlevel = false;		          ///<pulse is (0:low level / 1:high level)
				bool isLow = false;

				while ( !s_QuitThread ) {
					// Adds the offset plus a sixteenth of the round-trip delay: offset 20 ms and
					// delay 160 ms give now plus 30 ms.
					DateTime curTime = HighResClock.Now.AddMilliseconds( Constants.LocalClockOffset + Constants.s_NewRoundtripDelay / 16.0 );

					#region --Current time within the first 500ms ⇒ OUTPUT PULSE SIGNAL--
					
					// tickOP limits this branch to one pass per second, and only the 510–800 ms
					// branch clears it.
					if ( (curTime.Millisecond >= 0) && (curTime.Millisecond < 500) && (!tickOP) ) {

						if ( s_LPTPulseType == 0 ) {	// One second rising
							// Mode 0 only counts a wake-up at millisecond 40 or earlier of second
							// 0.
							OPlevel = curTime.Second == 0 && !(curTime.Millisecond > 40);
							if ( OPlevel ) {
								isLow = false;
							}
						}
						else if ( s_LPTPulseType == 1 ) { // Ten second rising
							OPlevel = (curTime.Second % 10 == 0);
						}
						else {	// 12 hour rising
							OPlevel = true;
						}
						
						// skipped on the first pass of the loop
						if ( !PreOP ) {

							// SEND PULSE
							if ( s_LPTSync ) {
								// Leading-edge mode drops the line now and restores it after
								// s_Duration below; otherwise the idle level returns here, after
								// the drop made in the previous second.
								if ( OPlevel ) {
									// start-time-pulse output
									if ( s_LeadingEdge ) {	// LO
										SetSyncSignalToPulseLevel();
										Trace.WriteLine( string.Format( "PORT: LO ({0}.{1}) a", curTime.Second, curTime.Millisecond ) );
									}
									else {			// HI
										SetSyncSignalToNormalLevel();
										Trace.WriteLine( string.Format( "PORT: HI ({0}.{1}) b", curTime.Second, curTime.Millisecond ) );
									}
								}
							}

							// send out the "pulse" message to our output stream
							NotificationManager.PostMessage( m_Instance, 1, curTime, curTime.Millisecond );

							// warn if any pulse was coming late, i.e. not within the 45th millisecond
							if ( (curTime.Millisecond + Constants.s_PrecisionAverage) > 45 ) {
								// A tick seen at 30 ms with an average precision of 20 ms totals
								// 50 and is reported.
								Trace.WriteLine( string.Format( "{0}: Pulse comming {1} ms late, which makes total UTC error of {2}", curTime.ToString( "HH:mm:ss.fff" ), curTime.Millisecond, curTime.Millisecond + Constants.s_PrecisionAverage ) );
							}

							if ( s_LPTSync ) {

								if ( OPlevel && s_LeadingEdge ) {
									
									Thread.Sleep( s_Duration );

									SetSyncSignalToNormalLevel();	// set back to high
									Trace.WriteLine( string.Format( "PORT: HI ({0}.{1}) c", curTime.Second, curTime.Millisecond ) );
								}
							}
						}
						if ( s_LPTSync ) {
							if ( !s_LeadingEdge ) {
								// Falling-edge mode drops the line s_Duration after the tick
								// before a pulse: second 59 in mode 0, once until re-armed,
								// seconds ending in 9 in mode 1, and every second in mode 2.
								bool notFirst = ((s_LPTPulseType == 0) && (curTime.Second == 59) && (!isLow));
								bool isTen = ((s_LPTPulseType == 1) && (curTime.Second % 10 == 9));
								bool is12H = (s_LPTPulseType == 2);
								if ( notFirst || isTen || is12H ) {

									Thread.Sleep( s_Duration );

									SetSyncSignalToPulseLevel();
									Trace.WriteLine( string.Format( "PORT: LO ({0}.{1}) d", curTime.Second, curTime.Millisecond ) );
									if ( s_LPTPulseType == 0 ) {
										isLow = true;
									}
								}
							}
						}

						tickOP = true;
						PreOP = false;
					}

					#endregion
					#region --between 510-800ms ⇒ offset update--
					else if ( (curTime.Millisecond > 510) && (curTime.Millisecond < 800) ) {

						if ( tickOP ) {
							tickOP = false;

							// Apply new local clock offset
							if ( Constants.s_HasNewOffset && Math.Abs( Constants.LocalClockOffset - Constants.s_NewLocalClockOffset ) < 50 ) {

								Trace.WriteLine( "OLD: " + Constants.LocalClockOffset + "; NEW: " + Constants.s_NewLocalClockOffset );

								int TimeOffsetChange = Math.Abs( Constants.LocalClockOffset - Constants.s_NewLocalClockOffset );

								Constants.LocalClockOffset = Constants.s_NewLocalClockOffset;
								Constants.s_HasNewOffset = false;

								// An eighth of the delay plus half the change, and it can only
								// raise the average: delay 80 ms and change 10 ms give 10 + 5 =
								// 15.
								int EstimatedError = (int) Math.Round( Constants.s_NewRoundtripDelay / 8.0 + 0.5 * TimeOffsetChange );
								if ( Constants.s_PrecisionAverage < EstimatedError ) {
									Constants.s_PrecisionAverage = EstimatedError;
								}
								// For a 10 ms change the loop pauses 20 ms, then 100 ms more
								// below.
								Thread.Sleep( 2 * TimeOffsetChange );
							}
							Thread.Sleep( 100 );
						}
					}
					#endregion

					Thread.Sleep( 0 );
				}
			}
			catch ( Exception ex ) {
				Trace.WriteLine( ex.GetType() + " : " + ex.Message + "\r\n\r\n" + ex.StackTrace );
			}
		}

		private static void SetSyncSignalToNormalLevel()
		{
			if ( s_SerialPort != null && s_SerialPort.IsOpen ) {
				s_SerialPort.DtrEnable = true;
			}
			else {
				PortAccess.Output( s_Port, s_WaitValue );
			}
		}

		private static void SetSyncSignalToPulseLevel()
		{
			if ( s_SerialPort != null && s_SerialPort.IsOpen ) {
				s_SerialPort.DtrEnable = false;
			}
			else {
				PortAccess.Output( s_Port, s_PulseValue );
			}
		}
	}
}
