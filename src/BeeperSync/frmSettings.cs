/*
 * Copies priority, connection type, speed adjustment and both speeds from Constants into the
 * controls when built, and on OK writes the choices back, saves them and closes with an OK result.
 */
using System;
using System.Windows.Forms;
using BeeperSync.Workers;

namespace BeeperSync
{
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();

            // A stored priority outside 1–3 leaves all three options unchecked, and OK then keeps
            // the stored value.
            rbHighest.Checked = Constants.PROCESS_PRIORITY == 3;
            rbHigher.Checked = Constants.PROCESS_PRIORITY == 2;
            rbHigh.Checked = Constants.PROCESS_PRIORITY == 1;

            rbDialUp.Checked = Constants.INTERNET_CONN_TYPE == 1;
            rbBroadband.Checked = Constants.INTERNET_CONN_TYPE == 2;

            cbxAdjustSpeed.Checked = Constants.ADJUST_FOR_SPEED == 1;

            // Setting a value outside the 16–100000 range of these controls throws
            // ArgumentOutOfRangeException.
            nddDownload.Value = Constants.DOWNLOAD_SPEED;
            nddUpload.Value = Constants.UPLOAD_SPEED;
        }

        private void btnOK_Click( object sender, EventArgs e )
        {
            if( rbHighest.Checked ) {
                Constants.PROCESS_PRIORITY = 3;
            }
            else if( rbHigher.Checked ) {
                Constants.PROCESS_PRIORITY = 2;
            }
            else if( rbHigh.Checked ) {
                Constants.PROCESS_PRIORITY = 1;
            }

            // Same rule for connection type: with neither option checked, the stored value stays.
            if( rbDialUp.Checked ) {
                Constants.INTERNET_CONN_TYPE = 1;
            }
            else if( rbBroadband.Checked ) {
                Constants.INTERNET_CONN_TYPE = 2;
            }

            Constants.ADJUST_FOR_SPEED = cbxAdjustSpeed.Checked ? 1 : 0;
            Constants.DOWNLOAD_SPEED = (int) nddDownload.Value;
            Constants.UPLOAD_SPEED = (int) nddUpload.Value;

            Constants.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lnkLbl_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            // The shell opens the address in the default browser.
            System.Diagnostics.Process.Start( "http://www.speedtest.net/" );
        }
    }
}
