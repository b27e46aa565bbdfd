using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
namespace TalteDor
{
    public class ConnectionControl : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Button buttonDemo;
        protected System.Windows.Forms.Button buttonSearch;
        protected System.Windows.Forms.ComboBox comboBoxBaudRate;
        protected System.Windows.Forms.Label labeiBaudRate;
        protected System.Windows.Forms.ComboBox comboBoxPorts;
        protected System.Windows.Forms.Label labelPortName;
        protected System.Windows.Forms.Label labelSerialPortSelection;
        protected System.Windows.Forms.ComboBox comboBoxMode;
        protected System.Windows.Forms.Label labelMode;
        protected System.Windows.Forms.Panel panelDemoFile;
        protected System.Windows.Forms.Button buttonDemoFileCancel;
        protected System.Windows.Forms.Button buttonDemoFileOK;
        protected System.Windows.Forms.ComboBox comboBoxDemoFileOptions;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Panel panelStatus;
        protected System.Windows.Forms.Label labelStatusLine4;
        protected System.Windows.Forms.Label labelStatusLine3;
        protected System.Windows.Forms.Label labelStatusLine2;
        protected System.Windows.Forms.Label labelStatusLine1;
        protected System.Windows.Forms.Label labelStatusTitle;
        protected System.Windows.Forms.Panel panelSerialSettings;
        protected System.Windows.Forms.ComboBox comboBoxConnectionType;
        protected System.Windows.Forms.Label labelConnectionType;
        protected System.Windows.Forms.Panel panelTCPIPSettings;
        protected System.Windows.Forms.TextBox textBoxPort;
        protected System.Windows.Forms.TextBox textBoxIP;
        protected System.Windows.Forms.Label labelTCPIPSettings;
        protected System.Windows.Forms.Label labelPort;
        protected System.Windows.Forms.Label labelIP;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.TextBox textBox1;
        protected System.Windows.Forms.TextBox textBox2;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Panel panelCANSettings;

        public ConnectionControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.buttonDemo = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            this.labeiBaudRate = new System.Windows.Forms.Label();
            this.comboBoxPorts = new System.Windows.Forms.ComboBox();
            this.labelPortName = new System.Windows.Forms.Label();
            this.labelSerialPortSelection = new System.Windows.Forms.Label();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.labelMode = new System.Windows.Forms.Label();
            this.panelDemoFile = new System.Windows.Forms.Panel();
            this.buttonDemoFileCancel = new System.Windows.Forms.Button();
            this.buttonDemoFileOK = new System.Windows.Forms.Button();
            this.comboBoxDemoFileOptions = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelStatusLine4 = new System.Windows.Forms.Label();
            this.labelStatusLine3 = new System.Windows.Forms.Label();
            this.labelStatusLine2 = new System.Windows.Forms.Label();
            this.labelStatusLine1 = new System.Windows.Forms.Label();
            this.labelStatusTitle = new System.Windows.Forms.Label();
            this.panelSerialSettings = new System.Windows.Forms.Panel();
            this.comboBoxConnectionType = new System.Windows.Forms.ComboBox();
            this.labelConnectionType = new System.Windows.Forms.Label();
            this.panelTCPIPSettings = new System.Windows.Forms.Panel();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.labelTCPIPSettings = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelIP = new System.Windows.Forms.Label();
            this.panelCANSettings = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelDemoFile.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.panelSerialSettings.SuspendLayout();
            this.panelTCPIPSettings.SuspendLayout();
            this.panelCANSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDemo
            // 
            this.buttonDemo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonDemo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDemo.Location = new System.Drawing.Point(331, 205);
            this.buttonDemo.Name = "buttonDemo";
            this.buttonDemo.Size = new System.Drawing.Size(110, 25);
            this.buttonDemo.TabIndex = 46;
            this.buttonDemo.Text = "Demo Mode";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSearch.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSearch.Location = new System.Drawing.Point(202, 205);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(110, 25);
            this.buttonSearch.TabIndex = 45;
            this.buttonSearch.Text = "Search";
            // 
            // comboBoxBaudRate
            // 
            this.comboBoxBaudRate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudRate.Enabled = false;
            this.comboBoxBaudRate.Font = new System.Drawing.Font("Verdana", 9F);
            this.comboBoxBaudRate.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBaudRate.Location = new System.Drawing.Point(206, 79);
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            this.comboBoxBaudRate.Size = new System.Drawing.Size(121, 22);
            this.comboBoxBaudRate.TabIndex = 43;
            // 
            // labeiBaudRate
            // 
            this.labeiBaudRate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labeiBaudRate.Font = new System.Drawing.Font("Verdana", 9F);
            this.labeiBaudRate.Location = new System.Drawing.Point(110, 82);
            this.labeiBaudRate.Name = "labeiBaudRate";
            this.labeiBaudRate.Size = new System.Drawing.Size(87, 20);
            this.labeiBaudRate.TabIndex = 49;
            this.labeiBaudRate.Text = "Baud Rate";
            // 
            // comboBoxPorts
            // 
            this.comboBoxPorts.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPorts.Font = new System.Drawing.Font("Verdana", 9F);
            this.comboBoxPorts.Location = new System.Drawing.Point(206, 51);
            this.comboBoxPorts.Name = "comboBoxPorts";
            this.comboBoxPorts.Size = new System.Drawing.Size(121, 22);
            this.comboBoxPorts.TabIndex = 42;
            // 
            // labelPortName
            // 
            this.labelPortName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPortName.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelPortName.Location = new System.Drawing.Point(110, 54);
            this.labelPortName.Name = "labelPortName";
            this.labelPortName.Size = new System.Drawing.Size(84, 20);
            this.labelPortName.TabIndex = 50;
            this.labelPortName.Text = "Port";
            // 
            // labelSerialPortSelection
            // 
            this.labelSerialPortSelection.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelSerialPortSelection.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialPortSelection.Location = new System.Drawing.Point(110, 16);
            this.labelSerialPortSelection.Name = "labelSerialPortSelection";
            this.labelSerialPortSelection.Size = new System.Drawing.Size(234, 20);
            this.labelSerialPortSelection.TabIndex = 51;
            this.labelSerialPortSelection.Text = "Serial Port Settings";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.Font = new System.Drawing.Font("Verdana", 9F);
            this.comboBoxMode.Items.AddRange(new object[] {
            "Normal",
            "Auto-Baud",
            "Recovery"});
            this.comboBoxMode.Location = new System.Drawing.Point(206, 108);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(121, 22);
            this.comboBoxMode.TabIndex = 52;
            // 
            // labelMode
            // 
            this.labelMode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMode.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelMode.Location = new System.Drawing.Point(110, 111);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new System.Drawing.Size(87, 20);
            this.labelMode.TabIndex = 53;
            this.labelMode.Text = "Mode";
            // 
            // panelDemoFile
            // 
            this.panelDemoFile.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelDemoFile.Controls.Add(this.buttonDemoFileCancel);
            this.panelDemoFile.Controls.Add(this.buttonDemoFileOK);
            this.panelDemoFile.Controls.Add(this.comboBoxDemoFileOptions);
            this.panelDemoFile.Controls.Add(this.label1);
            this.panelDemoFile.Location = new System.Drawing.Point(89, 239);
            this.panelDemoFile.Name = "panelDemoFile";
            this.panelDemoFile.Size = new System.Drawing.Size(449, 141);
            this.panelDemoFile.TabIndex = 55;
            this.panelDemoFile.Visible = false;
            // 
            // buttonDemoFileCancel
            // 
            this.buttonDemoFileCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonDemoFileCancel.Location = new System.Drawing.Point(255, 90);
            this.buttonDemoFileCancel.Name = "buttonDemoFileCancel";
            this.buttonDemoFileCancel.Size = new System.Drawing.Size(72, 20);
            this.buttonDemoFileCancel.TabIndex = 4;
            this.buttonDemoFileCancel.Text = "Cancel";
            // 
            // buttonDemoFileOK
            // 
            this.buttonDemoFileOK.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonDemoFileOK.Location = new System.Drawing.Point(148, 90);
            this.buttonDemoFileOK.Name = "buttonDemoFileOK";
            this.buttonDemoFileOK.Size = new System.Drawing.Size(72, 20);
            this.buttonDemoFileOK.TabIndex = 3;
            this.buttonDemoFileOK.Text = "OK";
            // 
            // comboBoxDemoFileOptions
            // 
            this.comboBoxDemoFileOptions.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxDemoFileOptions.Items.AddRange(new object[] {
            "Built-In Demo File",
            "<Browse...>"});
            this.comboBoxDemoFileOptions.Location = new System.Drawing.Point(148, 49);
            this.comboBoxDemoFileOptions.Name = "comboBoxDemoFileOptions";
            this.comboBoxDemoFileOptions.Size = new System.Drawing.Size(179, 21);
            this.comboBoxDemoFileOptions.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(135, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select Demo File";
            // 
            // panelStatus
            // 
            this.panelStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelStatus.Controls.Add(this.labelStatusLine4);
            this.panelStatus.Controls.Add(this.labelStatusLine3);
            this.panelStatus.Controls.Add(this.labelStatusLine2);
            this.panelStatus.Controls.Add(this.labelStatusLine1);
            this.panelStatus.Controls.Add(this.labelStatusTitle);
            this.panelStatus.Location = new System.Drawing.Point(89, 240);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(449, 141);
            this.panelStatus.TabIndex = 56;
            // 
            // labelStatusLine4
            // 
            this.labelStatusLine4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelStatusLine4.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelStatusLine4.Location = new System.Drawing.Point(113, 111);
            this.labelStatusLine4.Name = "labelStatusLine4";
            this.labelStatusLine4.Size = new System.Drawing.Size(314, 20);
            this.labelStatusLine4.TabIndex = 5;
            // 
            // labelStatusLine3
            // 
            this.labelStatusLine3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelStatusLine3.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelStatusLine3.Location = new System.Drawing.Point(113, 85);
            this.labelStatusLine3.Name = "labelStatusLine3";
            this.labelStatusLine3.Size = new System.Drawing.Size(314, 20);
            this.labelStatusLine3.TabIndex = 6;
            // 
            // labelStatusLine2
            // 
            this.labelStatusLine2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelStatusLine2.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelStatusLine2.Location = new System.Drawing.Point(113, 59);
            this.labelStatusLine2.Name = "labelStatusLine2";
            this.labelStatusLine2.Size = new System.Drawing.Size(314, 20);
            this.labelStatusLine2.TabIndex = 7;
            // 
            // labelStatusLine1
            // 
            this.labelStatusLine1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelStatusLine1.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelStatusLine1.Location = new System.Drawing.Point(113, 33);
            this.labelStatusLine1.Name = "labelStatusLine1";
            this.labelStatusLine1.Size = new System.Drawing.Size(314, 20);
            this.labelStatusLine1.TabIndex = 8;
            // 
            // labelStatusTitle
            // 
            this.labelStatusTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelStatusTitle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusTitle.Location = new System.Drawing.Point(89, 7);
            this.labelStatusTitle.Name = "labelStatusTitle";
            this.labelStatusTitle.Size = new System.Drawing.Size(234, 20);
            this.labelStatusTitle.TabIndex = 9;
            this.labelStatusTitle.Text = "Status";
            this.labelStatusTitle.Visible = false;
            // 
            // panelSerialSettings
            // 
            this.panelSerialSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelSerialSettings.Controls.Add(this.comboBoxMode);
            this.panelSerialSettings.Controls.Add(this.labelMode);
            this.panelSerialSettings.Controls.Add(this.comboBoxBaudRate);
            this.panelSerialSettings.Controls.Add(this.labeiBaudRate);
            this.panelSerialSettings.Controls.Add(this.comboBoxPorts);
            this.panelSerialSettings.Controls.Add(this.labelPortName);
            this.panelSerialSettings.Controls.Add(this.labelSerialPortSelection);
            this.panelSerialSettings.Location = new System.Drawing.Point(90, 42);
            this.panelSerialSettings.Name = "panelSerialSettings";
            this.panelSerialSettings.Size = new System.Drawing.Size(448, 151);
            this.panelSerialSettings.TabIndex = 57;
            // 
            // comboBoxConnectionType
            // 
            this.comboBoxConnectionType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBoxConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnectionType.Font = new System.Drawing.Font("Verdana", 9F);
            this.comboBoxConnectionType.Items.AddRange(new object[] {
            "Serial",
            "TCP/IP"});
            this.comboBoxConnectionType.Location = new System.Drawing.Point(296, 14);
            this.comboBoxConnectionType.Name = "comboBoxConnectionType";
            this.comboBoxConnectionType.Size = new System.Drawing.Size(121, 22);
            this.comboBoxConnectionType.TabIndex = 64;
            // 
            // labelConnectionType
            // 
            this.labelConnectionType.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelConnectionType.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.labelConnectionType.Location = new System.Drawing.Point(166, 15);
            this.labelConnectionType.Name = "labelConnectionType";
            this.labelConnectionType.Size = new System.Drawing.Size(146, 20);
            this.labelConnectionType.TabIndex = 65;
            this.labelConnectionType.Text = "Connection Type";
            // 
            // panelTCPIPSettings
            // 
            this.panelTCPIPSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelTCPIPSettings.Controls.Add(this.textBoxPort);
            this.panelTCPIPSettings.Controls.Add(this.textBoxIP);
            this.panelTCPIPSettings.Controls.Add(this.labelTCPIPSettings);
            this.panelTCPIPSettings.Controls.Add(this.labelPort);
            this.panelTCPIPSettings.Controls.Add(this.labelIP);
            this.panelTCPIPSettings.Location = new System.Drawing.Point(90, 42);
            this.panelTCPIPSettings.Name = "panelTCPIPSettings";
            this.panelTCPIPSettings.Size = new System.Drawing.Size(449, 151);
            this.panelTCPIPSettings.TabIndex = 67;
            // 
            // textBoxPort
            // 
            this.textBoxPort.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxPort.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxPort.Location = new System.Drawing.Point(193, 82);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(127, 22);
            this.textBoxPort.TabIndex = 63;
            // 
            // textBoxIP
            // 
            this.textBoxIP.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBoxIP.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBoxIP.Location = new System.Drawing.Point(193, 57);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(127, 22);
            this.textBoxIP.TabIndex = 62;
            // 
            // labelTCPIPSettings
            // 
            this.labelTCPIPSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelTCPIPSettings.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.labelTCPIPSettings.Location = new System.Drawing.Point(116, 24);
            this.labelTCPIPSettings.Name = "labelTCPIPSettings";
            this.labelTCPIPSettings.Size = new System.Drawing.Size(217, 16);
            this.labelTCPIPSettings.TabIndex = 64;
            this.labelTCPIPSettings.Text = "TCP/IP Settings";
            // 
            // labelPort
            // 
            this.labelPort.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelPort.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelPort.Location = new System.Drawing.Point(128, 85);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(59, 16);
            this.labelPort.TabIndex = 65;
            this.labelPort.Text = "Port:";
            // 
            // labelIP
            // 
            this.labelIP.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelIP.Font = new System.Drawing.Font("Verdana", 9F);
            this.labelIP.Location = new System.Drawing.Point(128, 60);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(59, 16);
            this.labelIP.TabIndex = 66;
            this.labelIP.Text = "IP:";
            // 
            // panelCANSettings
            // 
            this.panelCANSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelCANSettings.Controls.Add(this.textBox1);
            this.panelCANSettings.Controls.Add(this.textBox2);
            this.panelCANSettings.Controls.Add(this.label3);
            this.panelCANSettings.Controls.Add(this.label4);
            this.panelCANSettings.Controls.Add(this.label2);
            this.panelCANSettings.Location = new System.Drawing.Point(91, 44);
            this.panelCANSettings.Name = "panelCANSettings";
            this.panelCANSettings.Size = new System.Drawing.Size(449, 151);
            this.panelCANSettings.TabIndex = 68;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(167, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 16);
            this.label2.TabIndex = 65;
            this.label2.Text = "CAN Settings:";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBox1.Enabled = false;
            this.textBox1.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBox1.Location = new System.Drawing.Point(182, 89);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(127, 22);
            this.textBox1.TabIndex = 68;
            this.textBox1.Text = "250 kbps";
            // 
            // textBox2
            // 
            this.textBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.textBox2.Enabled = false;
            this.textBox2.Font = new System.Drawing.Font("Verdana", 9F);
            this.textBox2.Location = new System.Drawing.Point(182, 64);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(127, 22);
            this.textBox2.TabIndex = 67;
            this.textBox2.Text = "NMEA2000";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.Font = new System.Drawing.Font("Verdana", 9F);
            this.label3.Location = new System.Drawing.Point(89, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 16);
            this.label3.TabIndex = 69;
            this.label3.Text = "Baud Rate:";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.Font = new System.Drawing.Font("Verdana", 9F);
            this.label4.Location = new System.Drawing.Point(120, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 70;
            this.label4.Text = "Mode:";
            // 
            // ConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(618, 435);
            this.Controls.Add(this.comboBoxConnectionType);
            this.Controls.Add(this.labelConnectionType);
            this.Controls.Add(this.buttonDemo);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.panelSerialSettings);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelDemoFile);
            this.Controls.Add(this.panelTCPIPSettings);
            this.Controls.Add(this.panelCANSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ConnectionControl";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Connect";
            this.panelDemoFile.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelSerialSettings.ResumeLayout(false);
            this.panelTCPIPSettings.ResumeLayout(false);
            this.panelTCPIPSettings.PerformLayout();
            this.panelCANSettings.ResumeLayout(false);
            this.panelCANSettings.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
