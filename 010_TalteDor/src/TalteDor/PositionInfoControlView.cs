/*
 * Acts as the view for position information. The constructor stores the serial connection and
 * creates a PositionInfoControlPresenter with this control cast to IPositionControlView, without
 * keeping the presenter in a field. The control's Load and Disposed events and the close button
 * click are re-raised as the public ControlLoad, ControlDisposed and buttonCloseClick events. The
 * remaining members pass through to the inner properties grid, the LED picture boxes and the
 * heading status label, so the presenter can drive them without touching the controls directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using SR;
using CommonCode;
using CustomControls;

namespace TalteDor
{
    /// <summary>
    /// The position information view.
    /// </summary>
    public class PositionInfoControlView : PositionInfoControl, IPositionControlView, ICustomControl
    {
        /// <summary>
        /// Each of these events is raised only by the matching private handler below and is left
        /// for the presenter to subscribe to.
        /// </summary>
        public event EventHandler ControlLoad;
        public event EventHandler ControlDisposed;
        public event EventHandler buttonCloseClick;


        /// <summary>
        /// The serial connection to the receiver.
        /// </summary>
        private SerialConnection _myConnection;
        /// <summary>
        /// Read-only; the connection is set once in the constructor and handed on to whoever holds
        /// the interface.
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
        public PositionInfoControlView(SerialConnection inConnection)
        {
            //Save connection off
            _myConnection = inConnection;

            // The presenter only sees the IPositionControlView surface, not the concrete control.
            IPositionControlView view = this;

            PositionInfoControlPresenter presenter = new PositionInfoControlPresenter(view);

            this.Disposed += new EventHandler(PositionControlView_Disposed);

            Load += new EventHandler(PositionInfoControlView_Load);
        }

        /// <summary>
        /// The event is raised with this control and fresh EventArgs rather than the arguments that
        /// arrived with Load.
        /// </summary>
        void PositionInfoControlView_Load(object sender, EventArgs e)
        {
            if (ControlLoad != null)
                ControlLoad(this, new EventArgs());
        }
        /// <summary>
        /// Raised when the control is disposed, including through CloseControl, with the original
        /// sender and arguments.
        /// </summary>
        void PositionControlView_Disposed(object sender, EventArgs e)
        {
            if (ControlDisposed != null)
                ControlDisposed(sender, e);
        }
        /// <summary>
        /// Passes the close button's sender and arguments on unchanged.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (buttonCloseClick != null)
                buttonCloseClick(sender, e);
        }

        //-------------------------------------------------
        // IPositionControlView Implementation

        public void propertiesControlView1_UpdateRows()
        {
            propertiesControlView1.UpdateRows();
        }
        public void propertiesControlView1_Bind()
        {
            propertiesControlView1.Bind();
        }

        public CustomRowCollection propertiesControlView1_Rows
        {
            get
            {
                return propertiesControlView1.Rows;
            }
        }
        public CustomColumnCollection propertiesControlView1_Columns
        {
            get
            {
                return propertiesControlView1.Columns;
            }
        }

        public Image pictureBoxCommsLED_Image
        {
            set
            {
                // Image is compared by reference, so setting the same Image instance on every
                // update leaves the picture box untouched.
                if (this.pictureBoxCommsLED.Image != value)
                {
                    this.pictureBoxCommsLED.Image = value;
                }
            }
        }
        public Image pictureBoxGPSLED_Image
        {
            set
            {
                if (this.pictureBoxGPSLED.Image != value)
                {
                    this.pictureBoxGPSLED.Image = value;
                }
            }
        }
        public Image pictureBoxDiffLED_Image
        {
            set
            {
                if (this.pictureBoxDiffLED.Image != value)
                {
                    this.pictureBoxDiffLED.Image = value;
                }
            }
        }
        public Image pictureBoxHeadingLED_Image
        {
            set
            {
                if (this.pictureBoxHeadingLED.Image != value)
                {
                    this.pictureBoxHeadingLED.Image = value;
                }
            }
        }
        public bool pictureBoxHeadingLED_Visible
        {
            get
            {
                return this.pictureBoxHeadingLED.Visible;
            }
            set
            {
                this.pictureBoxHeadingLED.Visible = value;
            }
        }
        public string labelHeadingStatus_Text
        {
            get
            {
                return this.labelHeadingStatus.Text;
            }
            set
            {
                // The string comparison is by value, so the label is only reassigned when its text
                // actually changes.
                if (this.labelHeadingStatus.Text != value)
                {
                    this.labelHeadingStatus.Text = value;
                }
            }
        }
        /// <summary>
        /// Disposing the control raises Disposed, which in turn raises ControlDisposed; the result
        /// is always None.
        /// </summary>
        public DialogResult CloseControl()
        {
            this.Dispose();
            return DialogResult.None;
        }
    }
}
