namespace BeeperSync
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            this.lblTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.cbxOutput = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbPulseType = new System.Windows.Forms.ComboBox();
            this.cbxLeadingEdge = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSettings = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtNtpServer = new System.Windows.Forms.TextBox();
            this.lblClock = new System.Windows.Forms.Label();
            this.tmrSync = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.Location = new System.Drawing.Point(12, 9);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(276, 35);
            this.lblTime.TabIndex = 0;
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port:";
            // 
            // cmbPort
            // 
            this.cmbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPort.Items.AddRange(new object[] {
            "LPT1 (0x378)",
            "LPT2 (0x278)",
            "COM1",
            "COM2"});
            this.cmbPort.Location = new System.Drawing.Point(60, 54);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(110, 21);
            this.cmbPort.TabIndex = 2;
            this.cmbPort.SelectedIndexChanged += new System.EventHandler(this.cmbPort_SelectedIndexChanged);
            // 
            // cbxOutput
            // 
            this.cbxOutput.AutoSize = true;
            this.cbxOutput.Location = new System.Drawing.Point(185, 56);
            this.cbxOutput.Name = "cbxOutput";
            this.cbxOutput.Size = new System.Drawing.Size(58, 17);
            this.cbxOutput.TabIndex = 3;
            this.cbxOutput.Text = "Output";
            this.cbxOutput.UseVisualStyleBackColor = true;
            this.cbxOutput.CheckedChanged += new System.EventHandler(this.cbxOutput_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Pulse:";
            // 
            // cmbPulseType
            // 
            this.cmbPulseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPulseType.Items.AddRange(new object[] {
            "1 s",
            "10 s",
            "12 h"});
            this.cmbPulseType.Location = new System.Drawing.Point(60, 81);
            this.cmbPulseType.Name = "cmbPulseType";
            this.cmbPulseType.Size = new System.Drawing.Size(110, 21);
            this.cmbPulseType.TabIndex = 5;
            this.cmbPulseType.SelectedIndexChanged += new System.EventHandler(this.cmbPulseType_SelectedIndexChanged);
            // 
            // cbxLeadingEdge
            // 
            this.cbxLeadingEdge.AutoSize = true;
            this.cbxLeadingEdge.Location = new System.Drawing.Point(185, 83);
            this.cbxLeadingEdge.Name = "cbxLeadingEdge";
            this.cbxLeadingEdge.Size = new System.Drawing.Size(91, 17);
            this.cbxLeadingEdge.TabIndex = 6;
            this.cbxLeadingEdge.Text = "Leading edge";
            this.cbxLeadingEdge.UseVisualStyleBackColor = true;
            this.cbxLeadingEdge.CheckedChanged += new System.EventHandler(this.cbxLeadingEdge_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 140);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(276, 13);
            this.lblStatus.TabIndex = 7;
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(213, 107);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSettings.TabIndex = 8;
            this.btnSettings.Text = "Settings...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "NTP:";
            // 
            // txtNtpServer
            // 
            this.txtNtpServer.Location = new System.Drawing.Point(60, 109);
            this.txtNtpServer.Name = "txtNtpServer";
            this.txtNtpServer.Size = new System.Drawing.Size(140, 20);
            this.txtNtpServer.TabIndex = 10;
            this.txtNtpServer.Leave += new System.EventHandler(this.txtNtpServer_Leave);
            // 
            // lblClock
            // 
            this.lblClock.Location = new System.Drawing.Point(12, 160);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(276, 13);
            this.lblClock.TabIndex = 11;
            // 
            // tmrSync
            // 
            this.tmrSync.Tick += new System.EventHandler(this.tmrSync_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 185);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbPort);
            this.Controls.Add(this.cbxOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbPulseType);
            this.Controls.Add(this.cbxLeadingEdge);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtNtpServer);
            this.Controls.Add(this.lblClock);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "BeeperSync";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.CheckBox cbxOutput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbPulseType;
        private System.Windows.Forms.CheckBox cbxLeadingEdge;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtNtpServer;
        private System.Windows.Forms.Label lblClock;
        private System.Windows.Forms.Timer tmrSync;
    }
}
