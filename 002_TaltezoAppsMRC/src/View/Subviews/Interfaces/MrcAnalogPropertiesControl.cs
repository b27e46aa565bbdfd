/*
 * Edits two settings for an analog output: an option (Off, Normal or Fade in) and a source sensor
 * variable, each shown in a drop-down and each tracked by a DirtyValue. When a stored initial
 * value arrives, its InitialValueChanged handler pushes it into the matching combo with events
 * suspended. A user commit in a combo writes back into the DirtyValue, and ValueChanged then
 * forwards a configuration-changed notification to the base control. The source list is rebuilt
 * from the variable repository whenever Mode, the advanced-mode check box or the initial source
 * changes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;

using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.Common.Controls;
using Taltezo.Communication.Common.Utilities;

namespace Taltezo.Apps.MRC.View.Subviews.Interfaces
{
	internal class MrcAnalogPropertiesControl : CommunicationBaseControl
	{
		private class VarComparer : IComparer<ISensorVariable>
		{ 
			public int Compare(ISensorVariable x, ISensorVariable y)
            {
				return x.Id.CompareTo(y.Id);
            }
		}

		#region Member variables

		private DirtyValue<int> _option = new DirtyValue<int>();
		private DirtyValue<ISensorVariable> _source = new DirtyValue<ISensorVariable>();
		/// <summary>
		/// Source candidates keyed by variable Id, rebuilt from scratch by BuildSourceList; at most
		/// one variable per Id.
		/// </summary>
		private SortedList<ushort, ISensorVariable> _allVariabels;
		private Mru5pMode _mode = Mru5pMode.Mode1;

		private IContainer components = null;
		private CaldeviaExpandableGroupBox caldeviaExpandableGroupBox1;
		private CaldeviaAdvancedComboBox combSource;
		private CaldeviaAdvancedComboBox combOption;
		private CaldeviaLabel lblSource;
		private CaldeviaLabel lblOption;
		private CaldeviaCheckBox chkAdvancedMode;

		#endregion Member variables

        #region Constructors

        public MrcAnalogPropertiesControl()
            : base()
        {
			// monitor dirty values

			_option.InitialValueChanged += new EventHandler(OnOptionInitialValueChanged);
			// Both DirtyValues report edits through the same handler, so either change marks the
			// whole configuration as changed.
			_option.ValueChanged += new EventHandler(OnConfigurationChanged);


			_source.InitialValueChanged += new EventHandler(OnSourceInitialValueChanged);
			_source.ValueChanged += new EventHandler(OnConfigurationChanged);

			// InitializeComponent must run before BuildSourceList, because IncludeVariable reads
			// chkAdvancedMode.Checked.
			InitializeComponent();

			// Created before the first BuildSourceList call, which clears and refills it.
			_allVariabels = new SortedList<ushort, ISensorVariable>();
			BuildSourceList();
			BuildOptionList();
		}

		#endregion Constructors

		#region Properties

		[Browsable(false)]
		public DirtyValue<int> Option
		{
			get { return _option; }
		}

		[Browsable(false)]
		public DirtyValue<ISensorVariable> Source
		{
			get { return _source; }
		}

		public Mru5pMode Mode
		{
			get { return _mode; }
			set
			{
				// Rebuilds only on a real change, because which variables are included depends on
				// Mode.
				if (_mode != value)
				{
					_mode = value;
					BuildSourceList();
				}
			}
		}

		#endregion Properties

		#region Regular methods
		
		private void BuildSourceList()
        {
			// Events are suspended so that assigning the combo's data source does not feed its
			// selection back into Source.
			base.SuspendEvents();

			_allVariabels.Clear();

			// Candidates are visited by Id and then by Mode; IncludeVariable may remove an earlier
			// entry with the same Id while this loop runs.
			foreach (Mru5pVariable var in MruVariableRepository.GetAllVariables()
				.OrderBy(x => x.Id)
				.ThenBy(x => x.Mode))
            {
				if (this.IncludeVariable(var))
                {
					_allVariabels.Add(var.Id, var);
                }
            }

			Dictionary<ISensorVariable, string> dataSource = new Dictionary<ISensorVariable, string>(_allVariabels.Count);

			foreach (KeyValuePair<ushort, ISensorVariable> pair in _allVariabels)
			{
				if (!dataSource.ContainsKey(pair.Value))
                {
					// For example, Id 7 with name "Name" is shown as "007 - Name".
					string format = string.Format("{0:000} - {1}", pair.Value.Id, pair.Value.Name);
					dataSource.Add(pair.Value, format);
				}								
			}

			this.combSource.DataSource = DataSourceFromObject(dataSource);
			this.combSource.DisplayMember = "Value";
			this.combSource.ValueMember = "Key";

            base.ResumeEvents();
		}

		/// <summary>
		/// In Mode2, a Mode2 variable displaces any earlier entry with its Id and is always
		/// included; outside Mode2, Mode2 variables are excluded. Other variables are included at
		/// Base user level, or at Advanced level only while the check box is ticked. A null
		/// variable returns false.
		/// </summary>
		private bool IncludeVariable(Mru5pVariable var)
        {
			if (var != null)
            {
				// A " multi" variable should only be added if nothing else is contains it
				if (Mode == Mru5pMode.Mode2 && var.Mode == Mru5pMode.Mode2)
                {
					// If the var is in the list for the other mode, remove it
					if (_allVariabels.Any(x => x.Key == var.Id))
                    {
						_allVariabels.Remove(var.Id);
                    }

					// include
					return true;
                }
				else if (Mode != Mru5pMode.Mode2 && var.Mode == Mru5pMode.Mode2)
                {
					return false;
                }

				// Ok. Normal variable. Only include depending on advant / base user mode check box.
				if (var.UserLevel == Mru5pUserLevel.Base)
                {
					return true;
                }
				else if (this.chkAdvancedMode.Checked && var.UserLevel == Mru5pUserLevel.Advanced)
                {
					return true;
                }
            }

			return false;
		}

		/// <summary>
		/// Puts together a data source for the option list
		/// </summary>
		private void BuildOptionList()
        {
			base.SuspendEvents();

			Dictionary<int, string> dataSource = new Dictionary<int, string>();

			// The keys 0, 1 and 2 are the integers stored in Option; ToggleView treats 0 as "Off".
			dataSource.Add(0, "Off");
			dataSource.Add(1, "Normal");
			dataSource.Add(2, "Fade in");

			this.combOption.DataSource = DataSourceFromObject(dataSource);
			this.combOption.DisplayMember = "Value";
			this.combOption.ValueMember = "Key";

			base.ResumeEvents();
		}
		
		#endregion Regular methods

		#region Event handlers

		/// <summary>
		/// Any configuration values has changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnConfigurationChanged(object sender, EventArgs e)
		{
			base.OnConfigurationChanged(e);
		}

		private void OnSourceInitialValueChanged(object sender, EventArgs e)
		{
			base.SuspendEvents();

			// only change the shown value if actually a value is present. If not there could be saved a new value which
            // would be represented in the drop down list.
            if (this.Source.Value != null)
            {
                this.BuildSourceList();
                // AdvancedItem is set as well as SelectedValue, so a variable missing from the
                // rebuilt list can still be shown.
                this.combSource.AdvancedItem = this.Source.Value;
				this.combSource.SelectedValue = this.Source.Value;
            }
            


			base.ResumeEvents();
		}

		private void OnOptionInitialValueChanged(object sender, EventArgs e)
		{
			base.SuspendEvents();

			this.combOption.SelectedValue = this.Option.Value;
			this.combOption.AdvancedItem = this.Option.Value;
			
			// Keeps the source widgets' visibility in step with the loaded option.
			this.ToggleView(this.Option.Value);

			base.ResumeEvents();
		}

		/// <summary>
		/// Option combo box changed value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnOptionChanged(object sender, EventArgs e)
		{
			if (!base.EventsSuspended)
			{
				int newOption = 0;

				// A real list selection wins; otherwise the advanced item is used, and with
				// neither the option falls back to 0 (Off).
				if (this.combOption.SelectedIndex >= 0)
				{
					newOption = (int)(this.combOption.SelectedValue);
				}
				else if (this.combOption.InAdvancedMode)
				{
					newOption = (int)this.combOption.AdvancedItem;
				}
				else
				{
					newOption = 0;
				}

				// update the source in case it hasn't been yet
				if (this.Source.Value == null)
				{
					this.Source.Value = (ISensorVariable) this.combSource.SelectedValue;
				}
									
				// dirty it
				this.Option.Value = newOption;

				// hide or show
				this.ToggleView(Option.Value);
			}
		}

		/// <summary>
		/// Source combo box chaned value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSourceChanged(object sender, EventArgs e)
		{
			// Skipped while events are suspended, so programmatic rebuilds do not overwrite
			// Source.
			if (!base.EventsSuspended)
			{
				// update source
				if (this.combSource.SelectedIndex >= 0)
				{
					this.Source.Value =  this.combSource.SelectedValue as ISensorVariable;
				}
                else if (combSource.InAdvancedMode)
                {
                    this.Source.Value = this.combSource.AdvancedItem as ISensorVariable;
                }
				else
				{
					this.Source.Value = null;
				}
					
			}
		}

		private void OnAdvancedModeCheckChanged(object sender, EventArgs e)
		{
			UpdateSourceListKeepingSelection();
		}

		#endregion Event handlers

		private void ToggleView(int option)
		{
			// Option 0 hides the source label, combo and advanced check box; 1 or 2 shows them.
			bool show = (option != 0);

			this.lblSource.Visible = show;
			this.combSource.Visible = show;
			this.chkAdvancedMode.Visible = show;

		}

		private void UpdateSourceListKeepingSelection()
		{
			// Captured before the rebuild, which replaces the combo's data source.
			ISensorVariable keep = this.Source.Value;
			
			this.BuildSourceList();
			// Re-applies the kept variable as the initial value, so the source shown survives the
			// rebuild.
			this.Source.InitialValue = keep;
		}

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			// Frees designer-created components only on an explicit dispose, then lets the base
			// release the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Combo handlers are attached to SelectionChangeCommitted, which WinForms raises only for
		/// user commits, not when code sets SelectedValue.
		/// </summary>
		private void InitializeComponent()
		{
			this.caldeviaExpandableGroupBox1 = new CaldeviaExpandableGroupBox();
			this.chkAdvancedMode = new CaldeviaCheckBox();
			this.combSource = new CaldeviaAdvancedComboBox();
			this.combOption = new CaldeviaAdvancedComboBox();
			this.lblSource = new CaldeviaLabel();
			this.lblOption = new CaldeviaLabel();
			this.caldeviaExpandableGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// caldeviaExpandableGroupBox1
			// 
			this.caldeviaExpandableGroupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.caldeviaExpandableGroupBox1.AnimateControl = false;
			this.caldeviaExpandableGroupBox1.Controls.Add(this.chkAdvancedMode);
			this.caldeviaExpandableGroupBox1.Controls.Add(this.combSource);
			this.caldeviaExpandableGroupBox1.Controls.Add(this.combOption);
			this.caldeviaExpandableGroupBox1.Controls.Add(this.lblSource);
			this.caldeviaExpandableGroupBox1.Controls.Add(this.lblOption);
			this.caldeviaExpandableGroupBox1.Expanded = true;
			this.caldeviaExpandableGroupBox1.ExpandedHeight = 100;
			this.caldeviaExpandableGroupBox1.FontType = CaldeviaFontTypes.Normal;
			this.caldeviaExpandableGroupBox1.Location = new Point(0, 0);
			this.caldeviaExpandableGroupBox1.Name = "caldeviaExpandableGroupBox1";
			this.caldeviaExpandableGroupBox1.Size = new Size(553, 46);
			this.caldeviaExpandableGroupBox1.TabIndex = 30;
			this.caldeviaExpandableGroupBox1.TabStop = false;
			this.caldeviaExpandableGroupBox1.Text = "MRC settings";
			// 
			// chkAdvancedMode
			// 
			this.chkAdvancedMode.AutoSize = true;
			this.chkAdvancedMode.Cursor = Cursors.Hand;
			this.chkAdvancedMode.FontType = CaldeviaFontTypes.Normal;
			this.chkAdvancedMode.Location = new Point(437, 21);
			this.chkAdvancedMode.Name = "chkAdvancedMode";
			this.chkAdvancedMode.Size = new Size(110, 15);
			this.chkAdvancedMode.TabIndex = 31;
			this.chkAdvancedMode.Text = "Advanced mode";
			this.chkAdvancedMode.UseVisualStyleBackColor = true;
			this.chkAdvancedMode.CheckedChanged += new EventHandler(this.OnAdvancedModeCheckChanged);
			// 
			// combSource
			// 
			this.combSource.AdvancedItem = "Advanced";
			this.combSource.AdvancedToolTipText = "Format selected in advanced mode. Click to change";
			this.combSource.BackColor = Color.White;
			this.combSource.DefaultIndex = 0;
			this.combSource.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combSource.Font = new Font("Arial", 9F);
			this.combSource.ForeColor = Color.Black;
			this.combSource.FormattingEnabled = true;
			this.combSource.Location = new Point(230, 17);
			this.combSource.Name = "combSource";
			this.combSource.ShowAdvancedItemValue = false;
			this.combSource.Size = new Size(167, 23);
			this.combSource.TabIndex = 31;
			this.combSource.SelectionChangeCommitted += new EventHandler(this.OnSourceChanged);
			// 
			// combOption
			// 
			this.combOption.AdvancedItem = "Advanced";
			this.combOption.AdvancedToolTipText = "Format selected in advanced mode. Click to change";
			this.combOption.BackColor = Color.White;
			this.combOption.DefaultIndex = 1;
			this.combOption.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combOption.Font = new Font("Arial", 9F);
			this.combOption.ForeColor = Color.Black;
			this.combOption.FormattingEnabled = true;
			this.combOption.Location = new Point(73, 17);
			this.combOption.Name = "combOption";
			this.combOption.ShowAdvancedItemValue = false;
			this.combOption.Size = new Size(81, 23);
			this.combOption.TabIndex = 33;
			this.combOption.SelectionChangeCommitted += new EventHandler(this.OnOptionChanged);
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.BackColor = Color.FromArgb(239, 239, 239);
			this.lblSource.FontColour = CaldeviaColourTypes.Black;
			this.lblSource.FontType = CaldeviaFontTypes.Normal;
			this.lblSource.ForeColor = Color.Black;
			this.lblSource.Location = new Point(183, 20);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new Size(46, 15);
			this.lblSource.TabIndex = 30;
			this.lblSource.Text = "Source";
			this.lblSource.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblOption
			// 
			this.lblOption.AutoSize = true;
			this.lblOption.BackColor = Color.FromArgb(239, 239, 239);
			this.lblOption.FontColour = CaldeviaColourTypes.Black;
			this.lblOption.FontType = CaldeviaFontTypes.Normal;
			this.lblOption.ForeColor = Color.Black;
			this.lblOption.Location = new Point(25, 20);
			this.lblOption.Name = "lblOption";
			this.lblOption.Size = new Size(43, 15);
			this.lblOption.TabIndex = 32;
			this.lblOption.Text = "Option";
			this.lblOption.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// MrcAnalogPropertiesControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.caldeviaExpandableGroupBox1);
			this.Name = "MrcAnalogPropertiesControl";
			this.Size = new Size(553, 46);
			this.caldeviaExpandableGroupBox1.ResumeLayout(false);
			this.caldeviaExpandableGroupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
