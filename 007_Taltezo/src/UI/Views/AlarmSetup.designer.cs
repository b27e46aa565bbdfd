namespace Taltezo.UI.Views
{
    partial class AlarmSetup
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            grpLevel = new Taltezo.UI.Controls.CaldeviaGroupBox();
            caldeviaLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            caldeviaLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
            caldeviaLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            rbInformation = new Taltezo.UI.Controls.CaldeviaRadioButton();
            rbWarning = new Taltezo.UI.Controls.CaldeviaRadioButton();
            rbAlarm = new Taltezo.UI.Controls.CaldeviaRadioButton();
            grpHistoryLength = new Taltezo.UI.Controls.CaldeviaGroupBox();
            tbPeriod = new Taltezo.UI.Controls.CaldeviaNumberTextBox();
            lblPeriod = new Taltezo.UI.Controls.CaldeviaLabel();
            tbMaxNofEvents = new Taltezo.UI.Controls.CaldeviaNumberTextBox();
            lblMaxNofEvents = new Taltezo.UI.Controls.CaldeviaLabel();
            alarmConnectionSettings = new Taltezo.UI.Controls.CaldeviaGroupBox();
            txtHost = new Taltezo.UI.Controls.CaldeviaTextBox();
            lblAddress = new Taltezo.UI.Controls.CaldeviaLabel();
            rbBroadcast = new Taltezo.UI.Controls.CaldeviaRadioButton();
            rbMulticast = new Taltezo.UI.Controls.CaldeviaRadioButton();
            lblType = new Taltezo.UI.Controls.CaldeviaLabel();
            grpLevel.SuspendLayout();
            grpHistoryLength.SuspendLayout();
            alarmConnectionSettings.SuspendLayout();
            SuspendLayout();
            // 
            // grpLevel
            // 
            grpLevel.Controls.Add(caldeviaLabel3);
            grpLevel.Controls.Add(caldeviaLabel2);
            grpLevel.Controls.Add(caldeviaLabel1);
            grpLevel.Controls.Add(rbInformation);
            grpLevel.Controls.Add(rbWarning);
            grpLevel.Controls.Add(rbAlarm);
            grpLevel.Location = new System.Drawing.Point(15, 18);
            grpLevel.Name = "grpLevel";
            grpLevel.Size = new System.Drawing.Size(429, 99);
            grpLevel.TabIndex = 1;
            grpLevel.TabStop = false;
            grpLevel.Text = "Select severity for top bar message display";
            // 
            // caldeviaLabel3
            // 
            caldeviaLabel3.AutoSize = true;
            caldeviaLabel3.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            caldeviaLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            caldeviaLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            caldeviaLabel3.ForeColor = System.Drawing.Color.Black;
            caldeviaLabel3.Location = new System.Drawing.Point(137, 73);
            caldeviaLabel3.Name = "caldeviaLabel3";
            caldeviaLabel3.Size = new System.Drawing.Size(127, 15);
            caldeviaLabel3.TabIndex = 5;
            caldeviaLabel3.Text = "Display all messages";
            caldeviaLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaLabel2
            // 
            caldeviaLabel2.AutoSize = true;
            caldeviaLabel2.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            caldeviaLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            caldeviaLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            caldeviaLabel2.ForeColor = System.Drawing.Color.Black;
            caldeviaLabel2.Location = new System.Drawing.Point(137, 48);
            caldeviaLabel2.Name = "caldeviaLabel2";
            caldeviaLabel2.Size = new System.Drawing.Size(217, 15);
            caldeviaLabel2.TabIndex = 4;
            caldeviaLabel2.Text = "Display alarm and warning messages";
            caldeviaLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // caldeviaLabel1
            // 
            caldeviaLabel1.AutoSize = true;
            caldeviaLabel1.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            caldeviaLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            caldeviaLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            caldeviaLabel1.ForeColor = System.Drawing.Color.Black;
            caldeviaLabel1.Location = new System.Drawing.Point(137, 23);
            caldeviaLabel1.Name = "caldeviaLabel1";
            caldeviaLabel1.Size = new System.Drawing.Size(171, 15);
            caldeviaLabel1.TabIndex = 3;
            caldeviaLabel1.Text = "Display alarm messages only";
            caldeviaLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rbInformation
            // 
            rbInformation.AutoSize = true;
            rbInformation.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            rbInformation.Cursor = System.Windows.Forms.Cursors.UpArrow;
            rbInformation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rbInformation.Font = new System.Drawing.Font("Arial", 9F);
            rbInformation.ForeColor = System.Drawing.Color.Black;
            rbInformation.Location = new System.Drawing.Point(13, 73);
            rbInformation.Name = "rbInformation";
            rbInformation.Size = new System.Drawing.Size(85, 15);
            rbInformation.TabIndex = 2;
            rbInformation.Text = "Information";
            rbInformation.UseVisualStyleBackColor = true;
            // 
            // rbWarning
            // 
            rbWarning.AutoSize = true;
            rbWarning.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            rbWarning.Cursor = System.Windows.Forms.Cursors.UpArrow;
            rbWarning.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rbWarning.Font = new System.Drawing.Font("Arial", 9F);
            rbWarning.ForeColor = System.Drawing.Color.Black;
            rbWarning.Location = new System.Drawing.Point(13, 48);
            rbWarning.Name = "rbWarning";
            rbWarning.Size = new System.Drawing.Size(69, 15);
            rbWarning.TabIndex = 1;
            rbWarning.Text = "Warning";
            rbWarning.UseVisualStyleBackColor = true;
            // 
            // rbAlarm
            // 
            rbAlarm.AutoSize = true;
            rbAlarm.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            rbAlarm.Checked = true;
            rbAlarm.Cursor = System.Windows.Forms.Cursors.UpArrow;
            rbAlarm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rbAlarm.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            rbAlarm.ForeColor = System.Drawing.Color.Black;
            rbAlarm.Location = new System.Drawing.Point(13, 23);
            rbAlarm.Name = "rbAlarm";
            rbAlarm.Size = new System.Drawing.Size(55, 15);
            rbAlarm.TabIndex = 0;
            rbAlarm.TabStop = true;
            rbAlarm.Text = "Alarm";
            rbAlarm.UseVisualStyleBackColor = true;
            // 
            // grpHistoryLength
            // 
            grpHistoryLength.Controls.Add(tbPeriod);
            grpHistoryLength.Controls.Add(lblPeriod);
            grpHistoryLength.Controls.Add(tbMaxNofEvents);
            grpHistoryLength.Controls.Add(lblMaxNofEvents);
            grpHistoryLength.Location = new System.Drawing.Point(15, 123);
            grpHistoryLength.Name = "grpHistoryLength";
            grpHistoryLength.Size = new System.Drawing.Size(429, 61);
            grpHistoryLength.TabIndex = 22;
            grpHistoryLength.TabStop = false;
            grpHistoryLength.Text = "Alarm history length";
            // 
            // tbPeriod
            // 
            tbPeriod.BackColor = System.Drawing.Color.White;
            tbPeriod.Font = new System.Drawing.Font("Arial", 9F);
            tbPeriod.ForeColor = System.Drawing.Color.Black;
            tbPeriod.Location = new System.Drawing.Point(80, 29);
            tbPeriod.MaxValue = 10000D;
            tbPeriod.MinValue = 0D;
            tbPeriod.Name = "tbPeriod";
            tbPeriod.Size = new System.Drawing.Size(59, 21);
            tbPeriod.TabIndex = 16;
            tbPeriod.Text = "24";
            tbPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbPeriod.Value = 24D;
            // 
            // lblPeriod
            // 
            lblPeriod.AutoSize = true;
            lblPeriod.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            lblPeriod.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            lblPeriod.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            lblPeriod.ForeColor = System.Drawing.Color.Black;
            lblPeriod.Location = new System.Drawing.Point(12, 32);
            lblPeriod.Name = "lblPeriod";
            lblPeriod.Size = new System.Drawing.Size(62, 15);
            lblPeriod.TabIndex = 14;
            lblPeriod.Text = "Period [h]:";
            lblPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbMaxNofEvents
            // 
            tbMaxNofEvents.BackColor = System.Drawing.Color.White;
            tbMaxNofEvents.Font = new System.Drawing.Font("Arial", 9F);
            tbMaxNofEvents.ForeColor = System.Drawing.Color.Black;
            tbMaxNofEvents.Location = new System.Drawing.Point(340, 29);
            tbMaxNofEvents.MaxValue = 10000D;
            tbMaxNofEvents.MinValue = 0D;
            tbMaxNofEvents.Name = "tbMaxNofEvents";
            tbMaxNofEvents.Size = new System.Drawing.Size(59, 21);
            tbMaxNofEvents.TabIndex = 18;
            tbMaxNofEvents.Text = "500";
            tbMaxNofEvents.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbMaxNofEvents.Value = 500D;
            // 
            // lblMaxNofEvents
            // 
            lblMaxNofEvents.AutoSize = true;
            lblMaxNofEvents.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            lblMaxNofEvents.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            lblMaxNofEvents.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            lblMaxNofEvents.ForeColor = System.Drawing.Color.Black;
            lblMaxNofEvents.Location = new System.Drawing.Point(161, 32);
            lblMaxNofEvents.Name = "lblMaxNofEvents";
            lblMaxNofEvents.Size = new System.Drawing.Size(131, 15);
            lblMaxNofEvents.TabIndex = 17;
            lblMaxNofEvents.Text = "Number of messages:";
            lblMaxNofEvents.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // alarmConnectionSettings
            // 
            alarmConnectionSettings.Controls.Add(txtHost);
            alarmConnectionSettings.Controls.Add(lblAddress);
            alarmConnectionSettings.Controls.Add(rbBroadcast);
            alarmConnectionSettings.Controls.Add(rbMulticast);
            alarmConnectionSettings.Controls.Add(lblType);
            alarmConnectionSettings.Location = new System.Drawing.Point(15, 190);
            alarmConnectionSettings.Name = "alarmConnectionSettings";
            alarmConnectionSettings.Size = new System.Drawing.Size(429, 74);
            alarmConnectionSettings.TabIndex = 23;
            alarmConnectionSettings.TabStop = false;
            alarmConnectionSettings.Text = "Connection settings";
            // 
            // txtHost
            // 
            txtHost.BackColor = System.Drawing.Color.White;
            txtHost.Font = new System.Drawing.Font("Arial", 9F);
            txtHost.ForeColor = System.Drawing.Color.Black;
            txtHost.Location = new System.Drawing.Point(71, 46);
            txtHost.Name = "txtHost";
            txtHost.Size = new System.Drawing.Size(100, 21);
            txtHost.TabIndex = 6;
            txtHost.Text = "localhost";
            txtHost.Validating += OnAddressValidating;
            // 
            // lblAddress
            // 
            lblAddress.BackColor = System.Drawing.Color.Transparent;
            lblAddress.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            lblAddress.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            lblAddress.ForeColor = System.Drawing.Color.Black;
            lblAddress.Location = new System.Drawing.Point(10, 45);
            lblAddress.Name = "lblAddress";
            lblAddress.Size = new System.Drawing.Size(55, 23);
            lblAddress.TabIndex = 4;
            lblAddress.Text = "Address";
            lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbBroadcast
            // 
            rbBroadcast.AutoSize = true;
            rbBroadcast.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            rbBroadcast.Cursor = System.Windows.Forms.Cursors.UpArrow;
            rbBroadcast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rbBroadcast.Font = new System.Drawing.Font("Arial", 9F);
            rbBroadcast.ForeColor = System.Drawing.Color.Black;
            rbBroadcast.Location = new System.Drawing.Point(177, 24);
            rbBroadcast.Name = "rbBroadcast";
            rbBroadcast.Size = new System.Drawing.Size(108, 15);
            rbBroadcast.TabIndex = 3;
            rbBroadcast.Text = "UDP Broadcast";
            rbBroadcast.UseVisualStyleBackColor = true;
            rbBroadcast.CheckedChanged += rbBroadcast_CheckedChanged;
            // 
            // rbMulticast
            // 
            rbMulticast.AutoSize = true;
            rbMulticast.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            rbMulticast.Cursor = System.Windows.Forms.Cursors.UpArrow;
            rbMulticast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rbMulticast.Font = new System.Drawing.Font("Arial", 9F);
            rbMulticast.ForeColor = System.Drawing.Color.Black;
            rbMulticast.Location = new System.Drawing.Point(71, 24);
            rbMulticast.Name = "rbMulticast";
            rbMulticast.Size = new System.Drawing.Size(100, 15);
            rbMulticast.TabIndex = 2;
            rbMulticast.Text = "UDP Multicast";
            rbMulticast.UseVisualStyleBackColor = true;
            rbMulticast.CheckedChanged += rbMulticast_CheckedChanged;
            // 
            // lblType
            // 
            lblType.BackColor = System.Drawing.Color.Transparent;
            lblType.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.ControlText;
            lblType.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Small;
            lblType.ForeColor = System.Drawing.Color.Black;
            lblType.Location = new System.Drawing.Point(12, 20);
            lblType.Name = "lblType";
            lblType.Size = new System.Drawing.Size(35, 23);
            lblType.TabIndex = 0;
            lblType.Text = "Type";
            lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AlarmSetup
            // 
            Controls.Add(alarmConnectionSettings);
            Controls.Add(grpHistoryLength);
            Controls.Add(grpLevel);
            Name = "AlarmSetup";
            Size = new System.Drawing.Size(459, 271);
            grpLevel.ResumeLayout(false);
            grpLevel.PerformLayout();
            grpHistoryLength.ResumeLayout(false);
            grpHistoryLength.PerformLayout();
            alarmConnectionSettings.ResumeLayout(false);
            alarmConnectionSettings.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        private Taltezo.UI.Controls.CaldeviaGroupBox grpLevel;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbInformation;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbWarning;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbAlarm;
        private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel3;
        private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel2;
        private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel1;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpHistoryLength;
        private Taltezo.UI.Controls.CaldeviaNumberTextBox tbPeriod;
        private Taltezo.UI.Controls.CaldeviaLabel lblPeriod;
        private Taltezo.UI.Controls.CaldeviaNumberTextBox tbMaxNofEvents;
        private Taltezo.UI.Controls.CaldeviaLabel lblMaxNofEvents;
        private Taltezo.UI.Controls.CaldeviaGroupBox alarmConnectionSettings;
        private Taltezo.UI.Controls.CaldeviaTextBox txtHost;
        private Taltezo.UI.Controls.CaldeviaLabel lblAddress;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbBroadcast;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbMulticast;
        private Taltezo.UI.Controls.CaldeviaLabel lblType;
    }
}
