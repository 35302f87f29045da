using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BeeperSync.Workers;
using Shared.Notification;

namespace BeeperSync
{
    public partial class frmMain : Form, INotificationReceiver
    {
        /// <summary>
        /// Port addresses by the index of cmbPort: LPT1, LPT2, COM1, COM2.
        /// </summary>
        private static readonly int[] s_PortAddresses = { 0x378, 0x278, 0, 0 };

        private readonly NtpClient m_Ntp = new NtpClient();

        /// <summary>
        /// Why the last synchronisation failed, or null after a good answer.
        /// </summary>
        private string m_SyncError = "waiting for the first answer";

        public frmMain()
        {
            InitializeComponent();

            cmbPort.SelectedIndex = 0;
            cmbPulseType.SelectedIndex = TimerThread.s_LPTPulseType;
            cbxLeadingEdge.Checked = TimerThread.s_LeadingEdge;
            txtNtpServer.Text = Constants.NTP_SERVER;
        }

        private void frmMain_Load( object sender, EventArgs e )
        {
            NotificationManager.Subscribe( this, typeof( TimerThread ), 1 );
            StartOutput();
            SyncClock();
        }

        private void frmMain_FormClosed( object sender, FormClosedEventArgs e )
        {
            TimerThread.DoFinalize();
            NotificationManager.Unsubscribe( this );
        }

        /// <summary>
        /// Called on the UI thread for each pulse: shows its time and beeps.
        /// </summary>
        public void ReceieveMessage( NotificationMessage message, MessageDeliveryOptions deliveryFlags )
        {
            lblTime.Text = ((DateTime) message.Message).ToString( "HH:mm:ss.fff" );
            TimerThread.Beep( 1000, 100 );
            ShowClock();
        }

        /// <summary>
        /// Runs one NTP exchange off the UI thread and shows its result. The next one follows by
        /// the connection type: after 64 s on dial-up, else after 16 s.
        /// </summary>
        private async void SyncClock()
        {
            tmrSync.Interval = Constants.INTERNET_CONN_TYPE == 1 ? 64000 : 16000;
            tmrSync.Start();
            m_SyncError = await Task.Run( () => m_Ntp.Synchronise() );
            ShowClock();
        }

        private void ShowClock()
        {
            if( IsDisposed ) {
                return;
            }
            lblClock.Text = m_SyncError != null ? "NTP: " + m_SyncError : string.Format( "Offset {0} ms, delay {1} ms, precision {2} ms",
                Constants.LocalClockOffset, Constants.s_NewRoundtripDelay, Constants.s_PrecisionAverage );
        }

        private void tmrSync_Tick( object sender, EventArgs e )
        {
            SyncClock();
        }

        private void txtNtpServer_Leave( object sender, EventArgs e )
        {
            if( txtNtpServer.Text != Constants.NTP_SERVER ) {
                Constants.NTP_SERVER = txtNtpServer.Text;
                Constants.Save();
                SyncClock();
            }
        }

        /// <summary>
        /// Restarts the pulse thread and, when output is on, opens the chosen port. An LPT port is
        /// set to the idle level first and counts as present only when it reads that back. A port
        /// that fails to open is shown in the status label and output is switched off again.
        /// </summary>
        private void StartOutput()
        {
            TimerThread.s_LPTSync = false;
            TimerThread.Init();
            if( !cbxOutput.Checked ) {
                return;
            }

            string name = cmbPort.Text.Split( ' ' )[0];
            int address = s_PortAddresses[cmbPort.SelectedIndex];
            try {
                if( !name.StartsWith( "COM" ) ) {
                    PortAccess.Output( address, Constants.HI_VALUE );
                    PortAccess.LPTPortsOK = PortAccess.Input( address ) == Constants.HI_VALUE;
                    if( !PortAccess.LPTPortsOK ) {
                        throw new InvalidOperationException( "port does not answer" );
                    }
                }
                TimerThread.InitSyncPort( address, name );
                TimerThread.s_LPTSync = true;
                lblStatus.Text = name + " open";
            }
            catch( Exception ex ) {
                lblStatus.Text = name + ": " + ex.Message;
                cbxOutput.Checked = false;
            }
        }

        private void cbxOutput_CheckedChanged( object sender, EventArgs e )
        {
            StartOutput();
        }

        private void cmbPort_SelectedIndexChanged( object sender, EventArgs e )
        {
            if( cbxOutput.Checked ) {
                StartOutput();
            }
        }

        private void cmbPulseType_SelectedIndexChanged( object sender, EventArgs e )
        {
            TimerThread.s_LPTPulseType = cmbPulseType.SelectedIndex;
        }

        private void cbxLeadingEdge_CheckedChanged( object sender, EventArgs e )
        {
            TimerThread.s_LeadingEdge = cbxLeadingEdge.Checked;
        }

        /// <summary>
        /// After OK the pulse thread is restarted so that a new priority applies, and the clock is
        /// synchronised at the pace of the connection type.
        /// </summary>
        private void btnSettings_Click( object sender, EventArgs e )
        {
            using( frmSettings settings = new frmSettings() ) {
                if( settings.ShowDialog( this ) == DialogResult.OK ) {
                    StartOutput();
                    SyncClock();
                }
            }
        }
    }
}
