/*
 * A user control that shows a USB media status line and a Switch button, and re-raises the
 * button's click as SwitchMediaButtonPressed. Its three write-only properties may be set from any
 * thread. Each setter forwards to a method that checks InvokeRequired and re-enters itself on the
 * control's UI thread through Invoke before it touches the child controls.
 */
using System;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.HmiLib.Utils.UsbSourceSelector
{
    public partial class UsbSourceSelectorView : CaldeviaUserControl
    {
        private delegate void BoolMethodDelegate(bool flag);

        public event EventHandler SwitchMediaButtonPressed;

        public bool SwitchMediaButtonVisible
        {
            set { UpdateSwitchMediaButtonVisible(value); }
        }

        public bool EnableSwitchMediaButton
        {
            set { UpdateEnableSwitchMediaButton(value); }
        }

        public string MediaStatus
        {
            set { UpdateMediaStatus(value); }
        }

        public UsbSourceSelectorView()
        {
            InitializeComponent();
        }

        private void UpdateSwitchMediaButtonVisible(bool visible)
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the UI thread runs this same method. There, InvokeRequired
                // is false and the else branch applies the value.
                Invoke(new BoolMethodDelegate(UpdateSwitchMediaButtonVisible), new object[] { visible });
            }
            else
            {
                stxBtnSwitchMedia.Visible = visible;
            }
        }

        private void UpdateEnableSwitchMediaButton(bool enabled)
        {
            if (InvokeRequired)
            {
                Invoke(new BoolMethodDelegate(UpdateEnableSwitchMediaButton), new object[] { enabled });
            }
            else
            {
                stxBtnSwitchMedia.Enabled = enabled;
            }
        }

        private delegate void UpdateMediaStatusDelegate(string status);

        private void UpdateMediaStatus(string status)
        {
            if (InvokeRequired)
            {
                Invoke(new UpdateMediaStatusDelegate(UpdateMediaStatus), new object[] { status });
            }
            else
            {
                stxLblMediaStatus.Text = status;
            }
        }

        private void stxBtnSwitchMedia_Click(object sender, EventArgs e)
        {
            // The sender passed on is the button, not this control. Nothing is raised when no
            // handler is attached.
            if (SwitchMediaButtonPressed != null)
                SwitchMediaButtonPressed(sender, e);
        }
    }
}
