/*
 * Edits two string settings, a variable and a monitoring point. Each setting is held in a
 * DirtyValue and picked from a drop-down bound to a caller-supplied dictionary. Setting a
 * DirtyValue's initial value selects the matching entry in its combo box, and a committed user
 * selection writes the combo's selected value back into it. Any value change is raised as a
 * configuration change. The monitoring point controls are visible only while the chosen variable
 * supports multiple monitoring points.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class SeapathAnalogPropertiesControl : CommunicationBaseControl
    {
        IDictionary<string, string> _mpDataSource;
        IDictionary<string, string> _outputDataSource;

        private readonly DirtyValue<string> _mesurementPoint;
        private readonly DirtyValue<string> _variable;

        private IContainer components;
        private CaldeviaComboBox combVariable;
        private CaldeviaLabel lblVariable;
        private CaldeviaLabel lblMP;
        private CaldeviaComboBox combMP;
        private CaldeviaExpandableGroupBox stxExpandableGroupBox1;

        public SeapathAnalogPropertiesControl ()
            {
            _mesurementPoint = new DirtyValue<string> ();
            _mesurementPoint.InitialValueChanged += OnMesurementPointInitialValueChanged;
            _mesurementPoint.ValueChanged += OnValueChanged;
            _variable = new DirtyValue<string>();
            _variable.InitialValueChanged += OnVariableInitialValueChanged;
            _variable.ValueChanged += OnValueChanged;

            InitializeComponent();
            }

        /// <summary>
        /// Displays the dictionary's values and stores its keys, so entry ("1", "A") shows "A" and
        /// yields "1"; set this before MeasurementPoint's initial value, because the initial-value
        /// handler loops over the stored dictionary.
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, string> MeasurementPointDataSource
            {
            set
                {
                _mpDataSource = value;
                combMP.DataSource = DataSourceFromObject(value);
                combMP.DisplayMember = "Value";
                combMP.ValueMember = "Key";
                }
            }

        [Browsable(false)]
        public DirtyValue<string> MeasurementPoint
            {
            get { return _mesurementPoint; }
            }

        /// <summary>
        /// Bound the opposite way to the measurement points: keys are shown and values stored, so
        /// entry ("A", "1") shows "A" and yields "1"; set it before Variable's initial value.
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, string> OutputDataSource
            {
            set
                {
                _outputDataSource = value;
                combVariable.DataSource = DataSourceFromObject(value);
                combVariable.DisplayMember = "Key";
                combVariable.ValueMember = "Value";
                }
            }

        [Browsable(false)]
        public DirtyValue<string> Variable
            {
            get { return _variable; }
            }

        private void OnVariableInitialValueChanged(object sender, EventArgs e)
            {
            // Matches the stored value case-insensitively, then selects by the exact display text;
            // with no match the selection is left as it was, and with several matches the last one
            // wins.
            foreach (var keyValuePair in _outputDataSource)
                {
                if (string.Equals(keyValuePair.Value, Variable.Value, StringComparison.OrdinalIgnoreCase))
                    {
                    combVariable.SelectedIndex = combVariable.FindStringExact(keyValuePair.Key);
                    }
                }
            // Runs even without a match, so visibility always follows the current variable.
            ToggleMonitoringPoint();
            }

        private void OnVariableValueChanged(object sender, EventArgs e)
            {
            // A null SelectedValue, meaning nothing is selected, is stored as an empty string
            // rather than null.
            if (combVariable.SelectedValue != null)
                {
                _variable.Value = combVariable.SelectedValue.ToString();
                }
            else
                {
                _variable.Value = string.Empty;
                }
            ToggleMonitoringPoint();
            }

        private void OnMesurementPointInitialValueChanged(object sender, EventArgs e)
            {
            // Same lookup as for the variable, matching on keys and selecting by displayed value;
            // this does not change visibility.
            foreach (var keyValuePair in _mpDataSource)
                {
                if (string.Equals(keyValuePair.Key, MeasurementPoint.Value, StringComparison.OrdinalIgnoreCase))
                    {
                    combMP.SelectedIndex = combMP.FindStringExact(keyValuePair.Value);
                    }
                }
            }

        private void OnMesurementPointValueChanged(object sender, EventArgs e)
            {
            if (combMP.SelectedValue != null)
            {
                _mesurementPoint.Value = combMP.SelectedValue.ToString();
            }
            else
            {
                _mesurementPoint.Value = string.Empty;
            }
        }

    /// <summary>
    /// Shows or hides the monitoring point label and combo together, based on the current Variable
    /// value.
    /// </summary>
    private void ToggleMonitoringPoint()
            {
            if (SeapathAnalogProperties.SupportsMultipleMonitoringPoints(Variable.Value))
                {
                lblMP.Visible = true;
                combMP.Visible = true;
                }
            else
                {
                lblMP.Visible = false;
                combMP.Visible = false;
                }
            }

        /// <summary>
        /// Shared by both DirtyValues, so either edit reports a configuration change.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
            {
            OnConfigurationChanged(e);
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// The combos report through SelectionChangeCommitted, which fires only on user commits, so
        /// setting SelectedIndex from the initial-value handlers does not write back into the
        /// DirtyValues.
        /// </summary>
        private void InitializeComponent()
            {
            combVariable = new CaldeviaComboBox();
            lblVariable = new CaldeviaLabel();
            lblMP = new CaldeviaLabel();
            combMP = new CaldeviaComboBox();
            stxExpandableGroupBox1 = new CaldeviaExpandableGroupBox();
            stxExpandableGroupBox1.SuspendLayout();
            SuspendLayout();
            //
            // combVariable
            //
            combVariable.BackColor = Color.White;
            combVariable.DropDownStyle = ComboBoxStyle.DropDownList;
            combVariable.Font = new Font("Arial", 9F);
            combVariable.ForeColor = Color.Black;
            combVariable.FormattingEnabled = true;
            combVariable.Location = new Point(82, 19);
            combVariable.Name = "combVariable";
            combVariable.Size = new Size(121, 23);
            combVariable.TabIndex = 8;
            combVariable.SelectionChangeCommitted += OnVariableValueChanged;
            //
            // lblVariable
            //
            lblVariable.AutoSize = true;
            lblVariable.BackColor = Color.FromArgb(239, 239, 239);
            lblVariable.FontColour = CaldeviaColourTypes.Black;
            lblVariable.FontType = CaldeviaFontTypes.Normal;
            lblVariable.ForeColor = Color.Black;
            lblVariable.Location = new Point(25, 22);
            lblVariable.Name = "lblVariable";
            lblVariable.Size = new Size(51, 15);
            lblVariable.TabIndex = 7;
            lblVariable.Text = "Variable";
            lblVariable.TextAlign = ContentAlignment.MiddleLeft;
            //
            // lblMP
            //
            lblMP.AutoSize = true;
            lblMP.BackColor = Color.FromArgb(239, 239, 239);
            lblMP.FontColour = CaldeviaColourTypes.Black;
            lblMP.FontType = CaldeviaFontTypes.Normal;
            lblMP.ForeColor = Color.Black;
            lblMP.Location = new Point(265, 22);
            lblMP.Name = "lblMP";
            lblMP.Size = new Size(94, 15);
            lblMP.TabIndex = 6;
            lblMP.Text = "Monitoring point";
            lblMP.TextAlign = ContentAlignment.MiddleLeft;
            //
            // combMP
            //
            combMP.BackColor = Color.White;
            combMP.DropDownStyle = ComboBoxStyle.DropDownList;
            combMP.Font = new Font("Arial", 9F);
            combMP.ForeColor = Color.Black;
            combMP.FormattingEnabled = true;
            combMP.Location = new Point(365, 19);
            combMP.Name = "combMP";
            combMP.Size = new Size(121, 23);
            combMP.TabIndex = 5;
            combMP.SelectionChangeCommitted += OnMesurementPointValueChanged;
            //
            // stxExpandableGroupBox1
            //
            stxExpandableGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            stxExpandableGroupBox1.AnimateControl = false;
            stxExpandableGroupBox1.Controls.Add(combMP);
            stxExpandableGroupBox1.Controls.Add(combVariable);
            stxExpandableGroupBox1.Controls.Add(lblVariable);
            stxExpandableGroupBox1.Controls.Add(lblMP);
            stxExpandableGroupBox1.Expanded = true;
            stxExpandableGroupBox1.ExpandedHeight = 100;
            stxExpandableGroupBox1.Location = new Point(0, 0);
            stxExpandableGroupBox1.Name = "stxExpandableGroupBox1";
            stxExpandableGroupBox1.Size = new Size(492, 49);
            stxExpandableGroupBox1.TabIndex = 9;
            stxExpandableGroupBox1.TabStop = false;
            stxExpandableGroupBox1.Text = "Analog output settings";
            //
            // SeapathAnalogPropertiesControl
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(stxExpandableGroupBox1);
            Name = "SeapathAnalogPropertiesControl";
            Size = new Size(492, 49);
            stxExpandableGroupBox1.ResumeLayout(false);
            stxExpandableGroupBox1.PerformLayout();
            ResumeLayout(false);
            }
        }
}
