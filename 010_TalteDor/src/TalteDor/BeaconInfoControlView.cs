/*
 * Binds the beacon screen to its presenter. The constructor builds the presenter, relays disposal
 * as ControlDisposed and raises ControlLoad at once. The presenter then works through the
 * pass-through members: the grid's live row and column collections, its Bind and UpdateRows calls,
 * and bar properties that write each bar and its number label together.
 */
using System;
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The beacon screen as its presenter drives it: the property grid of beacon values and the
    /// signal strength, SNR, MTP and WER bars.
    /// </summary>
    public class BeaconInfoControlView : BeaconInfoControl, IBeaconInfoControlView, ICustomControl
    {
        public event EventHandler ControlLoad;
        public event EventHandler ControlDisposed;
        public event EventHandler buttonCloseClick;

        public BeaconInfoControlView()
        {
            // The presenter is built before ControlLoad is raised below. Nothing outside can
            // subscribe until this constructor returns, so only handlers attached while the
            // presenter is being constructed can hear that event.
            new BeaconInfoControlPresenter(this);
            Disposed += (s, e) => { if (ControlDisposed != null) ControlDisposed(s, e); };
            if (ControlLoad != null)
                ControlLoad(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposing raises Disposed, and so ControlDisposed through the relay above. The result is
        /// None in every case.
        /// </summary>
        public DialogResult CloseControl()
        {
            Dispose();
            return DialogResult.None;
        }

        public CustomControls.CustomRowCollection propertiesControlView1_Rows { get { return propertiesControlView1.Rows; } }
        public CustomControls.CustomColumnCollection propertiesControlView1_Columns { get { return propertiesControlView1.Columns; } }
        public void propertiesControlView1_Bind() { propertiesControlView1.Bind(); }
        public void propertiesControlView1_UpdateRows() { propertiesControlView1.UpdateRows(); }

        /// <summary>
        /// The setter mirrors the number into the matching label, so 42 shows as "42". The getter
        /// reads only the bar.
        /// </summary>
        public int verticalProgressBar1_Value1 { get { return verticalProgressBar1.Value1; } set { verticalProgressBar1.Value1 = value; labelSSValue.Text = value.ToString(); } }
        public int verticalProgressBar2_Value1 { get { return verticalProgressBar2.Value1; } set { verticalProgressBar2.Value1 = value; labelSNRValue.Text = value.ToString(); } }
        public int verticalProgressBar3_Value1 { get { return verticalProgressBar3.Value1; } set { verticalProgressBar3.Value1 = value; labelMTPValue.Text = value.ToString(); } }
        public int verticalProgressBar4_Value1 { get { return verticalProgressBar4.Value1; } set { verticalProgressBar4.Value1 = value; labelQValue.Text = value.ToString(); } }
    }
}
