namespace BeeperSync
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbHighest = new System.Windows.Forms.RadioButton();
            this.rbHigher = new System.Windows.Forms.RadioButton();
            this.rbHigh = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbxAdjustSpeed = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lnkLbl = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.nddUpload = new System.Windows.Forms.NumericUpDown();
            this.nddDownload = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.rbDialUp = new System.Windows.Forms.RadioButton();
            this.rbBroadband = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nddUpload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nddDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(314, 201);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(233, 201);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbHighest);
            this.groupBox1.Controls.Add(this.rbHigher);
            this.groupBox1.Controls.Add(this.rbHigh);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(377, 97);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Process priority";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(365, 42);
            this.label1.TabIndex = 3;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // rbHighest
            // 
            this.rbHighest.AutoSize = true;
            this.rbHighest.Checked = true;
            this.rbHighest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHighest.Location = new System.Drawing.Point(258, 19);
            this.rbHighest.Name = "rbHighest";
            this.rbHighest.Size = new System.Drawing.Size(68, 17);
            this.rbHighest.TabIndex = 2;
            this.rbHighest.TabStop = true;
            this.rbHighest.Text = "Highest";
            this.rbHighest.UseVisualStyleBackColor = true;
            // 
            // rbHigher
            // 
            this.rbHigher.AutoSize = true;
            this.rbHigher.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHigher.Location = new System.Drawing.Point(145, 22);
            this.rbHigher.Name = "rbHigher";
            this.rbHigher.Size = new System.Drawing.Size(62, 17);
            this.rbHigher.TabIndex = 1;
            this.rbHigher.Text = "Higher";
            this.rbHigher.UseVisualStyleBackColor = true;
            // 
            // rbHigh
            // 
            this.rbHigh.AutoSize = true;
            this.rbHigh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHigh.Location = new System.Drawing.Point(16, 22);
            this.rbHigh.Name = "rbHigh";
            this.rbHigh.Size = new System.Drawing.Size(51, 17);
            this.rbHigh.TabIndex = 0;
            this.rbHigh.Text = "High";
            this.rbHigh.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.rbDialUp);
            this.groupBox2.Controls.Add(this.rbBroadband);
            this.groupBox2.Location = new System.Drawing.Point(12, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(377, 80);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Internet connection";
            // 
            // cbxAdjustSpeed
            // 
            this.cbxAdjustSpeed.AutoSize = true;
            this.cbxAdjustSpeed.Location = new System.Drawing.Point(28, 324);
            this.cbxAdjustSpeed.Name = "cbxAdjustSpeed";
            this.cbxAdjustSpeed.Size = new System.Drawing.Size(278, 17);
            this.cbxAdjustSpeed.TabIndex = 11;
            this.cbxAdjustSpeed.Text = "Adjust time synchronization for this connection speed:";
            this.cbxAdjustSpeed.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(17, 275);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(357, 50);
            this.label6.TabIndex = 10;
            this.label6.Text = "and measure your internet connection speed to the location of the NTP server you a" +
                "re going to use. Then enter the values of your download and upload speed below.";
            // 
            // lnkLbl
            // 
            this.lnkLbl.AutoSize = true;
            this.lnkLbl.Location = new System.Drawing.Point(25, 259);
            this.lnkLbl.Name = "lnkLbl";
            this.lnkLbl.Size = new System.Drawing.Size(134, 13);
            this.lnkLbl.TabIndex = 9;
            this.lnkLbl.TabStop = true;
            this.lnkLbl.Text = "http://www.speedtest.net/";
            this.lnkLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLbl_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 348);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Download:";
            // 
            // nddUpload
            // 
            this.nddUpload.Location = new System.Drawing.Point(242, 345);
            this.nddUpload.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nddUpload.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nddUpload.Name = "nddUpload";
            this.nddUpload.Size = new System.Drawing.Size(59, 20);
            this.nddUpload.TabIndex = 5;
            this.nddUpload.Value = new decimal(new int[] {
            128,
            0,
            0,
            0});
            // 
            // nddDownload
            // 
            this.nddDownload.Location = new System.Drawing.Point(86, 346);
            this.nddDownload.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nddDownload.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nddDownload.Name = "nddDownload";
            this.nddDownload.Size = new System.Drawing.Size(59, 20);
            this.nddDownload.TabIndex = 4;
            this.nddDownload.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(365, 28);
            this.label2.TabIndex = 3;
            this.label2.Text = "BeeperSync will optimize the NTP synchronisation for your internet connection type" +
                ".";
            // 
            // rbDialUp
            // 
            this.rbDialUp.AutoSize = true;
            this.rbDialUp.Checked = true;
            this.rbDialUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbDialUp.Location = new System.Drawing.Point(89, 19);
            this.rbDialUp.Name = "rbDialUp";
            this.rbDialUp.Size = new System.Drawing.Size(69, 17);
            this.rbDialUp.TabIndex = 2;
            this.rbDialUp.TabStop = true;
            this.rbDialUp.Text = "Dial-up ";
            this.rbDialUp.UseVisualStyleBackColor = true;
            // 
            // rbBroadband
            // 
            this.rbBroadband.AutoSize = true;
            this.rbBroadband.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbBroadband.Location = new System.Drawing.Point(215, 19);
            this.rbBroadband.Name = "rbBroadband";
            this.rbBroadband.Size = new System.Drawing.Size(86, 17);
            this.rbBroadband.TabIndex = 1;
            this.rbBroadband.Text = "Broadband";
            this.rbBroadband.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(144, 350);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "kbps         Upload:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(300, 349);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(30, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "kbps";
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 232);
            this.Controls.Add(this.lnkLbl);
            this.Controls.Add(this.cbxAdjustSpeed);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.nddUpload);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.nddDownload);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nddUpload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nddDownload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbHighest;
        private System.Windows.Forms.RadioButton rbHigher;
        private System.Windows.Forms.RadioButton rbHigh;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbDialUp;
        private System.Windows.Forms.RadioButton rbBroadband;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nddUpload;
        private System.Windows.Forms.NumericUpDown nddDownload;
        private System.Windows.Forms.LinkLabel lnkLbl;
        private System.Windows.Forms.CheckBox cbxAdjustSpeed;
        private System.Windows.Forms.Label label6;
    }
}
