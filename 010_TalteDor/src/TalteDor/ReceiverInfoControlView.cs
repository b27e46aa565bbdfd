/*
 * Derives from ReceiverInfoControl and exposes the text of its text boxes as string properties for
 * IReceiverInfoControlView, plus methods that hide or show groups of fields. The constructor
 * creates a ReceiverInfoControlPresenter and hands it this view, so the presenter can fill in the
 * properties; the view keeps no field for the presenter. Drawing is set up for double buffering.
 */
namespace TalteDor
{
    using System.Windows.Forms;

    public class ReceiverInfoControlView : ReceiverInfoControl, IReceiverInfoControlView, ICustomControl
    {
        public ReceiverInfoControlView()
            : base()
        {
            // The presenter receives the view through the interface, so it is tied to the
            // interface rather than to this control class.
            IReceiverInfoControlView view = this;
            ReceiverInfoControlPresenter presenter = new ReceiverInfoControlPresenter(view);

            // All painting happens during WM_PAINT into an off-screen buffer, which cuts flicker
            // when many text boxes change together.
            this.SetStyle(ControlStyles.UserPaint |
             ControlStyles.AllPaintingInWmPaint |
             ControlStyles.OptimizedDoubleBuffer, true);

            System.Diagnostics.Debug.Assert(presenter != null);
        }
        /// <summary>
        /// Each of these properties reads or writes the Text of one text box from the base class,
        /// so a set shows on screen with no further call.
        /// </summary>
        public string textBoxSerialNumber_Text
        {
            get { return this.textBoxSerialNumber.Text; }
            set { this.textBoxSerialNumber.Text = value; }
        }
        public string textBoxHardwareVersion_Text
        {
            get { return this.textBoxHardwareVersion.Text; }
            set { this.textBoxHardwareVersion.Text = value; }
        }
        public string textBoxProductionDate_Text
        {
            get { return this.textBoxProductionDate.Text; }
            set { this.textBoxProductionDate.Text = value; }
        }
        public string textBoxSoftwareVersion_Text
        {
            get { return this.textBoxSoftwareVersion.Text; }
            set { this.textBoxSoftwareVersion.Text = value; }
        }
        public string textBoxSubscriptionCode_Text
        {
            get { return this.textBoxSubscriptionCode.Text; }
            set { this.textBoxSubscriptionCode.Text = value; }
        }
        public string textBoxSubscriptions_Text
        {
            get { return this.textBoxSubscriptions.Text; }
            set { this.textBoxSubscriptions.Text = value; }
        }
        public string textBoxN2KManufacturerID_Text
        {
            get { return this.textBoxN2KManufacturerID.Text; }
            set { this.textBoxN2KManufacturerID.Text = value; }
        }
        public string textBoxN2KModelID_Text
        {
            get { return this.textBoxN2KModelID.Text; }
            set { this.textBoxN2KModelID.Text = value; }
        }
        public string textBoxN2KModelVersion_Text
        {
            get { return this.textBoxN2KModelVersion.Text; }
            set { this.textBoxN2KModelVersion.Text = value; }
        }
        public string textBoxN2KProductCode_Text
        {
            get { return this.textBoxN2KProductCode.Text; }
            set { this.textBoxN2KProductCode.Text = value; }
        }
        public string textBoxN2KSoftwareVersion_Text
        {
            get { return this.textBoxN2KSoftwareVersion.Text; }
            set { this.textBoxN2KSoftwareVersion.Text = value; }
        }

        public string textBoxPortA_Text
        {
            get { return this.textBoxPortA.Text; }
            set { this.textBoxPortA.Text = value; }
        }

        public string textBoxPortB_Text
        {
            get { return this.textBoxPortB.Text; }
            set { this.textBoxPortB.Text = value; }
        }

        /// <summary>
        /// Passing true hides the hardware version, production date and both port boxes, together
        /// with five labels; false shows the same nine controls again. The two branches must list
        /// the same set, or a control stays hidden after switching back.
        /// </summary>
        public void Setup_miniV(bool bminiv)
        {
            if (bminiv)
            {
                this.label6.Visible             = false;
                this.label7.Visible             = false;
                this.label4.Visible             = false;
                this.label12.Visible            = false;
                this.label13.Visible            = false;
                this.textBoxHardwareVersion.Visible  = false;
                this.textBoxProductionDate.Visible   = false;
                this.textBoxPortA.Visible       = false;
                this.textBoxPortB.Visible       = false;
            }
            else
            {
                this.label6.Visible             = true;
                this.label7.Visible             = true;
                this.label4.Visible             = true;
                this.label12.Visible            = true;
                this.label13.Visible            = true;
                this.textBoxHardwareVersion.Visible  = true;
                this.textBoxProductionDate.Visible   = true;
                this.textBoxPortA.Visible       = true;
                this.textBoxPortB.Visible       = true;
            }
        }

        public void ShowN2KControls()
        {
            this.panelNMEA2000.Visible = true;
            // Update makes the panel handle any pending paint right away instead of waiting for
            // the next paint message.
            this.panelNMEA2000.Update();
        }
        public void HideN2KControls()
        {
            this.panelNMEA2000.Visible = false;
            this.panelNMEA2000.Update();
        }

        /// <summary>
        /// Disposes the control through base.Dispose and always returns DialogResult.None, so
        /// callers get no dialog outcome; the control cannot be used after this call.
        /// </summary>
        public DialogResult CloseControl()
        {
            base.Dispose();
            return DialogResult.None;
        }


    }


}
