/*
 * Edits two pitch/roll limits in text boxes and keeps them in the plain MaxAngle and AverageAngle
 * properties. Code sets the properties and then calls UpdateAngles to show them. User typing goes
 * the other way: both boxes are parsed back into the properties and the data changed event is
 * raised.
 */
using System;
using System.Drawing;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// GNSS attitude limits of a sensor set-up: the maximum and the average pitch/roll angle in degrees.
    /// </summary>
    public class SensorsGNSSAttitudeProcessingView : BaseView, ISensorsGNSSAttitudeProcessingView
    {
        private CaldeviaGroupBox grpAttitude;
        private CaldeviaTextBox tbMaxAngle;
        private CaldeviaTextBox tbAverageAngle;

        public SensorsGNSSAttitudeProcessingView() : base()
        {
            grpAttitude = new CaldeviaGroupBox();
            grpAttitude.Text = "GNSS attitude processing";
            grpAttitude.Location = new Point(0, 3);
            grpAttitude.Size = new Size(300, 80);
            tbMaxAngle = ViewRows.AddText(grpAttitude, "Max pitch/roll angle [deg]", 22, 200, 60, OnAngleChanged);
            tbAverageAngle = ViewRows.AddText(grpAttitude, "Average pitch/roll angle [deg]", 50, 200, 60, OnAngleChanged);
            Controls.Add(grpAttitude);
            Size = new Size(353, 135);
        }

        /// <summary>
        /// Setting this alone changes nothing on screen; UpdateAngles must follow.
        /// </summary>
        public double MaxAngle { get; set; }

        public double AverageAngle { get; set; }

        /// <summary>Shows <see cref="MaxAngle"/> and <see cref="AverageAngle"/>.</summary>
        public void UpdateAngles()
        {
            // Events are suspended so the two TextChanged events from filling the boxes neither
            // parse the text back into the properties nor report a user change.
            SuspendEvents();
            // One decimal is shown: a MaxAngle of 12.34 appears as "12.3", and the next edit in
            // either box stores 12.3 back.
            tbMaxAngle.Text = ENFormat.DoubleToString(MaxAngle, "0.0");
            tbAverageAngle.Text = ENFormat.DoubleToString(AverageAngle, "0.0");
            ResumeEvents();
        }

        private void OnAngleChanged(object sender, EventArgs e)
        {
            // Both boxes are parsed on an edit of either one, so both properties always match the
            // text shown.
            if (!EventsSuspended)
            {
                MaxAngle = ENFormat.StringToDouble(tbMaxAngle.Text);
                AverageAngle = ENFormat.StringToDouble(tbAverageAngle.Text);
                RaiseDataChangedEvent();
            }
        }
    }
}
