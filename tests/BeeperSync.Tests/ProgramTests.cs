/*
 * Drives the settings dialog, the pulse thread and the main window as a user would, then checks
 * the saved settings, the posted pulses, the labels, the device log and the port values. Ui holds
 * the shared helpers: Pump keeps the Windows Forms message loop running on the test thread while
 * it polls, Find reaches controls by name, and DeviceLog reads the log whose length tests note
 * first so they look only at text added afterwards. WithMainWindow closes the form even when an
 * assertion fails, and closing stops the pulse thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BeeperSync.Properties;
using BeeperSync.Workers;
using Shared.Notification;
using Xunit;

namespace BeeperSync.Tests
{
	/// <summary>
	/// Run through stubs/run: the device stand-ins log to BEEPERSYNC_DEVICE_LOG.
	/// </summary>
	static class Ui
	{
		/// <summary>
		/// Returns a final check of done, so a condition met right at the deadline still counts;
		/// meanwhile DoEvents lets invokes, timers and async continuations on this thread run.
		/// </summary>
		public static bool Pump( Func<bool> done, int milliseconds = 3000 )
		{
			Stopwatch watch = Stopwatch.StartNew();
			while ( !done() && watch.ElapsedMilliseconds < milliseconds ) {
				Application.DoEvents();
				Thread.Sleep( 2 );
			}
			return done();
		}

		public static T Find<T>( Form form, string name ) where T : Control
		{
			// Searches nested controls and takes the first match; a name that is not found throws
			// instead of returning null.
			return (T) form.Controls.Find( name, true )[0];
		}

		public static string DeviceLog()
		{
			string path = Environment.GetEnvironmentVariable( "BEEPERSYNC_DEVICE_LOG" );
			// When the variable is unset or the file is absent, the log reads as empty.
			return File.Exists( path ) ? File.ReadAllText( path ) : "";
		}
	}

	public class ProgramTests
	{
		/// <summary>
		/// Notes the local time each pulse arrives, so its delay after the pulse can be measured.
		/// </summary>
		class PulseReceiver : INotificationReceiver, IDisposable
		{
			public NotificationMessage Last;
			public DateTime ReceivedAt;

			public void ReceieveMessage( NotificationMessage message, MessageDeliveryOptions deliveryFlags )
			{
				ReceivedAt = HighResClock.Now;
				Last = message;
			}

			public void Dispose()
			{
				NotificationManager.Unsubscribe( this );
			}
		}

		[Fact]
		public void SettingsDialogOkSavesAndCancelKeeps()
		{
			using ( frmSettings dialog = new frmSettings() ) {
				dialog.Show();
				Ui.Find<RadioButton>( dialog, "rbHigher" ).Checked = true;
				Ui.Find<RadioButton>( dialog, "rbBroadband" ).Checked = true;
				Ui.Find<NumericUpDown>( dialog, "nddDownload" ).Value = 2048;
				Ui.Find<Button>( dialog, "btnOK" ).PerformClick();
				Assert.Equal( DialogResult.OK, dialog.DialogResult );
			}
			// Reload rereads the stored settings, so the next assert proves the values reached
			// storage and not only Constants.
			Settings.Default.Reload();
			Assert.Equal( new[] { 2, 2, 2048 }, new[] { Constants.PROCESS_PRIORITY, Constants.INTERNET_CONN_TYPE, Constants.DOWNLOAD_SPEED } );
			Assert.Equal( new[] { 2, 2, 2048 }, new[] { Settings.Default.PROCESS_PRIORITY, Settings.Default.INTERNET_CONN_TYPE, Settings.Default.DOWNLOAD_SPEED } );

			// A new dialog has to show the saved choices; picking another option and then
			// cancelling has to leave PROCESS_PRIORITY at 2.
			using ( frmSettings dialog = new frmSettings() ) {
				dialog.Show();
				Assert.True( Ui.Find<RadioButton>( dialog, "rbHigher" ).Checked );
				Assert.True( Ui.Find<RadioButton>( dialog, "rbBroadband" ).Checked );
				Assert.Equal( 2048, Ui.Find<NumericUpDown>( dialog, "nddDownload" ).Value );
				Ui.Find<RadioButton>( dialog, "rbHigh" ).Checked = true;
				Ui.Find<Button>( dialog, "btnCancel" ).PerformClick();
			}
			Assert.Equal( 2, Constants.PROCESS_PRIORITY );
		}

		[Fact]
		public void PulseThreadPostsTheTimeOfEachPulse()
		{
			// With no offset, pulse times are plain local time and can be compared with
			// HighResClock.Now.
			Constants.LocalClockOffset = Constants.s_NewRoundtripDelay = 0;
			Constants.s_HasNewOffset = false;
			using ( PulseReceiver receiver = new PulseReceiver() ) {
				NotificationManager.Subscribe( receiver, typeof( TimerThread ), 1 );
				TimerThread.Init();
				try {
					Assert.True( Ui.Pump( () => receiver.Last != null ) );
				}
				finally {
					// Stops the thread even when the wait fails, so it cannot keep posting into
					// later tests.
					TimerThread.DoFinalize();
				}
				DateTime pulse = (DateTime) receiver.Last.Message;
				Assert.IsType<TimerThread>( receiver.Last.Sender );
				// The argument carries the pulse's millisecond; the pulse must fall in the first
				// 100 ms of its second and arrive within 100 ms of it.
				Assert.Equal( pulse.Millisecond, receiver.Last.NotificationArgument );
				Assert.InRange( pulse.Millisecond, 0, 100 );
				Assert.InRange( (receiver.ReceivedAt - pulse).TotalMilliseconds, 0, 100 );
			}
		}

		static void WithMainWindow( Action<frmMain> body )
		{
			using ( frmMain form = new frmMain() ) {
				form.Show();
				try {
					body( form );
				}
				finally {
					// Close raises FormClosed, which finalizes the pulse thread and unsubscribes
					// the form.
					form.Close();
				}
			}
		}

		static bool PulseThreadAlive()
		{
			// Reads the private thread field by reflection; a null field and a finished thread
			// both count as stopped.
			Thread thread = (Thread) typeof( TimerThread ).GetField( "s_TimerThread", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
			return thread != null && thread.IsAlive;
		}

		[Fact]
		public void MainWindowShowsPulsesBeepsAndStopsThePulseThreadOnClose()
		{
			int logLength = Ui.DeviceLog().Length;
			WithMainWindow( form => {
				Label time = Ui.Find<Label>( form, "lblTime" );
				// 12 is the length of HH:mm:ss.fff, so any shown pulse matches; the beep is
				// searched for only in log text added since the test began.
				Assert.True( Ui.Pump( () => time.Text.Length == 12 && Ui.DeviceLog().Substring( logLength ).Contains( "Beep 1000 100" ) ) );
				Assert.True( PulseThreadAlive() );
			} );
			Assert.False( PulseThreadAlive() );
		}

		[Fact]
		public void MainWindowSavesANewNtpServerAndShowsWhyItFails()
		{
			// Set before the form is made, so its constructor copies it into the text box and the
			// first sync succeeds.
			Constants.NTP_SERVER = "127.0.0.1";
			WithMainWindow( form => {
				Label clock = Ui.Find<Label>( form, "lblClock" );
				TextBox server = Ui.Find<TextBox>( form, "txtNtpServer" );
				Assert.True( Ui.Pump( () => clock.Text.StartsWith( "Offset " ) ) );
				server.Focus();
				server.Text = "no-such-host.invalid";
				// Moving the focus away raises Leave on the text box, which saves the new server
				// and syncs again.
				Ui.Find<ComboBox>( form, "cmbPort" ).Focus();
				Assert.True( Ui.Pump( () => clock.Text.StartsWith( "NTP: no-such-host.invalid: " ) ) );
			} );
			Settings.Default.Reload();
			Assert.Equal( "no-such-host.invalid", Settings.Default.NTP_SERVER );
		}

		/// <summary>
		/// Switches output on for the port at that index of the drop-down, with a leading-edge
		/// pulse every second.
		/// </summary>
		static void StartOutput( frmMain form, int port )
		{
			Ui.Find<ComboBox>( form, "cmbPort" ).SelectedIndex = port;
			Ui.Find<ComboBox>( form, "cmbPulseType" ).SelectedIndex = 2;
			Ui.Find<CheckBox>( form, "cbxLeadingEdge" ).Checked = true;
			// Checked last, because this is what opens the port; while output is off, the port and
			// pulse handlers only store the choices.
			Ui.Find<CheckBox>( form, "cbxOutput" ).Checked = true;
		}

		[Fact]
		public void LptOutputDropsToPulseLevelAndBack()
		{
			WithMainWindow( form => {
				StartOutput( form, 0 );
				Assert.Equal( "LPT1 open", Ui.Find<Label>( form, "lblStatus" ).Text );
				bool low = false;
				// low stays true once a read gives LO_VALUE, so polling ends only when a later
				// read is back at HI_VALUE.
				Assert.True( Ui.Pump( () => (low |= PortAccess.Input( 0x378 ) == Constants.LO_VALUE) && PortAccess.Input( 0x378 ) == Constants.HI_VALUE ) );
			} );
		}

		[Fact]
		public void ComOutputDropsAndRaisesDtr()
		{
			int logLength = Ui.DeviceLog().Length;
			// stubs/run makes COM1 in the folder it was started in, which the shell keeps in PWD.
			Environment.CurrentDirectory = Environment.GetEnvironmentVariable( "PWD" );
			WithMainWindow( form => {
				StartOutput( form, 2 );
				Assert.Equal( "COM1 open", Ui.Find<Label>( form, "lblStatus" ).Text );
				Assert.True( Ui.Pump( () => {
					string log = Ui.DeviceLog().Substring( logLength );
					int drop = log.IndexOf( "DTR 0" );
					// The raise has to come after the drop within the new log text.
					return drop >= 0 && log.IndexOf( "DTR 1", drop ) > drop;
				} ) );
			} );
		}

		[Fact]
		public void PortThatFailsToOpenIsShownAndOutputGoesOff()
		{
			WithMainWindow( form => {
				// Index 3 is COM2, which is expected to fail to open here.
				StartOutput( form, 3 );
				Assert.StartsWith( "COM2: ", Ui.Find<Label>( form, "lblStatus" ).Text );
				// The catch unchecks output, which runs StartOutput again and leaves s_LPTSync
				// false.
				Assert.False( Ui.Find<CheckBox>( form, "cbxOutput" ).Checked );
				Assert.False( TimerThread.s_LPTSync );
			} );
		}
	}
}
