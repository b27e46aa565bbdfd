/*
 * Wraps one check box in a group box and exposes its checked state as UsePressureValidation; any
 * toggle, whether by the user or through the property, is passed on as the base view's data
 * changed event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Switches the validation of the air pressure on or off.
    /// </summary>
    public class PressureToggleView : BaseView, IPressureToggleView
    {
        private CaldeviaGroupBox grpPressure;
        private CaldeviaCheckBox chkUsePressureValidation;

        public PressureToggleView() : base()
        {
            chkUsePressureValidation = new CaldeviaCheckBox();
            chkUsePressureValidation.Text = "Use pressure validation";
            chkUsePressureValidation.Location = new Point(12, 20);
            chkUsePressureValidation.Size = new Size(200, 20);
            // CheckedChanged fires only when the state actually flips, so setting
            // UsePressureValidation to the value it already holds raises no data changed event.
            chkUsePressureValidation.CheckedChanged += OnUsePressureValidationChanged;
            grpPressure = new CaldeviaGroupBox();
            grpPressure.Text = "Pressure";
            grpPressure.Location = new Point(0, 3);
            grpPressure.Size = new Size(240, 55);
            grpPressure.Controls.Add(chkUsePressureValidation);
            Controls.Add(grpPressure);
            Size = new Size(353, 135);
        }

        public bool UsePressureValidation
        {
            get { return chkUsePressureValidation.Checked; }
            set { chkUsePressureValidation.Checked = value; }
        }

        private void OnUsePressureValidationChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
