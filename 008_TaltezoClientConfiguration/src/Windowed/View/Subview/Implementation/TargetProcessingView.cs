/*
 * Edits height aiding, elevation mask and two time-outs. The height aiding mode appears either in
 * a combo box bound to a dictionary of modes, or, when a subscriber of ReadOnlyHeightAidingMode
 * marks the value read-only, as a clickable label whose text comes from
 * RequestHeightAidingModeTranslation. Setting HeightAidingMode raises those events in that order
 * and swaps which of the two controls is visible; the getter reads whichever side is active. The
 * three numbers are held only as text and parsed on each read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Common;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Target processing: height aiding, elevation mask and the valid and data time-outs. A height aiding mode
    /// that the subscribers report read-only is shown as text (click it to ask for a change) instead of in the list.
    /// </summary>
    public class TargetProcessingView : BaseView, ITargetProcessingView
    {
        private CaldeviaGroupBox grpTargets;
        private CaldeviaComboBox cmbAidingMode;
        private CaldeviaLabel lblAidingMode;
        private CaldeviaLabel lblAidedHeight;
        private CaldeviaTextBox tbElevationMask;
        private CaldeviaTextBox tbValidTimeOut;
        private CaldeviaTextBox tbDataTimeOut;
        /// <summary>
        /// The mode last passed to the setter; the getter uses it only while _modeReadOnly is true,
        /// because the combo is not set in that case.
        /// </summary>
        private HeightAidingType _readOnlyMode;
        /// <summary>
        /// False until the setter first runs, so before then the getter reads the combo.
        /// </summary>
        private bool _modeReadOnly;

        public event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
        public event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
        public event EventHandler ReadOnlyAidModeClick;

        public TargetProcessingView() : base()
        {
            grpTargets = new CaldeviaGroupBox();
            grpTargets.Text = "Target processing";
            grpTargets.Location = new Point(0, 3);
            grpTargets.Size = new Size(320, 160);
            ViewRows.AddLabel(grpTargets, "Height aiding", 22, 110);
            cmbAidingMode = new CaldeviaComboBox();
            cmbAidingMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAidingMode.DisplayMember = "Value";
            cmbAidingMode.ValueMember = "Key";
            cmbAidingMode.Location = new Point(130, 19);
            cmbAidingMode.Size = new Size(150, 21);
            cmbAidingMode.SelectedIndexChanged += OnDataFieldChanged;
            lblAidingMode = new CaldeviaLabel();
            lblAidingMode.TextAlign = ContentAlignment.MiddleLeft;
            // Shares x 130 with the combo box; the HeightAidingMode setter makes exactly one of
            // the two visible.
            lblAidingMode.Location = new Point(130, 22);
            lblAidingMode.Size = new Size(150, 15);
            lblAidingMode.Visible = false;
            // Forwarded with this view as sender, so a click on the read-only mode text reaches
            // the subscriber.
            lblAidingMode.Click += (s, e) => { if (ReadOnlyAidModeClick != null) ReadOnlyAidModeClick(this, e); };
            lblAidedHeight = new CaldeviaLabel();
            lblAidedHeight.TextAlign = ContentAlignment.MiddleLeft;
            lblAidedHeight.Location = new Point(130, 45);
            lblAidedHeight.Size = new Size(150, 15);
            grpTargets.Controls.AddRange(new Control[] { cmbAidingMode, lblAidingMode, lblAidedHeight });
            tbElevationMask = ViewRows.AddText(grpTargets, "Elevation mask [deg]", 72, 150, 60, OnDataFieldChanged);
            tbValidTimeOut = ViewRows.AddText(grpTargets, "Valid time-out [s]", 100, 150, 60, OnDataFieldChanged);
            tbDataTimeOut = ViewRows.AddText(grpTargets, "Data time-out [s]", 128, 150, 60, OnDataFieldChanged);
            Controls.Add(grpTargets);
            Size = new Size(353, 170);
        }

        public IDictionary<HeightAidingType, string> HeightAidingModeDataSet
        {
            // Key is the mode and Value its shown text, so SelectedValue is a HeightAidingType;
            // bind this before setting HeightAidingMode so the combo can find the key.
            set { cmbAidingMode.DataSource = value.ToList(); }
        }

        public HeightAidingType HeightAidingMode
        {
            get { return _modeReadOnly ? _readOnlyMode : (HeightAidingType)cmbAidingMode.SelectedValue; }
            set
            {
                // Subscribers set ReadOnly on these args, and whatever it holds after the call
                // decides how the mode is shown.
                ReadOnlyHeightAidingModeEventArgs readOnly = new ReadOnlyHeightAidingModeEventArgs(value);
                if (ReadOnlyHeightAidingMode != null) ReadOnlyHeightAidingMode(this, readOnly);
                _modeReadOnly = readOnly.ReadOnly;
                _readOnlyMode = value;
                if (_modeReadOnly)
                {
                    // Only a read-only mode needs a translation; the combo shows its own texts
                    // from the data set.
                    HeightAidingModeEventArgs text = new HeightAidingModeEventArgs(value);
                    if (RequestHeightAidingModeTranslation != null) RequestHeightAidingModeTranslation(this, text);
                    lblAidingMode.Text = text.HeightAidingText;
                }
                else
                {
                    // When the selection moves, this fires SelectedIndexChanged and so the data
                    // changed event.
                    cmbAidingMode.SelectedValue = value;
                }
                cmbAidingMode.Visible = !_modeReadOnly;
                lblAidingMode.Visible = _modeReadOnly;
                // The aided height line is shown only for the Fixed mode, whether that mode is
                // read-only or not.
                lblAidedHeight.Visible = value == HeightAidingType.Fixed;
            }
        }

        public double AidedHeight
        {
            // Only sets the text; visibility depends on the mode, so this and HeightAidingMode can
            // be set in either order.
            set { lblAidedHeight.Text = "Aided height " + UnitConversion.FormatDistance(value, "0.0") + " " + UnitConversion.UnitDistance; }
        }

        public double ElevationMask
        {
            // Parsed from the text on each read, so it reflects whatever is typed at that moment.
            get { return ENFormat.StringToDouble(tbElevationMask.Text); }
            // One decimal: setting 10.04 shows "10.0", and the getter then returns 10.0, so the
            // round trip drops the further digits; the two time-outs behave the same way.
            set { tbElevationMask.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        public double ValidTimeOut
        {
            get { return ENFormat.StringToDouble(tbValidTimeOut.Text); }
            set { tbValidTimeOut.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        public double DataTimeOut
        {
            get { return ENFormat.StringToDouble(tbDataTimeOut.Text); }
            set { tbDataTimeOut.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
