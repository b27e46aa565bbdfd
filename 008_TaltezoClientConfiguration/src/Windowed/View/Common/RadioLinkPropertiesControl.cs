/*
 * A WinForms control for editing radio link settings: interface name, timeout, vessel ID,
 * monitoring point, frequency and TDMA slot. Each setting is held in a DirtyValue. When a
 * DirtyValue's initial value changes, its handler writes the value into the matching widget with
 * events suspended, so the widget's change handler does not store it back. User edits go the other
 * way: change and commit handlers parse the widget into the DirtyValue, and every ValueChanged is
 * forwarded as a configuration change. Setting Type shows or hides control groups, restacks the
 * panels and resizes the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Common.Controls;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
	internal class RadioLinkPropertiesControl : CommunicationBaseControl
	{
		/// <summary>
		/// The link type last assigned through Type; it decides which groups of controls are
		/// visible.
		/// </summary>
		private RadioLinkProperties.ERadioLinkType _type;
		private readonly DirtyValue<string> _interfaceName;
		private readonly DirtyValue<int> _timeout;
		private readonly DirtyValue<int> _vesselID;
		private readonly DirtyValue<string> _monitoringPoint;
		private readonly DirtyValue<int> _frequency;
		private readonly DirtyValue<int> _slotNumber;
		
		/// <summary>
		/// The ShowTimeout setter applies this flag directly, while Type applies it combined with
		/// the link type, so whichever is set last decides the timeout controls' visibility.
		/// </summary>
		private bool _showTimeout;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			grpRadioLink = new CaldeviaExpandableGroupBox();
			pnlMonitoringPoint = new CaldeviaPanel();
			lblMP = new CaldeviaLabel();
			combMP = new CaldeviaComboBox();
			pnlVcu = new CaldeviaPanel();
			combSlotNumber = new CaldeviaAdvancedComboBox();
			lblFrequency = new CaldeviaLabel();
			lblSlotNumber = new CaldeviaLabel();
			txtFrequency = new CaldeviaLimitedTextBox();
			txtVesselID = new CaldeviaLimitedTextBox();
			lblVesselID = new CaldeviaLabel();
			txtTimeout = new CaldeviaLimitedTextBox();
			txtName = new CaldeviaTextBox();
			lblTimeout = new CaldeviaLabel();
			lblName = new CaldeviaLabel();
			grpRadioLink.SuspendLayout();
			pnlMonitoringPoint.SuspendLayout();
			pnlVcu.SuspendLayout();
			SuspendLayout();
			// 
			// grpRadioLink
			// 
			grpRadioLink.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
			grpRadioLink.AnimateControl = false;
			grpRadioLink.Controls.Add(pnlMonitoringPoint);
			grpRadioLink.Controls.Add(pnlVcu);
			grpRadioLink.Controls.Add(txtVesselID);
			grpRadioLink.Controls.Add(lblVesselID);
			grpRadioLink.Controls.Add(txtTimeout);
			grpRadioLink.Controls.Add(txtName);
			grpRadioLink.Controls.Add(lblTimeout);
			grpRadioLink.Controls.Add(lblName);
			grpRadioLink.Expanded = true;
			grpRadioLink.ExpandedHeight = 100;
			grpRadioLink.Location = new Point(0, 0);
			grpRadioLink.Name = "grpRadioLink";
			grpRadioLink.Size = new Size(578, 108);
			grpRadioLink.TabIndex = 1;
			grpRadioLink.TabStop = false;
			grpRadioLink.Text = "Radio link properties";
			// 
			// pnlMonitoringPoint
			// 
			pnlMonitoringPoint.BackColor = Color.FromArgb(239, 239, 239);
			pnlMonitoringPoint.Controls.Add(lblMP);
			pnlMonitoringPoint.Controls.Add(combMP);
			pnlMonitoringPoint.DrawEdge = false;
			pnlMonitoringPoint.Location = new Point(21, 76);
			pnlMonitoringPoint.Name = "pnlMonitoringPoint";
			pnlMonitoringPoint.Size = new Size(405, 28);
			pnlMonitoringPoint.TabIndex = 15;
			// 
			// lblMP
			// 
			lblMP.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			lblMP.AutoSize = true;
			lblMP.BackColor = Color.FromArgb(239, 239, 239);
			lblMP.FontColour = CaldeviaColourTypes.GrayText;
			lblMP.FontType = CaldeviaFontTypes.Bold;
			lblMP.ForeColor = Color.Black;
			lblMP.Location = new Point(135, 6);
			lblMP.Name = "lblMP";
			lblMP.Size = new Size(155, 15);
			lblMP.TabIndex = 11;
			lblMP.Text = "Monitoring point to transmit";
			lblMP.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// combMP
			// 
			combMP.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			combMP.BackColor = Color.White;
			combMP.DropDownStyle = ComboBoxStyle.DropDownList;
			combMP.Font = new Font("Arial", 9F);
			combMP.ForeColor = Color.Black;
			combMP.FormattingEnabled = true;
			combMP.Location = new Point(296, 3);
			combMP.Name = "combMP";
			combMP.Size = new Size(101, 23);
			combMP.TabIndex = 10;
			combMP.SelectionChangeCommitted += OnMonitoringPointCommitted;
			// 
			// pnlVcu
			// 
			pnlVcu.BackColor = Color.FromArgb(239, 239, 239);
			pnlVcu.Controls.Add(combSlotNumber);
			pnlVcu.Controls.Add(lblFrequency);
			pnlVcu.Controls.Add(lblSlotNumber);
			pnlVcu.Controls.Add(txtFrequency);
			pnlVcu.DrawEdge = false;
			pnlVcu.Location = new Point(21, 43);
			pnlVcu.Name = "pnlVcu";
			pnlVcu.Size = new Size(405, 27);
			pnlVcu.TabIndex = 14;
			// 
			// combSlotNumber
			// 
			combSlotNumber.AdvancedItem = null;
			combSlotNumber.AdvancedToolTipText = "Format selected in advanced mode. Click to change";
			combSlotNumber.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			combSlotNumber.BackColor = Color.White;
			combSlotNumber.DefaultIndex = 0;
			combSlotNumber.DropDownStyle = ComboBoxStyle.DropDownList;
			combSlotNumber.Font = new Font("Arial", 9F);
			combSlotNumber.ForeColor = Color.Black;
			combSlotNumber.FormattingEnabled = true;
			combSlotNumber.Location = new Point(296, 3);
			combSlotNumber.Name = "combSlotNumber";
			combSlotNumber.ShowAdvancedItemValue = false;
			combSlotNumber.Size = new Size(101, 23);
			combSlotNumber.TabIndex = 12;
			combSlotNumber.SelectionChangeCommitted += OnSlotNumberCommitted;
			// 
			// lblFrequency
			// 
			lblFrequency.AutoSize = true;
			lblFrequency.BackColor = Color.FromArgb(239, 239, 239);
			lblFrequency.FontColour = CaldeviaColourTypes.GrayText;
			lblFrequency.FontType = CaldeviaFontTypes.Bold;
			lblFrequency.ForeColor = Color.Black;
			lblFrequency.Location = new Point(4, 6);
			lblFrequency.Name = "lblFrequency";
			lblFrequency.Size = new Size(96, 15);
			lblFrequency.TabIndex = 1;
			lblFrequency.Text = "Frequency [MHz]";
			lblFrequency.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblSlotNumber
			// 
			lblSlotNumber.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			lblSlotNumber.AutoSize = true;
			lblSlotNumber.BackColor = Color.FromArgb(239, 239, 239);
			lblSlotNumber.FontColour = CaldeviaColourTypes.GrayText;
			lblSlotNumber.FontType = CaldeviaFontTypes.Bold;
			lblSlotNumber.ForeColor = Color.Black;
			lblSlotNumber.Location = new Point(229, 6);
			lblSlotNumber.Name = "lblSlotNumber";
			lblSlotNumber.Size = new Size(61, 15);
			lblSlotNumber.TabIndex = 6;
			lblSlotNumber.Text = "TDMA slot";
			lblSlotNumber.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtFrequency
			// 
			txtFrequency.BackColor = Color.White;
			txtFrequency.Font = new Font("Arial", 9F);
			txtFrequency.ForeColor = Color.Black;
			txtFrequency.Location = new Point(106, 3);
			txtFrequency.MaxLength = 20;
			txtFrequency.Name = "txtFrequency";
			txtFrequency.RegexPattern = "^[\\d]$";
			txtFrequency.Size = new Size(101, 21);
			txtFrequency.TabIndex = 5;
			txtFrequency.TextAlign = HorizontalAlignment.Right;
			txtFrequency.TextChanged += OnFrequencyChanged;
			// 
			// txtVesselID
			// 
			txtVesselID.BackColor = Color.White;
			txtVesselID.Font = new Font("Arial", 9F);
			txtVesselID.ForeColor = Color.Black;
			txtVesselID.Location = new Point(317, 16);
			txtVesselID.MaxLength = 5;
			txtVesselID.Name = "txtVesselID";
			txtVesselID.RegexPattern = "^[\\d]$";
			txtVesselID.Size = new Size(101, 21);
			txtVesselID.TabIndex = 9;
			txtVesselID.TextAlign = HorizontalAlignment.Right;
			txtVesselID.TextChanged += OnVesselIDChanged;
			// 
			// lblVesselID
			// 
			lblVesselID.AutoSize = true;
			lblVesselID.BackColor = Color.FromArgb(239, 239, 239);
			lblVesselID.FontColour = CaldeviaColourTypes.GrayText;
			lblVesselID.FontType = CaldeviaFontTypes.Bold;
			lblVesselID.ForeColor = Color.Black;
			lblVesselID.Location = new Point(250, 19);
			lblVesselID.Name = "lblVesselID";
			lblVesselID.Size = new Size(59, 15);
			lblVesselID.TabIndex = 8;
			lblVesselID.Text = "Vessel ID";
			lblVesselID.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// txtTimeout
			// 
			txtTimeout.BackColor = Color.White;
			txtTimeout.Font = new Font("Arial", 9F);
			txtTimeout.ForeColor = Color.Black;
			txtTimeout.Location = new Point(514, 16);
			txtTimeout.MaxLength = 10;
			txtTimeout.Name = "txtTimeout";
			txtTimeout.RegexPattern = "^[\\d]$";
			txtTimeout.Size = new Size(46, 21);
			txtTimeout.TabIndex = 2;
			txtTimeout.TextAlign = HorizontalAlignment.Right;
			txtTimeout.TextChanged += OnTimeOutChanged;
			// 
			// txtName
			// 
			txtName.BackColor = Color.White;
			txtName.Font = new Font("Arial", 9F);
			txtName.ForeColor = Color.Black;
			txtName.Location = new Point(127, 16);
			txtName.Name = "txtName";
			txtName.Size = new Size(101, 21);
			txtName.TabIndex = 0;
			txtName.TextChanged += OnInterfaceNameChanged;
			// 
			// lblTimeout
			// 
			lblTimeout.AutoSize = true;
			lblTimeout.BackColor = Color.FromArgb(239, 239, 239);
			lblTimeout.FontColour = CaldeviaColourTypes.GrayText;
			lblTimeout.FontType = CaldeviaFontTypes.Bold;
			lblTimeout.ForeColor = Color.Black;
			lblTimeout.Location = new Point(440, 19);
			lblTimeout.Name = "lblTimeout";
			lblTimeout.Size = new Size(68, 15);
			lblTimeout.TabIndex = 2;
			lblTimeout.Text = "Timeout [s]";
			lblTimeout.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblName
			// 
			lblName.AutoSize = true;
			lblName.BackColor = Color.FromArgb(239, 239, 239);
			lblName.FontColour = CaldeviaColourTypes.GrayText;
			lblName.FontType = CaldeviaFontTypes.Bold;
			lblName.ForeColor = Color.Black;
			lblName.Location = new Point(25, 19);
			lblName.Name = "lblName";
			lblName.Size = new Size(41, 15);
			lblName.TabIndex = 0;
			lblName.Text = "Name";
			lblName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // RadioLinkPropertiesControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(grpRadioLink);
            Name = "RadioLinkPropertiesControl";
            Size = new Size(578, 111);
            grpRadioLink.ResumeLayout(false);
            grpRadioLink.PerformLayout();
            pnlMonitoringPoint.ResumeLayout(false);
            pnlMonitoringPoint.PerformLayout();
            pnlVcu.ResumeLayout(false);
            pnlVcu.PerformLayout();
            ResumeLayout(false);
        }

		#endregion

		private IContainer components;
		private CaldeviaExpandableGroupBox grpRadioLink;
		private CaldeviaLabel lblFrequency;
		private CaldeviaLimitedTextBox txtTimeout;
		private CaldeviaTextBox txtName;
		private CaldeviaLabel lblTimeout;
		private CaldeviaLabel lblName;
		private CaldeviaLimitedTextBox txtFrequency;
		private CaldeviaLabel lblSlotNumber;
		private CaldeviaLabel lblVesselID;
		private CaldeviaLimitedTextBox txtVesselID;
		private CaldeviaLabel lblMP;
		private CaldeviaComboBox combMP;
		private CaldeviaAdvancedComboBox combSlotNumber;
		private CaldeviaPanel pnlVcu;
		private CaldeviaPanel pnlMonitoringPoint;

		public RadioLinkPropertiesControl()
		{
			_interfaceName = new DirtyValue<string>();
			_interfaceName.InitialValueChanged += OnInterfaceNameInitialValueChanged;
			_interfaceName.ValueChanged += OnDataFieldChanged;

			_timeout = new DirtyValue<int>();
			_timeout.InitialValueChanged += OnTimeoutInitialValueChanged;
			_timeout.ValueChanged += OnDataFieldChanged;

			_vesselID = new DirtyValue<int>();
			_vesselID.InitialValueChanged += OnVesselIDInitialValueChanged;
			_vesselID.ValueChanged += OnDataFieldChanged;

			_monitoringPoint = new DirtyValue<string>();
			_monitoringPoint.InitialValueChanged += OnMonitoringPointInitialValueChanged;
			_monitoringPoint.ValueChanged += OnDataFieldChanged;

			_frequency = new DirtyValue<int>();
			_frequency.InitialValueChanged += OnFrequencyInitialValueChanged;
			_frequency.ValueChanged += OnDataFieldChanged;

			_slotNumber = new DirtyValue<int>();
			_slotNumber.InitialValueChanged += OnSlotNumberInitialValueChanged;
			_slotNumber.ValueChanged += OnDataFieldChanged;

			InitializeComponent();
		}

		public RadioLinkProperties.ERadioLinkType Type
		{
			get { return _type; }
			set
			{
				_type = value;
				// Besides visibility, this also restacks the panels and recomputes the control's
				// Height.
				ShowHideControls(_type);
			}
		}

		public DirtyValue<string> InterfaceName
		{
			get { return _interfaceName; }
		}

		public DirtyValue<int> Timeout
		{
			get { return _timeout; }
		}

		public bool ShowTimeout
		{
			get { return _showTimeout; }
			set
			{
				_showTimeout = value;
				lblTimeout.Visible = _showTimeout;
				txtTimeout.Visible = _showTimeout;
			}
		}

		public DirtyValue<int> VesselID
		{
			get { return _vesselID; }
		}

        public IDictionary<string, string> MonitoringPointDataSource
        {
			set
			{
                // An empty dictionary leaves any earlier binding in place. Keys are shown and
                // values are stored, so MonitoringPoint holds the value, not the display text.
                if (value.Count > 0)
                {
                    combMP.DataSource = DataSourceFromObject(value);
                    combMP.DisplayMember = "Key";
                    combMP.ValueMember = "Value";
                }
			}
		}

		public DirtyValue<string> MonitoringPoint
		{
			get { return _monitoringPoint; }
		}

		public DirtyValue<int> Frequency
		{
			get { return _frequency; }
		}

		public ICollection<int> SlotNumberDataSource
		{
            set
            {
                // Each slot maps to itself, so Key and Value are equal. A duplicate slot in the
                // collection makes Dictionary.Add throw ArgumentException.
                var dict = new Dictionary<int, int>(value.Count);
                foreach (int slot in value)
                {
                    dict.Add(slot, slot);
                }

                combSlotNumber.ValueMember = "Key";
                combSlotNumber.DisplayMember = "Value";
                combSlotNumber.DataSource = DataSourceFromObject(dict);
            }
		}

		public DirtyValue<int> SlotNumber
		{
			get { return _slotNumber; }
		}

		private void OnDataFieldChanged(object sender, EventArgs e)
		{
			// Every DirtyValue's ValueChanged is routed here, so any field edit raises one
			// configuration change.
			OnConfigurationChanged(e);
		}

		private void OnSlotNumberInitialValueChanged(object sender, EventArgs e)
		{
			// Events are suspended so the commit and text handlers do not treat this programmatic
			// update as a user edit.
			SuspendEvents();
			combSlotNumber.SelectedValue = SlotNumber.Value;
			// Stored as AdvancedItem too, which OnSlotNumberCommitted reads back when the box is
			// in advanced mode and nothing in the list is selected.
			combSlotNumber.AdvancedItem = SlotNumber.Value;
			ResumeEvents();
		}

		private void OnFrequencyInitialValueChanged(object sender, EventArgs e)
		{
			SuspendEvents();
            txtFrequency.Text = Taltezo.Services.Conversion.Frequency.FormatFrequency((double)Frequency.Value);
            // The unit label is refreshed only here, from the initial value, and not while the
            // user types a new frequency.
            lblFrequency.Text = String.Format(ENFormat.FrameworkCulture, "Frequency [{0}]", Taltezo.Services.Conversion.Frequency.Unit((double)Frequency.Value));
			ResumeEvents();
		}

		private void OnMonitoringPointInitialValueChanged(object sender, EventArgs e)
		{
			SuspendEvents();
			combMP.SelectedValue = (MonitoringPoint.Value);
			ResumeEvents();
		}

		private void OnVesselIDInitialValueChanged(object sender, EventArgs e)
		{
			SuspendEvents();
			// A fixed culture is used so the text round-trips through the same culture that
			// OnVesselIDChanged parses with.
			txtVesselID.Text = VesselID.Value.ToString(ENFormat.FrameworkCulture);
			ResumeEvents();
		}

		private void OnTimeoutInitialValueChanged(object sender, EventArgs e)
		{
			SuspendEvents();
			txtTimeout.Text = Timeout.Value.ToString(ENFormat.FrameworkCulture);
			ResumeEvents();
		}

		private void OnInterfaceNameInitialValueChanged(object sender, EventArgs e)
		{
			SuspendEvents();
			txtName.Text = InterfaceName.Value;
			ResumeEvents();
		}

		private void OnInterfaceNameChanged(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				// The text is stored unparsed, so an empty name is accepted.
				_interfaceName.Value = txtName.Text;
			}
		}

		private void OnTimeOutChanged(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				int val;
                // A failed parse keeps the old value. MaxLength 10 allows "9999999999", which is
                // above int.MaxValue (2147483647), so TryParse fails and the timeout stays
                // unchanged.
                if (int.TryParse(txtTimeout.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out val))
                {
					_timeout.Value = val;
				}
			}
		}

		private void OnVesselIDChanged(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				int val;
                // MaxLength 5 caps input at 99999, which always fits an int. Only empty or
                // non-numeric text fails to parse here.
                if (int.TryParse(txtVesselID.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out val))
                {
					_vesselID.Value = val;
				}
			}
		}

		private void OnMonitoringPointCommitted(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				// With no selection, an empty string is stored rather than null.
				if (combMP.SelectedValue != null)
				{
					_monitoringPoint.Value = combMP.SelectedValue.ToString();
				} else
				{
					_monitoringPoint.Value = string.Empty;
				}
			}
		}

		private void OnFrequencyChanged(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
                // Unparsable or out-of-range text leaves the previous value in place.
                try
                {
                    // The parsed frequency is converted to int. Values outside int range throw
                    // OverflowException, which the handler below ignores.
                    _frequency.Value = Convert.ToInt32(Taltezo.Services.Conversion.Frequency.ParseFrequency(txtFrequency.Text));
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
			}
		}

		private void OnSlotNumberCommitted(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				if (combSlotNumber.SelectedValue != null)
				{
					// The cast relies on the data source built by SlotNumberDataSource, whose keys
					// are ints.
					SlotNumber.Value = (int) combSlotNumber.SelectedValue;
				} else if (combSlotNumber.InAdvancedMode)
				{
					SlotNumber.Value = (int) combSlotNumber.AdvancedItem;
				} else
				{
					// If there is neither a list selection nor an advanced item, the slot falls
					// back to the fixed value 2.
					SlotNumber.Value = 2;
				}
			}
		}

		private void ShowHideControls(RadioLinkProperties.ERadioLinkType type)
		{
			// Enum values not listed here leave visibility unchanged, but the panels' Height is
			// still recalculated below.
			switch (type)
			{
                case RadioLinkProperties.ERadioLinkType.VCU:
					ShowHideStandardControls(true);
					ShowHideVcuControls(true);
					break;

                case RadioLinkProperties.ERadioLinkType.Other:
                    ShowHideStandardControls(true);
					ShowHideVcuControls(false);
					break;

                case RadioLinkProperties.ERadioLinkType.None:
					ShowHideStandardControls(false);
					ShowHideVcuControls(false);
					break;
			}

            // The monitoring point panel is always the lowest one, so it sets the height. With
            // margins of 3: VCU shown gives 76 + 28 + 3 = 107; VCU hidden gives 43 + 28 + 3 = 74.
            Height = pnlMonitoringPoint.Bottom + pnlMonitoringPoint.Margin.Bottom;
		}

		private void ShowHideStandardControls(bool show)
		{
			lblName.Visible = show;
			txtName.Visible = show;
			// The timeout controls need both ShowTimeout and a link type other than None.
			lblTimeout.Visible = ShowTimeout && show;
			txtTimeout.Visible = ShowTimeout && show;
			lblVesselID.Visible = show;
			txtVesselID.Visible = show;
			pnlMonitoringPoint.Visible = show;
		}

		private void ShowHideVcuControls(bool show)
		{
			pnlVcu.Visible = show;
			if (show)
			{
				// Panels are stacked below the name box. For example, 16 + 21 = 37, plus margins 3
				// + 3, puts pnlVcu at 43; its bottom is 70, which puts the monitoring point panel
				// at 76, matching the designer layout.
				pnlVcu.Top = txtName.Bottom + txtName.Margin.Bottom + pnlVcu.Margin.Top;
				pnlMonitoringPoint.Top = pnlVcu.Bottom + pnlVcu.Margin.Bottom + pnlMonitoringPoint.Margin.Top;
			} else
			{
				// Without the VCU panel, the monitoring point panel moves up to where pnlVcu would
				// sit (43 with default margins).
				pnlMonitoringPoint.Top = txtName.Bottom + txtName.Margin.Bottom + pnlMonitoringPoint.Margin.Top;
			}
		}
	}
}
