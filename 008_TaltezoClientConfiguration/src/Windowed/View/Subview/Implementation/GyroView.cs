/*
 * Edits a gyro's magnetic variation as a number of degrees plus a direction chosen from a
 * drop-down list. An edit to either control raises the base class's data changed event through
 * OnDataFieldChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// The magnetic variation (degrees, east or west) that a gyro's heading is corrected with.
    /// </summary>
    public class GyroView : BaseView, IGyroView
    {
        private CaldeviaGroupBox grpGyro;
        private CaldeviaTextBox tbVariation;
        private CaldeviaComboBox cmbDirection;

        public GyroView() : base()
        {
            grpGyro = new CaldeviaGroupBox();
            grpGyro.Text = "Gyro magnetic variation";
            grpGyro.Location = new Point(0, 3);
            grpGyro.Size = new Size(300, 55);
            // The variation box is added to the group with its label at row height 22 and wired to
            // OnDataFieldChanged.
            tbVariation = ViewRows.AddText(grpGyro, "Variation [deg]", 22, 130, 60, OnDataFieldChanged);
            cmbDirection = new CaldeviaComboBox();
            cmbDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are the enum values themselves, so SelectedItem casts straight back in
            // MagneticDirection.
            cmbDirection.Items.AddRange(new object[] { MagneticVariationDirection.West, MagneticVariationDirection.East });
            cmbDirection.Location = new Point(196, 19);
            cmbDirection.Size = new Size(80, 21);
            cmbDirection.SelectedIndexChanged += OnDataFieldChanged;
            grpGyro.Controls.Add(cmbDirection);
            Controls.Add(grpGyro);
            Size = new Size(353, 135);
        }

        public double MagneticVariation
        {
            get { return ENFormat.StringToDouble(tbVariation.Text); }
            // The "0.0#" format shows one or two decimals, for example 2 as "2.0" and 2.345
            // rounded to two places.
            set { tbVariation.Text = ENFormat.DoubleToString(value, "0.0#"); }
        }

        public MagneticVariationDirection MagneticDirection
        {
            // With no item selected, SelectedItem is null and the unboxing cast throws.
            get { return (MagneticVariationDirection)cmbDirection.SelectedItem; }
            // Setting a different value from code fires SelectedIndexChanged as well, so it also
            // raises data changed.
            set { cmbDirection.SelectedItem = value; }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
