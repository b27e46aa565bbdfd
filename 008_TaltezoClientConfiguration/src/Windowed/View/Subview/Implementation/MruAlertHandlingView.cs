/*
 * Shows one 16-bit alert handling value in a numeric box inside a group box, and reports each
 * change to it through the base view's data changed event. The box's range is pinned to the full
 * ushort range, so AlertHandlingValue moves values between the control and its callers with no
 * range check of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Edits the MRU alert handling value.
    /// </summary>
    public class MruAlertHandlingView : BaseView, IMruAlertHandlingView
    {
        private CaldeviaGroupBox grpAlertHandling;
        private CaldeviaLabel lblAlertHandling;
        private NumericUpDown numAlertHandling;

        public MruAlertHandlingView() : base()
        {
            lblAlertHandling = new CaldeviaLabel();
            lblAlertHandling.Text = "Alert handling";
            lblAlertHandling.TextAlign = ContentAlignment.MiddleLeft;
            lblAlertHandling.Location = new Point(16, 22);
            lblAlertHandling.Size = new Size(100, 15);
            numAlertHandling = new NumericUpDown();
            // Minimum and Maximum span 0 to 65535, so the cast in the getter always fits a ushort,
            // and the setter can never push the box out of its range (NumericUpDown throws when
            // Value is set outside it).
            numAlertHandling.Minimum = UInt16.MinValue;
            numAlertHandling.Maximum = UInt16.MaxValue;
            numAlertHandling.Location = new Point(122, 19);
            numAlertHandling.Size = new Size(66, 21);
            // ValueChanged fires only when the value actually differs. Setting AlertHandlingValue
            // from code to a new number therefore also raises the data changed event.
            numAlertHandling.ValueChanged += OnAlertHandlingChanged;
            grpAlertHandling = new CaldeviaGroupBox();
            grpAlertHandling.Text = "MRU alert handling";
            grpAlertHandling.Location = new Point(0, 3);
            grpAlertHandling.Size = new Size(216, 55);
            grpAlertHandling.Controls.Add(lblAlertHandling);
            grpAlertHandling.Controls.Add(numAlertHandling);
            Controls.Add(grpAlertHandling);
            Size = new Size(353, 135);
        }

        public ushort AlertHandlingValue
        {
            get { return (ushort)numAlertHandling.Value; }
            set { numAlertHandling.Value = value; }
        }

        private void OnAlertHandlingChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
