/*
 * Edits the incoming-telegram settings of a communication link: format, timeout, interval,
 * priority, checksum flag, fixed heading, GGA/VTG interval and DP-target flag, each held in a
 * DirtyValue. Data flows two ways. When a DirtyValue raises InitialValueChanged, its handler
 * writes the value into the matching widget between SuspendEvents and ResumeEvents. When the user
 * edits a widget, its change handler parses the text and sets DirtyValue.Value, whose ValueChanged
 * reaches OnConfigurationChanged. The format drives the layout: ShowHideControls shows or hides
 * the other fields and recomputes the control's height, and a format value not found in
 * FormatDataSource swaps the combo box for a read-only advanced label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;
using Taltezo.Services.Calculations;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
	internal class TelegramInPropertiesControl : CommunicationBaseControl
	{
		/// <summary>
		/// Given a format value, answers whether the checksum check box is shown; ShowHideControls
		/// calls it.
		/// </summary>
		public delegate bool CheckSumRequiredTest(string format);

		public event EventHandler AdvancedFormatClick;

		/// <summary>
		/// The constructor routes each field's InitialValueChanged to a handler that fills one
		/// widget, and its ValueChanged to OnDataFieldChanged.
		/// </summary>
		private readonly DirtyValue<string> _format;
		private readonly DirtyValue<int> _timeOut;
		private readonly DirtyValue<double> _interval;
		private readonly DirtyValue<int> _priority;
		private readonly DirtyValue<bool> _checkSumRequired;
		private readonly DirtyValue<double> _fixedHeading;
		private readonly DirtyValue<int> _ggaVtgInterval;
        private readonly DirtyValue<bool> _ignoreDpTarget;

	    /// <summary>
	    /// Maps the key shown in the combo box to the format value stored in Format. GetFormatValue
	    /// looks up by key and GetFormatKey looks up by value.
	    /// </summary>
	    private IDictionary<string, string> _formatList;

		private CheckSumRequiredTest _checkSumTest;
		/// <summary>
		/// Set by ShowHideControls when the format is "0" or the advanced label is showing;
		/// PriorityVisible reads it to keep the priority widgets hidden in that state.
		/// </summary>
		private bool _isDisabled;
		private bool _showGgaInterval;
		private bool _priorityVisible = true;

		private IContainer components;
		private CaldeviaExpandableGroupBox grpTelegramIn;
		private CaldeviaLabel lblInterval;
		private CaldeviaLabel lblFormat;
		private CaldeviaComboBox combFormat;
		private CaldeviaLimitedTextBox txtInterval;
		private CaldeviaLimitedTextBox txtTimeout;
		private CaldeviaLabel lblTimeout;
		private CaldeviaCheckBox chkCheckSum;
		private CaldeviaNumericUpDown numPriority;
		private CaldeviaLabel lblPriority;
		private CaldeviaPanel pnlFixedHeading;
		private CaldeviaLimitedTextBox txtFixedHeading;
		private CaldeviaLabel stxLabel1;
		private CaldeviaGroupBox grpGgaVtgInterval;
		private CaldeviaLabel lbGgaVtgInterval;
		private CaldeviaLimitedTextBox txtGgaVtgInterval;
		private CaldeviaCheckBox chkGgaVtgInterval;
		private CaldeviaPanel ggaVtgPanel;
		private CaldeviaLabel lblReadOnlyFormat;
		private ToolTip toolTip;
		private CaldeviaCheckBox chkIgnoreDpTarget;

		public TelegramInPropertiesControl()
		{
			_formatList = new Dictionary<string, string>();

			_format = new DirtyValue<string>();
			_format.InitialValueChanged += OnFormatInitialValueChanged;
			_format.ValueChanged += OnDataFieldChanged;

			_timeOut = new DirtyValue<int>();
			_timeOut.InitialValueChanged += OnTimeOutInitialValueChanged;
			_timeOut.ValueChanged += OnDataFieldChanged;

			_interval = new DirtyValue<double>();
			_interval.InitialValueChanged += OnIntervalInitialValueChanged;
			_interval.ValueChanged += OnDataFieldChanged;

			_priority = new DirtyValue<int>();
			_priority.InitialValueChanged += OnPriorityInitialValueChanged;
			_priority.ValueChanged += OnDataFieldChanged;

			_checkSumRequired = new DirtyValue<bool>();
			_checkSumRequired.InitialValueChanged += OnCheckSumRequiredInitialValueChanged;
			_checkSumRequired.ValueChanged += OnDataFieldChanged;

			_fixedHeading = new DirtyValue<double>();
			_fixedHeading.InitialValueChanged += OnFixedHeadingInitialValueChanged;
			_fixedHeading.ValueChanged += OnDataFieldChanged;

			_ggaVtgInterval = new DirtyValue<int>();
			_ggaVtgInterval.InitialValueChanged += OnGgaVtgIntervalInitialValueChanged;
			_ggaVtgInterval.ValueChanged += OnDataFieldChanged;

			_ignoreDpTarget = new DirtyValue<bool>();
			_ignoreDpTarget.InitialValueChanged += OnIgnoreDpTargetInitialValueChanged;
			_ignoreDpTarget.ValueChanged += OnDataFieldChanged;

			// Widgets are created after the handlers are wired; those handlers touch the widgets,
			// so no DirtyValue may be set before this call.
			InitializeComponent();
		}

        public DirtyValue<string> Format { get { return _format; } }
        public IDictionary<string, string> FormatDataSource
		{
			set
			{
			    _formatList = value;
                // Only the keys are bound, and a selected key is turned back into a value by
                // GetFormatValue. Assigning a new source does not rerun ShowHideControls.
                combFormat.DataSource = _formatList.Keys.ToList(); // Need to change back to list, when assigning dictionary as datasource zero length ordering is strange...
            }
		}

		public DirtyValue<int> Timeout { get { return _timeOut; } }
		public DirtyValue<double> Interval { get { return _interval; } }
		public DirtyValue<int> Priority { get { return _priority; } }

	    [System.ComponentModel.DefaultValue(true)]
        public bool PriorityAvailable
        {
            // Only enables or disables the spinner; whether it is shown is controlled by
            // PriorityVisible.
            get { return numPriority.Enabled; }
            set { numPriority.Enabled = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool PriorityVisible
        {
            get { return _priorityVisible; }
            set
            {
                if (_priorityVisible == value)
                    return; // No change

                _priorityVisible = value;

                // The priority widgets stay hidden while _isDisabled is set. The checksum box is
                // placed just right of the spinner, at the spinner's right edge plus its right
                // margin and the box's own left margin.
                if (value)
                {
                    lblPriority.Visible = !_isDisabled;
                    numPriority.Visible = !_isDisabled;
                    chkCheckSum.Left = numPriority.Right + numPriority.Margin.Right + chkCheckSum.Margin.Left;
                    pnlFixedHeading.Left = _isDisabled ? lblTimeout.Left : lblInterval.Left;
                    return; // Visible...
                }

                // Hide...
                lblPriority.Visible = false;
                numPriority.Visible = false;
                // With priority hidden, the checksum box and heading panel move left into the
                // freed column.
                chkCheckSum.Left = lblPriority.Left;
                pnlFixedHeading.Left = lblTimeout.Left;
            }
        }

        public DirtyValue<bool> CheckSumRequired { get { return _checkSumRequired; } }
		public CheckSumRequiredTest CheckSumTest { private get { return _checkSumTest; } set { _checkSumTest = value; } }

        public DirtyValue<double> FixedHeading { get { return _fixedHeading; } }

        public DirtyValue<int> GgaVtgInterval { get { return _ggaVtgInterval; } }

	    public DirtyValue<bool> IgnoreDpTarget {get { return _ignoreDpTarget; }}

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Show the GGA/VTG interval panel")]
        public bool ShowGgaVtgInterval
        {
            get { return _showGgaInterval; }
            set
            {
                if (_showGgaInterval != value)
                {
                    _showGgaInterval = value;
                    // Reruns the layout with the current format so the panel and the height update
                    // at once.
                    ShowHideControls(Format.Value);
                }
            }
        }

        /// <summary>
        /// Accepts a format chosen elsewhere. If the format maps to a key in FormatDataSource, the
        /// combo box becomes the editor again and the layout is refreshed; an unknown value is
        /// ignored.
        /// </summary>
        public void ReleaseAdvancedSettings(string format)
        {
            var formatKey = GetFormatKey(format);

            if (string.IsNullOrEmpty(formatKey))
                return; // Not a known format...

            SuspendEvents();

            Format.Value = format;
            combFormat.SelectedItem = formatKey;

            // Restores the combo box before the layout pass, because ShowHideControls reads the
            // advanced label's visibility.
            SetControlState(false);
            ShowHideControls(Format.Value);

            ResumeEvents();
        }

        /// <summary>
        /// An unknown key yields the empty string.
        /// </summary>
        private string GetFormatValue(string formatKey)
		{
			if (_formatList.ContainsKey(formatKey))
				return _formatList[formatKey];
			else
				return string.Empty;
		}

	    /// <summary>
	    /// Matches values case-insensitively and takes the first hit. First throws
	    /// InvalidOperationException when nothing matches, including on an empty list, and that
	    /// exception becomes the empty string that callers treat as an unknown format.
	    /// </summary>
	    private string GetFormatKey(string formatValue)
	    {
	        try
	        {
                var key = _formatList.First(candidate => string.Equals(candidate.Value, formatValue, StringComparison.InvariantCultureIgnoreCase)).Key;
                return key;
	        }
	        catch (InvalidOperationException)
	        {}

	        return string.Empty;
	    }

	    /// <summary>
	    /// SelectionChangeCommitted is raised by user selection, not when SelectedItem is set in
	    /// code. Nothing happens while the advanced label is showing.
	    /// </summary>
	    private void OnFormatChanged(object sender, EventArgs e)
		{
			if (!lblReadOnlyFormat.Visible)
			{
			    var formatKey = combFormat.SelectedItem as string;
				if (formatKey != null)
				{
					Format.Value = GetFormatValue(formatKey);
					ShowHideControls(Format.Value);
				}
			}
		}

		private void OnOnTimeOutChanged(object sender, EventArgs e)
		{
			int temp;
			// Text that does not parse as an integer, such as an empty box, leaves Timeout
			// unchanged.
			if (Int32.TryParse(txtTimeout.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out temp))
			{
				Timeout.Value = temp;
			}
		}

		private void OnIntervalChanged(object sender, EventArgs e)
		{
			// Unlike the timeout, the interval is converted on every text change without a parse
			// check here.
			Interval.Value = ENFormat.StringToDouble(txtInterval.Text);
		}

		private void OnPriorityChanged(object sender, EventArgs e)
		{
			// The spinner shows the priority plus one. A stored 0 appears as 1, the spinner's
			// minimum, and OnPriorityInitialValueChanged applies the reverse.
			Priority.Value = Convert.ToInt32(numPriority.Value - 1);
		}

		private void OnCheckSumRequiredChanged(object sender, EventArgs e)
		{
			CheckSumRequired.Value = chkCheckSum.Checked;
		}

		private void OnFixedHeadingChanged(object sender, EventArgs e)
		{
			if (EventsSuspended) 
				return;
			
			// The parsed heading is reduced modulo 360 with CaldeviaMath.MOD. A NaN from
			// unparsable text skips that step and is passed unchanged to NormalizeHeading.
			var heading = Angle.ParseAngle(txtFixedHeading.Text, 1);
		    if (!double.IsNaN(heading))
				heading = CaldeviaMath.MOD(heading, 360);

            FixedHeading.Value = Units.NormalizeHeading(heading);
		}

		/// <summary>
		/// On leaving the box, the text is rewritten from the stored value with one decimal, so the
		/// box shows what was actually kept. Suspending events keeps the rewrite from re-entering
		/// OnFixedHeadingChanged.
		/// </summary>
		private void OnFixedHeadingValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (EventsSuspended)
                return;

            SuspendEvents();

            txtFixedHeading.Text = Angle.FormatHeading(FixedHeading.Value, "0.0");

            ResumeEvents();
		}

		private void OnGgaVtgIntervalChanged(object sender, EventArgs e)
		{
            if (EventsSuspended) 
                return;

            int interval;
            // Non-integer text leaves GgaVtgInterval unchanged.
            if (Int32.TryParse(txtGgaVtgInterval.Text, NumberStyles.Integer, ENFormat.FrameworkCulture, out interval))
                GgaVtgInterval.Value = interval;
		}

		/// <summary>
		/// Unchecking disables the field and sets its text to "0"; unless events are suspended,
		/// that TextChanged stores 0 through OnGgaVtgIntervalChanged.
		/// OnGgaVtgIntervalInitialValueChanged reads a stored 0 back as unchecked.
		/// </summary>
		private void OnGgaIntervalCheckedChanged(object sender, EventArgs e)
		{
			if (chkGgaVtgInterval.Checked)
			{
				lbGgaVtgInterval.Enabled = true;
				txtGgaVtgInterval.Enabled = true;
			}
			else
			{
				lbGgaVtgInterval.Enabled = false;
				txtGgaVtgInterval.Enabled = false;
                txtGgaVtgInterval.Text = "0";
			}

            // The check box has no DirtyValue of its own, so the change is reported directly.
            if (!EventsSuspended) 
                OnConfigurationChanged(e);
		}

        private void chkIgnoreDpTarget_CheckedChanged(object sender, EventArgs e)
        {
            IgnoreDpTarget.Value = chkIgnoreDpTarget.Checked;
        }

		private void OnDataFieldChanged(object sender, EventArgs e)
		{
			OnConfigurationChanged(e);
		}

		private void OnCollapsed(object sender, EventArgs e)
		{
			GroupSizeChanged();
		}

		private void OnExpanded(object sender, EventArgs e)
		{
			GroupSizeChanged();
		}

		/// <summary>
		/// Follows the group box's height when it collapses or expands.
		/// </summary>
		private void GroupSizeChanged()
		{
			Height = grpTelegramIn.Height;
		}

		/// <summary>
		/// With advanced true, the combo box is replaced by the read-only label, whose click raises
		/// AdvancedFormatClick.
		/// </summary>
		private void SetControlState(bool advanced)
		{
			combFormat.Visible = !advanced;
			combFormat.Enabled = !advanced;
			lblReadOnlyFormat.Visible = advanced;
		}

		/// <summary>
		/// Everything but the format row is hidden when the format is "0" or the advanced label is
		/// showing. Otherwise the height ends below the lowest visible row, checked in this order:
		/// fixed-heading panel, priority row, format row. The GGA/VTG panel is moved under
		/// whichever row comes last, and each height adds twice the bottom margin of the lowest
		/// control.
		/// </summary>
		private void ShowHideControls(string format)
		{
            _isDisabled = string.Equals(format, "0", StringComparison.OrdinalIgnoreCase) || lblReadOnlyFormat.Visible;
            var height = Height;

			if (_isDisabled)
			{
				lblTimeout.Visible = false;
				txtTimeout.Visible = false;
				lblInterval.Visible = false;
				txtInterval.Visible = false;
				lblPriority.Visible = false;
				numPriority.Visible = false;
				chkCheckSum.Visible = false;
				pnlFixedHeading.Visible = false;
				ggaVtgPanel.Visible = false;

				height = combFormat.Bottom + combFormat.Margin.Bottom * 2;
			}
			else
			{
				lblTimeout.Visible = true;
				txtTimeout.Visible = true;
				lblInterval.Visible = true;
				txtInterval.Visible = true;
                lblPriority.Visible = _priorityVisible;
                numPriority.Visible = _priorityVisible;
                // With no CheckSumTest set, the checksum box shows for every format.
                chkCheckSum.Visible = (CheckSumTest == null) || CheckSumTest(Format.Value);
                chkIgnoreDpTarget.Visible = DpProperties.CanIgnoreDpTarget(Format.Value);
			    pnlFixedHeading.Visible = GyroProperties.GyroFormatIsFixedHeading(format);
				ggaVtgPanel.Visible = _showGgaInterval;

				if (pnlFixedHeading.Visible)
				{
					if (ggaVtgPanel.Visible)
					{
						ggaVtgPanel.Top = pnlFixedHeading.Bottom + pnlFixedHeading.Margin.Bottom + ggaVtgPanel.Margin.Top;
						height = ggaVtgPanel.Bottom + ggaVtgPanel.Margin.Bottom * 2;
					}
					else height = pnlFixedHeading.Bottom + pnlFixedHeading.Margin.Bottom * 2;
				}
				else if (numPriority.Visible || chkCheckSum.Visible)
				{
					// The priority row's bottom comes from numPriority even when only the checksum
					// box is visible.
					if (ggaVtgPanel.Visible)
					{
						ggaVtgPanel.Top = numPriority.Bottom + numPriority.Margin.Bottom + ggaVtgPanel.Margin.Top;
						height = ggaVtgPanel.Bottom + ggaVtgPanel.Margin.Bottom * 2;
					}
					else height = numPriority.Bottom + numPriority.Margin.Bottom * 2;
				}
				else if (ggaVtgPanel.Visible)
				{
					ggaVtgPanel.Top = combFormat.Bottom + combFormat.Margin.Bottom + ggaVtgPanel.Margin.Top;
					height = ggaVtgPanel.Bottom + ggaVtgPanel.Margin.Bottom * 2;
				}
				else height = combFormat.Bottom + combFormat.Margin.Bottom * 2;
			}

		    // The height is assigned and OnHeightChanged raised on every layout pass, whether or
		    // not the height changed.
		    Height = height;
            OnHeightChanged(EventArgs.Empty);
        }

        private void OnIgnoreDpTargetInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();

            chkIgnoreDpTarget.Checked = IgnoreDpTarget.Value;

            ResumeEvents();
        }

        /// <summary>
        /// A stored 0 shows as an unchecked box with text "0", and any other value checks the box.
        /// Setting Checked can run OnGgaIntervalCheckedChanged, which skips OnConfigurationChanged
        /// while events are suspended.
        /// </summary>
        private void OnGgaVtgIntervalInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();
		    
            if (GgaVtgInterval.Value == 0)
            {
                chkGgaVtgInterval.Checked = false;
                txtGgaVtgInterval.Text = "0";
            }
            else
            {
                chkGgaVtgInterval.Checked = true;
                txtGgaVtgInterval.Text = GgaVtgInterval.Value.ToString(ENFormat.FrameworkCulture);
            }

            ResumeEvents();
		}

		private void OnFixedHeadingInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            txtFixedHeading.Text = Angle.FormatHeading(FixedHeading.Value, "0.0");

            ResumeEvents();
		}

		private void OnCheckSumRequiredInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            chkCheckSum.Checked = CheckSumRequired.Value;

            ResumeEvents();
		}

		private void OnPriorityInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            // Adds one for display; see OnPriorityChanged. A negative priority falls below the
            // spinner's minimum of 1, and NumericUpDown rejects that with an exception.
            numPriority.Value = Convert.ToDecimal(Priority.Value + 1);

            ResumeEvents();
		}

		private void OnIntervalInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            txtInterval.Text = ENFormat.DoubleToString(Interval.Value, "0.00");

            ResumeEvents();
		}

		private void OnTimeOutInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            txtTimeout.Text = Timeout.Value.ToString(ENFormat.FrameworkCulture);

            ResumeEvents();
		}

	    /// <summary>
	    /// Maps the value to its combo key, and an empty key switches to the advanced label.
	    /// SetControlState runs before ShowHideControls because the layout reads the label's
	    /// visibility.
	    /// </summary>
	    private void OnFormatInitialValueChanged(object sender, EventArgs e)
		{
            SuspendEvents();

            var formatKey = GetFormatKey(Format.Value);

            combFormat.SelectedItem = formatKey;

            SetControlState(string.IsNullOrEmpty(formatKey));
            ShowHideControls(Format.Value);

            ResumeEvents();
		}

		private void OnAdvancedSettingClick(object sender, EventArgs e)
		{
            if (AdvancedFormatClick != null)
                AdvancedFormatClick(this, e);
		}

		/// <summary>
		/// The designer container owns the tooltip, so it is disposed here before the base
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout and wires each widget's change event to its handler. The
		/// positions set here are the starting points that PriorityVisible and ShowHideControls
		/// later move.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			grpTelegramIn = new CaldeviaExpandableGroupBox();
			chkIgnoreDpTarget = new CaldeviaCheckBox();
			lblReadOnlyFormat = new CaldeviaLabel();
			ggaVtgPanel = new CaldeviaPanel();
			grpGgaVtgInterval = new CaldeviaGroupBox();
			lbGgaVtgInterval = new CaldeviaLabel();
			txtGgaVtgInterval = new CaldeviaLimitedTextBox();
			chkGgaVtgInterval = new CaldeviaCheckBox();
			pnlFixedHeading = new CaldeviaPanel();
			txtFixedHeading = new CaldeviaLimitedTextBox();
			stxLabel1 = new CaldeviaLabel();
			chkCheckSum = new CaldeviaCheckBox();
			numPriority = new CaldeviaNumericUpDown();
			lblPriority = new CaldeviaLabel();
			txtTimeout = new CaldeviaLimitedTextBox();
			lblTimeout = new CaldeviaLabel();
			combFormat = new CaldeviaComboBox();
			txtInterval = new CaldeviaLimitedTextBox();
			lblInterval = new CaldeviaLabel();
			lblFormat = new CaldeviaLabel();
			toolTip = new ToolTip(components);
			grpTelegramIn.SuspendLayout();
			ggaVtgPanel.SuspendLayout();
			grpGgaVtgInterval.SuspendLayout();
			pnlFixedHeading.SuspendLayout();
			((ISupportInitialize)numPriority).BeginInit();
			SuspendLayout();
			// 
			// grpTelegramIn
			// 
			grpTelegramIn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			grpTelegramIn.AnimateControl = false;
			grpTelegramIn.Controls.Add(chkIgnoreDpTarget);
			grpTelegramIn.Controls.Add(lblReadOnlyFormat);
			grpTelegramIn.Controls.Add(ggaVtgPanel);
			grpTelegramIn.Controls.Add(pnlFixedHeading);
			grpTelegramIn.Controls.Add(chkCheckSum);
			grpTelegramIn.Controls.Add(numPriority);
			grpTelegramIn.Controls.Add(lblPriority);
			grpTelegramIn.Controls.Add(txtTimeout);
			grpTelegramIn.Controls.Add(lblTimeout);
			grpTelegramIn.Controls.Add(combFormat);
			grpTelegramIn.Controls.Add(txtInterval);
			grpTelegramIn.Controls.Add(lblInterval);
			grpTelegramIn.Controls.Add(lblFormat);
			grpTelegramIn.Expanded = true;
			grpTelegramIn.ExpandedHeight = 100;
			grpTelegramIn.FontType = CaldeviaFontTypes.Normal;
			grpTelegramIn.Location = new Point(0, 0);
			grpTelegramIn.Name = "grpTelegramIn";
			grpTelegramIn.Size = new Size(700, 165);
			grpTelegramIn.TabIndex = 0;
			grpTelegramIn.TabStop = false;
			grpTelegramIn.Text = "Telegram in properties";
			grpTelegramIn.ControlCollapsed += OnCollapsed;
			grpTelegramIn.ControlExpanded += OnExpanded;
			// 
			// chkIgnoreDpTarget
			// 
			chkIgnoreDpTarget.AutoSize = true;
			chkIgnoreDpTarget.Cursor = Cursors.Hand;
			chkIgnoreDpTarget.FontType = CaldeviaFontTypes.Normal;
			chkIgnoreDpTarget.Location = new Point(427, 59);
			chkIgnoreDpTarget.Name = "chkIgnoreDpTarget";
			chkIgnoreDpTarget.Size = new Size(139, 15);
			chkIgnoreDpTarget.TabIndex = 32;
			chkIgnoreDpTarget.Text = "Ignore target from DP";
			chkIgnoreDpTarget.UseVisualStyleBackColor = true;
			chkIgnoreDpTarget.CheckedChanged += chkIgnoreDpTarget_CheckedChanged;
			// 
			// lblReadOnlyFormat
			// 
			lblReadOnlyFormat.BackColor = Color.White;
			lblReadOnlyFormat.BorderStyle = BorderStyle.Fixed3D;
			lblReadOnlyFormat.Font = new Font("Arial", 9F);
			lblReadOnlyFormat.FontColour = CaldeviaColourTypes.Black;
			lblReadOnlyFormat.FontType = CaldeviaFontTypes.Normal;
			lblReadOnlyFormat.ForeColor = Color.Black;
			lblReadOnlyFormat.Location = new Point(77, 20);
			lblReadOnlyFormat.Name = "lblReadOnlyFormat";
			lblReadOnlyFormat.Size = new Size(140, 21);
			lblReadOnlyFormat.TabIndex = 30;
			lblReadOnlyFormat.Text = "Advanced";
			lblReadOnlyFormat.TextAlign = ContentAlignment.MiddleCenter;
			toolTip.SetToolTip(lblReadOnlyFormat, "Format selected in advanced mode. Click to change");
			lblReadOnlyFormat.Visible = false;
			lblReadOnlyFormat.Click += OnAdvancedSettingClick;
			// 
			// ggaVtgPanel
			// 
			ggaVtgPanel.BackColor = Color.FromArgb(239, 239, 239);
			ggaVtgPanel.Controls.Add(grpGgaVtgInterval);
			ggaVtgPanel.DrawEdge = false;
			ggaVtgPanel.Location = new Point(18, 114);
			ggaVtgPanel.Name = "ggaVtgPanel";
			ggaVtgPanel.Size = new Size(585, 41);
			ggaVtgPanel.TabIndex = 20;
			ggaVtgPanel.Visible = false;
			// 
			// grpGgaVtgInterval
			// 
			grpGgaVtgInterval.Controls.Add(lbGgaVtgInterval);
			grpGgaVtgInterval.Controls.Add(txtGgaVtgInterval);
			grpGgaVtgInterval.Controls.Add(chkGgaVtgInterval);
			grpGgaVtgInterval.Dock = DockStyle.Fill;
			grpGgaVtgInterval.FontType = CaldeviaFontTypes.Normal;
			grpGgaVtgInterval.Location = new Point(0, 0);
			grpGgaVtgInterval.Name = "grpGgaVtgInterval";
			grpGgaVtgInterval.Size = new Size(585, 41);
			grpGgaVtgInterval.TabIndex = 1;
			grpGgaVtgInterval.TabStop = false;
			// 
			// lbGgaVtgInterval
			// 
			lbGgaVtgInterval.AutoSize = true;
			lbGgaVtgInterval.BackColor = Color.FromArgb(239, 239, 239);
			lbGgaVtgInterval.Enabled = false;
			lbGgaVtgInterval.FontColour = CaldeviaColourTypes.Black;
			lbGgaVtgInterval.FontType = CaldeviaFontTypes.Normal;
			lbGgaVtgInterval.ForeColor = Color.Black;
			lbGgaVtgInterval.Location = new Point(6, 18);
			lbGgaVtgInterval.Name = "lbGgaVtgInterval";
			lbGgaVtgInterval.Size = new Size(62, 15);
			lbGgaVtgInterval.TabIndex = 19;
			lbGgaVtgInterval.Text = "Interval [s]";
			lbGgaVtgInterval.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// txtGgaVtgInterval
			// 
			txtGgaVtgInterval.BackColor = Color.White;
			txtGgaVtgInterval.Enabled = false;
			txtGgaVtgInterval.Font = new Font("Arial", 9F);
			txtGgaVtgInterval.FontType = CaldeviaFontTypes.Normal;
			txtGgaVtgInterval.ForeColor = Color.Black;
			txtGgaVtgInterval.Location = new Point(74, 15);
			txtGgaVtgInterval.MaxLength = 10;
			txtGgaVtgInterval.Name = "txtGgaVtgInterval";
			txtGgaVtgInterval.RegexPattern = "^[\\d]$";
			txtGgaVtgInterval.Size = new Size(46, 21);
			txtGgaVtgInterval.TabIndex = 18;
			txtGgaVtgInterval.TextAlign = HorizontalAlignment.Right;
			txtGgaVtgInterval.TextChanged += OnGgaVtgIntervalChanged;
			// 
			// chkGgaVtgInterval
			// 
			chkGgaVtgInterval.AutoSize = true;
			chkGgaVtgInterval.Cursor = Cursors.Hand;
			chkGgaVtgInterval.FontType = CaldeviaFontTypes.Normal;
			chkGgaVtgInterval.Location = new Point(6, 0);
			chkGgaVtgInterval.Name = "chkGgaVtgInterval";
			chkGgaVtgInterval.Size = new Size(73, 15);
			chkGgaVtgInterval.TabIndex = 17;
			chkGgaVtgInterval.Text = "GGA/VTG";
			chkGgaVtgInterval.UseVisualStyleBackColor = true;
			chkGgaVtgInterval.CheckedChanged += OnGgaIntervalCheckedChanged;
			// 
			// pnlFixedHeading
			// 
			pnlFixedHeading.BackColor = Color.FromArgb(239, 239, 239);
			pnlFixedHeading.Controls.Add(txtFixedHeading);
			pnlFixedHeading.Controls.Add(stxLabel1);
			pnlFixedHeading.DrawEdge = false;
			pnlFixedHeading.Location = new Point(18, 86);
			pnlFixedHeading.Name = "pnlFixedHeading";
			pnlFixedHeading.Size = new Size(199, 22);
			pnlFixedHeading.TabIndex = 15;
			pnlFixedHeading.Visible = false;
			// 
			// txtFixedHeading
			// 
			txtFixedHeading.BackColor = Color.White;
			txtFixedHeading.Font = new Font("Arial", 9F);
			txtFixedHeading.FontType = CaldeviaFontTypes.Normal;
			txtFixedHeading.ForeColor = Color.Black;
			txtFixedHeading.Location = new Point(92, 0);
			txtFixedHeading.MaxLength = 6;
			txtFixedHeading.Name = "txtFixedHeading";
			txtFixedHeading.RegexPattern = "^[\\d\\.]$";
			txtFixedHeading.Size = new Size(107, 21);
			txtFixedHeading.TabIndex = 1;
			txtFixedHeading.TextAlign = HorizontalAlignment.Right;
			txtFixedHeading.TextChanged += OnFixedHeadingChanged;
			txtFixedHeading.Validating += OnFixedHeadingValidating;
			// 
			// stxLabel1
			// 
			stxLabel1.AutoSize = true;
			stxLabel1.BackColor = Color.FromArgb(239, 239, 239);
			stxLabel1.FontColour = CaldeviaColourTypes.Black;
			stxLabel1.FontType = CaldeviaFontTypes.Normal;
			stxLabel1.ForeColor = Color.Black;
			stxLabel1.Location = new Point(7, 3);
			stxLabel1.Name = "stxLabel1";
			stxLabel1.Size = new Size(68, 15);
			stxLabel1.TabIndex = 0;
			stxLabel1.Text = "Heading [°]";
			stxLabel1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// chkCheckSum
			// 
			chkCheckSum.AutoSize = true;
			chkCheckSum.Cursor = Cursors.Hand;
			chkCheckSum.FontType = CaldeviaFontTypes.Normal;
			chkCheckSum.Location = new Point(226, 59);
			chkCheckSum.Name = "chkCheckSum";
			chkCheckSum.Size = new Size(131, 15);
			chkCheckSum.TabIndex = 13;
			chkCheckSum.Text = "Checksum required";
			chkCheckSum.UseVisualStyleBackColor = true;
			chkCheckSum.CheckedChanged += OnCheckSumRequiredChanged;
			// 
			// numPriority
			// 
			numPriority.BackColor = Color.White;
			numPriority.ForeColor = Color.Black;
			numPriority.Location = new Point(77, 57);
			numPriority.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			numPriority.Name = "numPriority";
			numPriority.Size = new Size(140, 20);
			numPriority.TabIndex = 12;
			numPriority.TextAlign = HorizontalAlignment.Right;
			numPriority.Value = new decimal(new int[] { 1, 0, 0, 0 });
			numPriority.ValueChanged += OnPriorityChanged;
			// 
			// lblPriority
			// 
			lblPriority.AutoSize = true;
			lblPriority.BackColor = Color.FromArgb(239, 239, 239);
			lblPriority.FontColour = CaldeviaColourTypes.Black;
			lblPriority.FontType = CaldeviaFontTypes.Normal;
			lblPriority.ForeColor = Color.Black;
			lblPriority.Location = new Point(25, 58);
			lblPriority.Name = "lblPriority";
			lblPriority.Size = new Size(44, 15);
			lblPriority.TabIndex = 11;
			lblPriority.Text = "Priority";
			lblPriority.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtTimeout
			// 
			txtTimeout.BackColor = Color.White;
			txtTimeout.Font = new Font("Arial", 9F);
			txtTimeout.FontType = CaldeviaFontTypes.Normal;
			txtTimeout.ForeColor = Color.Black;
			txtTimeout.Location = new Point(297, 20);
			txtTimeout.MaxLength = 10;
			txtTimeout.Name = "txtTimeout";
			txtTimeout.RegexPattern = "^[\\d]$";
			txtTimeout.Size = new Size(121, 21);
			txtTimeout.TabIndex = 9;
			txtTimeout.TextAlign = HorizontalAlignment.Right;
			txtTimeout.TextChanged += OnOnTimeOutChanged;
			// 
			// lblTimeout
			// 
			lblTimeout.AutoSize = true;
			lblTimeout.BackColor = Color.FromArgb(239, 239, 239);
			lblTimeout.FontColour = CaldeviaColourTypes.Black;
			lblTimeout.FontType = CaldeviaFontTypes.Normal;
			lblTimeout.ForeColor = Color.Black;
			lblTimeout.Location = new Point(223, 23);
			lblTimeout.Name = "lblTimeout";
			lblTimeout.Size = new Size(68, 15);
			lblTimeout.TabIndex = 10;
			lblTimeout.Text = "Timeout [s]";
			lblTimeout.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// combFormat
			// 
			combFormat.BackColor = Color.White;
			combFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			combFormat.Font = new Font("Arial", 9F);
			combFormat.ForeColor = Color.Black;
			combFormat.FormattingEnabled = true;
			combFormat.Location = new Point(77, 20);
			combFormat.Name = "combFormat";
			combFormat.Size = new Size(140, 23);
			combFormat.TabIndex = 6;
			combFormat.SelectionChangeCommitted += OnFormatChanged;
			// 
			// txtInterval
			// 
			txtInterval.BackColor = Color.White;
			txtInterval.Font = new Font("Arial", 9F);
			txtInterval.FontType = CaldeviaFontTypes.Normal;
			txtInterval.ForeColor = Color.Black;
			txtInterval.Location = new Point(492, 20);
			txtInterval.MaxLength = 10;
			txtInterval.Name = "txtInterval";
			txtInterval.RegexPattern = "^[\\.\\d]$";
			txtInterval.Size = new Size(121, 21);
			txtInterval.TabIndex = 7;
			txtInterval.TextAlign = HorizontalAlignment.Right;
			txtInterval.TextChanged += OnIntervalChanged;
			// 
			// lblInterval
			// 
			lblInterval.AutoSize = true;
			lblInterval.BackColor = Color.FromArgb(239, 239, 239);
			lblInterval.FontColour = CaldeviaColourTypes.Black;
			lblInterval.FontType = CaldeviaFontTypes.Normal;
			lblInterval.ForeColor = Color.Black;
			lblInterval.Location = new Point(424, 23);
			lblInterval.Name = "lblInterval";
			lblInterval.Size = new Size(62, 15);
			lblInterval.TabIndex = 8;
			lblInterval.Text = "Interval [s]";
			lblInterval.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblFormat
			// 
			lblFormat.AutoSize = true;
			lblFormat.BackColor = Color.FromArgb(239, 239, 239);
			lblFormat.FontColour = CaldeviaColourTypes.Black;
			lblFormat.FontType = CaldeviaFontTypes.Normal;
			lblFormat.ForeColor = Color.Black;
			lblFormat.Location = new Point(25, 23);
			lblFormat.Name = "lblFormat";
			lblFormat.Size = new Size(46, 15);
			lblFormat.TabIndex = 5;
			lblFormat.Text = "Format";
			lblFormat.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// TelegramInPropertiesControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(grpTelegramIn);
			Name = "TelegramInPropertiesControl";
			Size = new Size(700, 165);
			grpTelegramIn.ResumeLayout(false);
			grpTelegramIn.PerformLayout();
			ggaVtgPanel.ResumeLayout(false);
			grpGgaVtgInterval.ResumeLayout(false);
			grpGgaVtgInterval.PerformLayout();
			pnlFixedHeading.ResumeLayout(false);
			pnlFixedHeading.PerformLayout();
			((ISupportInitialize)numPriority).EndInit();
			ResumeLayout(false);
		}
	}
}
