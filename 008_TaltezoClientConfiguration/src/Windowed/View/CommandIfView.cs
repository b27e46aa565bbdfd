/*
 * Shows one labelled text box for the command interface's TCP port and exposes its raw text
 * through TcpPort. Each text change, whether typed or set from code, passes through
 * OnTcpPortChanged to the inherited RaiseDataChangedEvent, so listeners learn of edits as they
 * happen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public class CommandIfView : BaseView, ICommandIfView, IPortMonitorView
    {
        private System.ComponentModel.IContainer components;
        private CaldeviaLabel stxLabel5;
        private CaldeviaTextBox tbTcpPort;
        private CaldeviaGroupBox stxGroupBox1;

        public CommandIfView():base()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            tbTcpPort.Clear();
        }

        /// <summary>
        /// Returns the text as it stands, with no parsing or range check; typed input is capped at
        /// 10 characters by MaxLength.
        /// </summary>
        public string TcpPort
        {
            get { return tbTcpPort.Text; }
            set { tbTcpPort.Text = value; }
        }
        #region Eventhandlers TcpPort
        private void OnTcpPortChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.stxLabel5 = new CaldeviaLabel();
            this.tbTcpPort = new CaldeviaTextBox();
            this.stxGroupBox1 = new CaldeviaGroupBox();
            this.stxGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // stxLabel5
            // 
            this.stxLabel5.AutoSize = true;
            this.stxLabel5.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel5.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel5.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel5.ForeColor = Color.Black;
            this.stxLabel5.Location = new Point(16, 22);
            this.stxLabel5.Name = "stxLabel5";
            this.stxLabel5.Size = new Size(55, 15);
            this.stxLabel5.TabIndex = 0;
            this.stxLabel5.Text = "TCP port";
            this.stxLabel5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbTcpPort
            // 
            this.tbTcpPort.BackColor = Color.White;
            this.tbTcpPort.Font = new Font("Arial", 9F);
            this.tbTcpPort.ForeColor = Color.Black;
            this.tbTcpPort.Location = new Point(122, 19);
            this.tbTcpPort.MaxLength = 10;
            this.tbTcpPort.Name = "tbTcpPort";
            this.tbTcpPort.Size = new Size(66, 21);
            this.tbTcpPort.TabIndex = 1;
            this.tbTcpPort.TextChanged += new EventHandler(this.OnTcpPortChanged);
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Controls.Add(this.stxLabel5);
            this.stxGroupBox1.Controls.Add(this.tbTcpPort);
            this.stxGroupBox1.Location = new Point(0, 3);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new Size(216, 55);
            this.stxGroupBox1.TabIndex = 2;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "Command interface parameters";
            // 
            // CommandIfView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.stxGroupBox1);
            this.Name = "CommandIfView";
            this.Size = new Size(353, 135);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
