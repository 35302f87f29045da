using System;
using BeeperSync.Properties;

namespace BeeperSync.Workers
{
	/// <summary>
	/// The user's settings, loaded from Settings.Default and written back by Save, the port levels
	/// and pulse length, and the clock state the pulse thread applies.
	/// </summary>
	static class Constants
	{
		public const int HI_VALUE = 255;				///<idle level of the sync port
		public const int LO_VALUE = 0;					///<pulse level of the sync port
		public const int PULSE_DURATION = 100;			///<pulse length in ms

		public static int PROCESS_PRIORITY = Settings.Default.PROCESS_PRIORITY;
		public static int INTERNET_CONN_TYPE = Settings.Default.INTERNET_CONN_TYPE;
		public static int ADJUST_FOR_SPEED = Settings.Default.ADJUST_FOR_SPEED;
		public static int DOWNLOAD_SPEED = Settings.Default.DOWNLOAD_SPEED;
		public static int UPLOAD_SPEED = Settings.Default.UPLOAD_SPEED;
		public static string NTP_SERVER = Settings.Default.NTP_SERVER;

		public static int LocalClockOffset = 0;			///<ms added to local time
		public static int s_NewLocalClockOffset = 0;	///<offset waiting to be applied
		public static int s_NewRoundtripDelay = 0;		///<ms
		public static int s_PrecisionAverage = 0;		///<ms
		public static bool s_HasNewOffset = false;

		public static void Save()
		{
			Settings.Default.PROCESS_PRIORITY = PROCESS_PRIORITY;
			Settings.Default.INTERNET_CONN_TYPE = INTERNET_CONN_TYPE;
			Settings.Default.ADJUST_FOR_SPEED = ADJUST_FOR_SPEED;
			Settings.Default.DOWNLOAD_SPEED = DOWNLOAD_SPEED;
			Settings.Default.UPLOAD_SPEED = UPLOAD_SPEED;
			Settings.Default.NTP_SERVER = NTP_SERVER;
			Settings.Default.Save();
		}
	}
}
