/*
 * A WinForms control for choosing an MRC option (Off, Normal or Fade in) and a sensor variable as
 * its source, with both choices exposed as DirtyValue properties. When a caller sets the
 * InitialValue of either property, the InitialValueChanged handlers update the matching combo box
 * while events are suspended. When the user commits a choice in a combo box, the handler writes
 * the property's Value, and ValueChanged forwards to the base OnConfigurationChanged. The source
 * list is filtered by visibility and by the advanced-mode checkbox, and it is rebuilt whenever
 * that checkbox or the initial source changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.Common.Controls;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class MrcAnalogPropertiesControl : CommunicationBaseControl
    {
        /// <summary>
        /// Sorts variables by ascending Id so that the source list follows the numbers shown in
        /// each entry's label.
        /// </summary>
        private class VarComparer : IComparer<ISensorVariable>
        {
            public int Compare(ISensorVariable x, ISensorVariable y)
            {
                return x.Id.CompareTo(y.Id);
            }
        }

        private IContainer components;
        private CaldeviaExpandableGroupBox caldeviaExpandableGroupBox1;
        private CaldeviaAdvancedComboBox combSource;
        private CaldeviaAdvancedComboBox combOption;
        private CaldeviaLabel lblSource;
        private CaldeviaLabel lblOption;
        private CaldeviaCheckBox chkAdvancedMode;

        private DirtyValue<int> _option;
        private DirtyValue<ISensorVariable> _source;

        public MrcAnalogPropertiesControl()
        {
            _option = new DirtyValue<int>();
            _option.InitialValueChanged += OnOptionInitialValueChanged;
            _option.ValueChanged += OnConfigurationChanged;

            _source = new DirtyValue<ISensorVariable>();
            _source.InitialValueChanged += OnSourceInitialValueChanged;
            _source.ValueChanged += OnConfigurationChanged;

            // This must run before BuildSourceList, because IncludeVariable reads chkAdvancedMode
            // and Source.Value.
            InitializeComponent();
            BuildSourceList();
            BuildOptionList();
        }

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

        /// <summary>
        /// Scans ids from 0 up to MaxId minus one and keeps each variable that is non-null, known
        /// and accepted by IncludeVariable. Events stay suspended while the combo box is rebound so
        /// that the handlers ignore the rebind.
        /// </summary>
        private void BuildSourceList()
        {
            base.SuspendEvents();

            List<ISensorVariable> vars = new List<ISensorVariable>();
            ushort i, maxValues = Mru5pLookup.MaxId;
            bool isUnknown;
            for (i = 0; i < maxValues; i++)
            {
                Mru5pVariable var = Mru5pLookup.GetVariable(i, false, out isUnknown);
                if (var != null && !isUnknown && IncludeVariable(var))
                {
                    vars.Add(var);
                }
            }

            vars.Sort(new VarComparer());

            // Each entry is keyed by its variable. The ContainsKey check skips duplicates, which
            // would otherwise make Add throw. For example, Id 7 gets a label of "007 - " followed
            // by its name.
            Dictionary<ISensorVariable, string> dataSource = new Dictionary<ISensorVariable, string>(vars.Count);
            foreach(ISensorVariable var in vars)
            {
                if (!dataSource.ContainsKey(var))
                {
                    string msg = String.Format("{0:000} - {1}", var.Id, var.Name);
                    dataSource.Add(var, msg);
                }
            }

            // The entry label is displayed, and SelectedValue returns the variable itself.
            combSource.DataSource = DataSourceFromObject(dataSource);
            combSource.DisplayMember = "Value";
            combSource.ValueMember = "Key";
            base.ResumeEvents();
        }

        /// <summary>
        /// Normal variables are always listed. Advanced ones are listed only while the checkbox is
        /// checked. The current source is listed whatever its level, so rebuilding the list never
        /// drops the selection.
        /// </summary>
        private bool IncludeVariable(Mru5pVariable var)
        {
            if (var != null)
            {
                if (var.Visibility == Mru5pVisibilityLevel.Normal)
                {
                    return true;
                }
                else if (Source.Value != null && var.Id == Source.Value.Id) // Include source value even if it isn't shown in current advanced mode.
                {
                    return true;
                }
                else if (chkAdvancedMode.Checked && var.Visibility == Mru5pVisibilityLevel.Advanced)
                {
                    return true;
                }
            }

            return false;
        }

        private void BuildOptionList()
        {
            base.SuspendEvents();
            // Keys 0, 1 and 2 are the values stored in Option. Key 0 hides the source controls
            // through ToggleView.
            Dictionary<int, string> options = new Dictionary<int, string>();
            options.Add(0, "Off");
            options.Add(1, "Normal");
            options.Add(2, "Fade in");

            combOption.DataSource = DataSourceFromObject(options);
            combOption.DisplayMember = "Value";
            combOption.ValueMember = "Key";
            base.ResumeEvents();
        }
        
        private void OnConfigurationChanged(object sender, EventArgs e)
        {
            base.OnConfigurationChanged(e);
        }

        private void OnSourceInitialValueChanged(object sender, EventArgs e)
        {
            // The list is rebuilt first so that IncludeVariable adds the new source before it is
            // selected. A null source leaves the selection as it was.
            base.SuspendEvents();

            // Update selection
            if (Source.Value != null)
            {
                BuildSourceList();
                combSource.AdvancedItem = Source.Value;
                combSource.SelectedValue = Source.Value;
            }

            base.ResumeEvents();
        }

        private void OnOptionInitialValueChanged(object sender, EventArgs e)
        {
            base.SuspendEvents();

            // Update selection
            combOption.SelectedValue = Option.Value;
            combOption.AdvancedItem = Option.Value;

            ToggleView(Option.Value);
            base.ResumeEvents();
        }

        /// <summary>
        /// Handles only user-committed changes. If nothing is selected, it uses the advanced item
        /// when the combo box is in advanced mode, and otherwise uses 0.
        /// </summary>
        private void OnOptionChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                // Update value
                int option = 0;
                if (combOption.SelectedIndex >= 0)
                {
                    option = (int)combOption.SelectedValue;
                }
                else if (combOption.InAdvancedMode)
                {
                    option = (int)combOption.AdvancedItem;
                }
                else
                {
                    option = 0;
                }

                // When no source has been chosen yet, the visible source selection is taken, so a
                // non-Off option is not left without a source.
                if (Source.Value == null)
                {
                    Source.Value = (ISensorVariable)combSource.SelectedValue;
                }

                Option.Value = option;
                ToggleView(Option.Value);
            }
        }

        /// <summary>
        /// Sets Source from the selection, or from the advanced item, or to null when there is
        /// neither.
        /// </summary>
        private void OnSourceChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                // Update value
                if (combSource.SelectedIndex >= 0)
                {
                    Source.Value = combSource.SelectedValue as ISensorVariable;
                }
                else if (combSource.InAdvancedMode)
                {
                    Source.Value = combSource.AdvancedItem as ISensorVariable;
                }
                else
                {
                    Source.Value = null;
                }
            }
        }

        private void OnAdvancedModeCheckChanged(object sender, EventArgs e)
        {
            UpdateSourceListKeepingSelection();
        }

        private void ToggleView(int option)
        {
            // Option 0 hides the source label, the source combo box and the checkbox. Options 1
            // and 2 show them.
            bool show = (option != 0);
            lblSource.Visible = show;
            combSource.Visible = show;
            chkAdvancedMode.Visible = show;
        }

        /// <summary>
        /// Rebuilding keeps the current source in the list. Setting it again as InitialValue then
        /// re-selects it through OnSourceInitialValueChanged.
        /// </summary>
        private void UpdateSourceListKeepingSelection()
        {
            ISensorVariable currentVariable = Source.Value;
            BuildSourceList();
            Source.InitialValue = currentVariable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both combo boxes report through SelectionChangeCommitted, which fires only for user
        /// choices, so setting SelectedValue in code does not write back to the properties.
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
            this.chkAdvancedMode.Cursor = Cursors.UpArrow;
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
    }
}
