/*
 * Shows a simulation option group box: a Simulate check box and an interval box in ms, exposed as
 * Simulate and SimulationInterval. Ticking the check box enables the interval controls, and both
 * check and text changes report a configuration change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
	internal class SimulatePropertiesControl : CommunicationBaseControl
	{
		private IContainer components;

		private Taltezo.UI.Controls.CaldeviaExpandableGroupBox grpSimulateSettings;

		private CaldeviaLimitedTextBox txtSimulationInterval;

		private Taltezo.UI.Controls.CaldeviaLabel lblSimulationIntervalUnit;

		private Taltezo.UI.Controls.CaldeviaLabel lblSimulationInterval;

		private Taltezo.UI.Controls.CaldeviaCheckBox chkSimulate;

		public bool Simulate
		{
			get
			{
				return chkSimulate.Checked;
			}
			set
			{
				chkSimulate.Checked = value;
			}
		}

		public int SimulationInterval
		{
			get
			{
				int num = 0;
				// Text that does not parse as an integer, such as empty text, leaves num at 0, so
				// the getter returns 0 instead of throwing.
				int.TryParse(txtSimulationInterval.Text, System.Globalization.NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.FrameworkCulture, out num);
				return num;
			}
			set
			{
				txtSimulationInterval.Text = value.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.grpSimulateSettings = new Taltezo.UI.Controls.CaldeviaExpandableGroupBox();
			this.txtSimulationInterval = new CaldeviaLimitedTextBox();
			this.lblSimulationIntervalUnit = new Taltezo.UI.Controls.CaldeviaLabel();
			this.lblSimulationInterval = new Taltezo.UI.Controls.CaldeviaLabel();
			this.chkSimulate = new Taltezo.UI.Controls.CaldeviaCheckBox();
			this.grpSimulateSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSimulateSettings
			// 
			this.grpSimulateSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.grpSimulateSettings.AnimateControl = false;
			this.grpSimulateSettings.Controls.Add(this.txtSimulationInterval);
			this.grpSimulateSettings.Controls.Add(this.lblSimulationIntervalUnit);
			this.grpSimulateSettings.Controls.Add(this.lblSimulationInterval);
			this.grpSimulateSettings.Controls.Add(this.chkSimulate);
			this.grpSimulateSettings.Expanded = true;
			this.grpSimulateSettings.ExpandedHeight = 100;
			this.grpSimulateSettings.Location = new System.Drawing.Point(0, 0);
			this.grpSimulateSettings.Name = "grpSimulateSettings";
			this.grpSimulateSettings.Size = new System.Drawing.Size(362, 45);
			this.grpSimulateSettings.TabIndex = 1;
			this.grpSimulateSettings.TabStop = false;
			this.grpSimulateSettings.Text = "Simulation options";
			// 
			// txtSimulationInterval
			// 
			this.txtSimulationInterval.BackColor = System.Drawing.Color.White;
			this.txtSimulationInterval.Enabled = false;
			this.txtSimulationInterval.Font = new System.Drawing.Font("Arial", 9f);
			this.txtSimulationInterval.ForeColor = System.Drawing.Color.Black;
			this.txtSimulationInterval.Location = new System.Drawing.Point(231, 17);
			this.txtSimulationInterval.MaxLength = 10;
			this.txtSimulationInterval.Name = "txtSimulationInterval";
			this.txtSimulationInterval.RegexPattern = "^[\\d]$";
			this.txtSimulationInterval.Size = new System.Drawing.Size(49, 21);
			this.txtSimulationInterval.TabIndex = 3;
			this.txtSimulationInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtSimulationInterval.TextChanged += new System.EventHandler(this.OnConfigurationChanged);
			// 
			// lblSimulationIntervalUnit
			// 
			this.lblSimulationIntervalUnit.AutoSize = true;
			this.lblSimulationIntervalUnit.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.lblSimulationIntervalUnit.Enabled = false;
			this.lblSimulationIntervalUnit.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.GroupboxLabel;
			this.lblSimulationIntervalUnit.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
			this.lblSimulationIntervalUnit.ForeColor = System.Drawing.Color.Black;
			this.lblSimulationIntervalUnit.Location = new System.Drawing.Point(286, 21);
			this.lblSimulationIntervalUnit.Name = "lblSimulationIntervalUnit";
			this.lblSimulationIntervalUnit.Size = new System.Drawing.Size(25, 15);
			this.lblSimulationIntervalUnit.TabIndex = 2;
			this.lblSimulationIntervalUnit.Text = "ms";
			this.lblSimulationIntervalUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSimulationInterval
			// 
			this.lblSimulationInterval.AutoSize = true;
			this.lblSimulationInterval.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
			this.lblSimulationInterval.Enabled = false;
			this.lblSimulationInterval.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.GroupboxLabel;
			this.lblSimulationInterval.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
			this.lblSimulationInterval.ForeColor = System.Drawing.Color.Black;
			this.lblSimulationInterval.Location = new System.Drawing.Point(117, 21);
			this.lblSimulationInterval.Name = "lblSimulationInterval";
			this.lblSimulationInterval.Size = new System.Drawing.Size(108, 15);
			this.lblSimulationInterval.TabIndex = 1;
			this.lblSimulationInterval.Text = "Simulation interval";
			this.lblSimulationInterval.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chkSimulate
			// 
			this.chkSimulate.AutoSize = true;
			this.chkSimulate.Cursor = System.Windows.Forms.Cursors.UpArrow;
			this.chkSimulate.Location = new System.Drawing.Point(25, 21);
			this.chkSimulate.Name = "chkSimulate";
			this.chkSimulate.Size = new System.Drawing.Size(71, 15);
			this.chkSimulate.TabIndex = 0;
			this.chkSimulate.Text = "Simulate";
			this.chkSimulate.UseVisualStyleBackColor = true;
			this.chkSimulate.CheckedChanged += new System.EventHandler(this.OnSimulateCheckedChanged);
			// 
			// SimulatePropertiesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpSimulateSettings);
			this.Name = "SimulatePropertiesControl";
			this.Size = new System.Drawing.Size(362, 45);
			this.grpSimulateSettings.ResumeLayout(false);
			this.grpSimulateSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		public SimulatePropertiesControl()
		{
			this.InitializeComponent();
		}

		private void OnSimulateCheckedChanged(object sender, EventArgs e)
		{
			// The interval label, box and unit start disabled and follow the check box from here;
			// setting Simulate to a new value also runs this.
			this.lblSimulationInterval.Enabled = this.chkSimulate.Checked;
			this.txtSimulationInterval.Enabled = this.chkSimulate.Checked;
			this.lblSimulationIntervalUnit.Enabled = this.chkSimulate.Checked;
			this.OnConfigurationChanged(e);
		}

		/// <summary>
		/// Lets the TextChanged event reach the OnConfigurationChanged(EventArgs) overload.
		/// </summary>
		private void OnConfigurationChanged(object sender, EventArgs e)
		{
			this.OnConfigurationChanged(e);
		}
	}
}
