/*
 * Provides a one-field Ethernet settings panel whose port text box checks its text when focus
 * leaves it, shows a red error label for bad input, and exposes the port as a ushort.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using System.Text.RegularExpressions;

namespace Taltezo.HmiLib.OptionPages.ChildControls
{
	public class RovEthernetConfig : CaldeviaUserControl
	{
		private IContainer components;
		private CaldeviaGroupBox caldeviaGroupBox1;
		private CaldeviaLabel lblMessage;
		private CaldeviaTextBox txtPort;
		private CaldeviaLabel lblPort;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.caldeviaGroupBox1 = new CaldeviaGroupBox();
			this.lblMessage = new CaldeviaLabel();
			this.txtPort = new CaldeviaTextBox();
			this.lblPort = new CaldeviaLabel();
			this.caldeviaGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// caldeviaGroupBox1
			// 
			this.caldeviaGroupBox1.Controls.Add(this.lblMessage);
			this.caldeviaGroupBox1.Controls.Add(this.txtPort);
			this.caldeviaGroupBox1.Controls.Add(this.lblPort);
			this.caldeviaGroupBox1.Dock = DockStyle.Fill;
			this.caldeviaGroupBox1.FontType = CaldeviaFontTypes.Normal;
			this.caldeviaGroupBox1.Location = new Point(0, 0);
			this.caldeviaGroupBox1.Name = "caldeviaGroupBox1";
			this.caldeviaGroupBox1.Size = new Size(318, 55);
			this.caldeviaGroupBox1.TabIndex = 0;
			this.caldeviaGroupBox1.TabStop = false;
			this.caldeviaGroupBox1.Text = "Ethernet settings";
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblMessage.AutoSize = true;
			this.lblMessage.BackColor = Color.Transparent;
			this.lblMessage.FontColour = CaldeviaColourTypes.Error;
			this.lblMessage.FontType = CaldeviaFontTypes.Normal;
			this.lblMessage.ForeColor = Color.Red;
			this.lblMessage.Location = new Point(235, 22);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(74, 15);
			this.lblMessage.TabIndex = 12;
			this.lblMessage.Text = "* invalid port";
			this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
			this.lblMessage.Visible = false;
			// 
			// txtPort
			// 
			this.txtPort.BackColor = Color.White;
			this.txtPort.Font = new Font("Arial", 9F);
			this.txtPort.FontType = CaldeviaFontTypes.Normal;
			this.txtPort.ForeColor = Color.Black;
			this.txtPort.Location = new Point(98, 19);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new Size(131, 21);
			this.txtPort.TabIndex = 11;
			this.txtPort.Text = "4331";
			this.txtPort.TextAlign = HorizontalAlignment.Right;
			this.txtPort.Validating += new CancelEventHandler(this.txtPort_Validating);
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.BackColor = Color.Transparent;
			this.lblPort.FontColour = CaldeviaColourTypes.Text;
			this.lblPort.FontType = CaldeviaFontTypes.Normal;
			this.lblPort.ForeColor = Color.Black;
			this.lblPort.Location = new Point(6, 22);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new Size(29, 15);
			this.lblPort.TabIndex = 10;
			this.lblPort.Text = "Port";
			this.lblPort.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// RovEthernetConfig
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.caldeviaGroupBox1);
			this.Name = "RovEthernetConfig";
			this.Size = new Size(318, 55);
			this.caldeviaGroupBox1.ResumeLayout(false);
			this.caldeviaGroupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		public ushort Port
		{
			get
			{
				try
				{
					return ushort.Parse(txtPort.Text);
				}
				catch
				{
					// Text that does not parse, such as empty text, letters or "70000", reads back
					// as 0.
					return 0;
				}
			}
			set
			{
				txtPort.Text = value.ToString();
			}
		}

		public RovEthernetConfig()
		{
			InitializeComponent();
		}

		private void txtPort_Validating(object sender, CancelEventArgs e)
		{
			if (!ValidPort(txtPort.Text))
			{
				// Cancelling keeps focus in the box until the port is corrected.
				e.Cancel = true;
				txtPort.Select(0, txtPort.Text.Length);
				lblMessage.Visible = true;
			}
			else
				lblMessage.Visible = false;
		}

		static bool ValidPort(string port)
		{
			Regex reg = new Regex(@"^\d+$");
			ushort value;
			// The digits-only pattern rejects text TryParse would accept, like "+80" or " 80";
			// TryParse then rejects values above 65535.
			return reg.IsMatch(port) && ushort.TryParse(port, out value);
		}

	}
}
