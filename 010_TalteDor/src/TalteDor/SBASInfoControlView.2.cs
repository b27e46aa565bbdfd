/*
 * Acts as the view for SBAS information. The constructor stores the serial connection and creates
 * an SBASInfoControlPresenter with this control cast to ISBASInfoControlView. Any exception from
 * that is caught and only produces a debug line, so the control is still built, just without a
 * presenter. Each private WinForms handler re-raises its event through a matching public event
 * that the presenter subscribes to.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using CustomControls;
using SR;
using System.Diagnostics;
using CommonCode;

namespace TalteDor
{
    /// <summary>
    /// The SBAS information view.
    /// </summary>
    public partial class SBASInfoControlView : SBASInfoControl, ISBASInfoControlView, ICustomControl
    {

        /// <summary>
        /// Each event is raised only by the matching private handler below, and for all but
        /// ControlLoad it carries the original sender and arguments.
        /// </summary>
        public event PaintEventHandler panelBERErrorPlotPaint;
        public event MouseEventHandler panelBERErrorPlotMouseDown;
        public event MouseEventHandler panelBERErrorPlotMouseUp;
        public event EventHandler ControlLoad;
        public event EventHandler ControlDisposed;
        public event EventHandler buttonXLeftClick;
        public event EventHandler buttonXRightClick;
        public event EventHandler comboBoxSBASPRN1SelectedIndexChanged;
        public event EventHandler comboBoxSBASPRN2SelectedIndexChanged;
        public event EventHandler comboBoxSBASPRN3SelectedIndexChanged;
        public event EventHandler radioButtonSBASAutoModeCheckedChanged;
        public event EventHandler radioButtonSBASPRNManualCheckedChanged;


        /// <summary>
        /// The serial connection to the receiver.
        /// </summary>
        private SerialConnection _myConnection;
        /// <summary>
        /// Read-only and set once in the constructor; the presenter sends all of its receiver
        /// commands through it.
        /// </summary>
        public SerialConnection SerialConnection
        {
            get
            {
                return _myConnection;
            }
        }

        /// <summary>
        /// Constructor for the view.
        /// </summary>
        public SBASInfoControlView(SerialConnection inConnection)
        {
            // If the presenter's constructor throws, the view keeps working but nothing drives it,
            // and the only trace is the "Exception" debug line.
            try
            {


                //Save connection off
                _myConnection = inConnection;

                ISBASInfoControlView view = this;

                // No field keeps this presenter; it stays reachable because this view's events
                // hold its handlers.
                SBASInfoControlPresenter presenter = new SBASInfoControlPresenter(view);
            }
            catch (Exception ex) {
                Debug.WriteLine("Exception");
            }
       }
 
        /// <summary>
        /// The presenter does all the drawing; this handler only hands over the panel's
        /// PaintEventArgs.
        /// </summary>
        private void panelBERErrorPlot_Paint(object sender, PaintEventArgs e)
        {
            if (panelBERErrorPlotPaint != null)
                panelBERErrorPlotPaint(sender, e);
        }

        private void panelBERErrorPlot_MouseDown(object sender, MouseEventArgs e)
        {
            if (panelBERErrorPlotMouseDown != null)
                panelBERErrorPlotMouseDown(sender, e);
        }

        private void panelBERErrorPlot_MouseUp(object sender, MouseEventArgs e)
        {
            if (panelBERErrorPlotMouseUp != null)
                panelBERErrorPlotMouseUp(sender, e);
        }
        /// <summary>
        /// ControlLoad is raised with this control and fresh EventArgs, and the presenter then
        /// sends its geometry and PRN queries.
        /// </summary>
        private void SBASInfoControlView_Load(object sender, EventArgs e)
        {
            if (ControlLoad != null)
                ControlLoad(this, new EventArgs());
        }
        /// <summary>
        /// Passing this on lets the presenter clear its timer flag and dispose its timer.
        /// </summary>
        private void SBASInfoControlView_Disposed(object sender, EventArgs e)
        {
            if (ControlDisposed != null)
                ControlDisposed(sender, e);
        }
        /// <summary>
        /// The presenter doubles the plot scale on this button and halves it on the right button.
        /// </summary>
        private void buttonXLeft_Click(object sender, EventArgs e)
        {
            if (buttonXLeftClick != null)
                buttonXLeftClick(sender, e);
        }

        private void buttonXRight_Click(object sender, EventArgs e)
        {
            if (buttonXRightClick != null)
                buttonXRightClick(sender, e);
        }

        private void comboBoxSBASPRN1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSBASPRN1SelectedIndexChanged != null)
                comboBoxSBASPRN1SelectedIndexChanged(sender, e);
        }

        private void comboBoxSBASPRN2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSBASPRN2SelectedIndexChanged != null)
                comboBoxSBASPRN2SelectedIndexChanged(sender, e);
        }

        private void comboBoxSBASPRN3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSBASPRN3SelectedIndexChanged != null)
                comboBoxSBASPRN3SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// On a switch, both radios raise CheckedChanged, and the presenter acts only for the one
        /// that became checked.
        /// </summary>
        private void radioButtonSBASAutoMode_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSBASAutoModeCheckedChanged != null)
                radioButtonSBASAutoModeCheckedChanged(sender, e);
        }

        private void radioButtonSBASPRNManual_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSBASPRNManualCheckedChanged != null)
                radioButtonSBASPRNManualCheckedChanged(sender, e);
        }
    }
}
