/*
 * Edits a DGPS 464 radio's interface type, description, cable ID and port setup, keeping each in a
 * DirtyValue and its on-screen control in step. Values set from code arrive through each
 * DirtyValue's InitialValueChanged and are written into the controls with events suspended, so the
 * control handlers do not echo them back. User edits take the other path: the handlers check
 * EventsSuspended, write the DirtyValue's Value, and the ValueChanged subscriptions call
 * OnConfigurationChanged and raise this control's own events. Type must be set before PortSetup,
 * because the port-setup handler reads Type.Value to choose between the serial and Ethernet
 * panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal partial class Dgps464RadioPropertiesControl : CommunicationBaseControl
    {
        private DirtyValue<InterfaceType> _type;
        private DirtyValue<string> _description;
        private DirtyValue<string> _cableID;
        private DirtyValue<string> _portSetup;

        public event EventHandler<InterfaceTypeChangedEventArgs> InterfaceTypeChanged;
        public event EventHandler PortSetupChanged;
        public event EventHandler DescriptionChanged;
        public event EventHandler InvalidSerialPortClick;

        public Dgps464RadioPropertiesControl()
        {
            // The handlers are subscribed before InitializeComponent runs, so the DirtyValues
            // already exist when the designer wires the control events.
            _type = new DirtyValue<InterfaceType>();
            _type.InitialValueChanged += OnTypeInitialValueChanged;
            _type.ValueChanged += OnDataFieldChanged;

            _description = new DirtyValue<string>();
            _description.InitialValueChanged += OnDescriptionInitialValueChanged;
            // Description and port setup use their own ValueChanged handlers because each also
            // raises a public event; type and cable ID only report a configuration change.
            _description.ValueChanged += OnDescriptionValueChanged;

            _cableID = new DirtyValue<string>();
            _cableID.InitialValueChanged += OnCableIDInitialValueChanged;
            _cableID.ValueChanged += OnDataFieldChanged;

            _portSetup = new DirtyValue<string>();
            _portSetup.InitialValueChanged += OnPortSetupInitialValueChanged;
            _portSetup.ValueChanged += OnPortSetupChanged;

            InitializeComponent();
        }

        [Browsable(false)]
        public DirtyValue<string> Description
        {
            get { return _description; }
        }

        [Browsable(false)]
        public bool EnableDescription
        {
            get { return txtDescription.Enabled; }
            set { txtDescription.Enabled = value; }
        }

        [Browsable(false)]
        public DirtyValue<string> CableID
        {
            get { return _cableID; }
        }

        [Browsable(false)]
        public bool ShowCableID
        {
            get { return txtCableID.Visible; }
            // Showing the cable ID puts the Ethernet panel under its text box; hiding it moves the
            // panel up under the description. The control's height is then recomputed from the
            // panel's new bottom. Only the Ethernet panel is moved here.
            set
            {
                if (value)
                {
                    lblCableID.Visible = true;
                    txtCableID.Visible = true;
                    pnlEthernetPort.Top = txtCableID.Bottom + txtCableID.Margin.Bottom;
                }
                else
                {
                    lblCableID.Visible = false;
                    txtCableID.Visible = false;
                    pnlEthernetPort.Top = txtDescription.Bottom + txtDescription.Margin.Bottom;
                }
                Height = pnlEthernetPort.Bottom + pnlEthernetPort.Margin.Bottom;
            }
        }

        [Browsable(false)]
        public IDictionary<InterfaceType, string> TypeSource
        {
            set
            {
                // Binding a new data source can change the selected index, so events are suspended
                // to stop OnTypeSelectedIndexChanged reporting that as a user edit.
                SuspendEvents();
                cmbType.DataSource = DataSourceFromObject(value);
                // The combo shows each entry's Value text and returns its Key, the InterfaceType,
                // as SelectedValue.
                cmbType.DisplayMember = @"Value";
                cmbType.ValueMember = @"Key";
                ResumeEvents();
            }
        }

        [Browsable(false)]
        public DirtyValue<InterfaceType> Type
        {
            get { return _type; }
        }

        [Browsable(false)]
        public bool EnableType
        {
            get { return cmbType.Enabled; }
            set { cmbType.Enabled = value; }
        }

        [Browsable(false)]
        public ICollection<string> SerialPortDataSource
        {
            set { cmbPort.DataSource = value; }
        }

        [Browsable(false)]
        public DirtyValue<string> PortSetup
        {
            get { return _portSetup; }
        }

        [Browsable(false)]
        public void HidePortSetupControl()
        {
            pnlEthernetPort.Visible = false;
            pnlSerialPort.Visible = false;
        }

        private void OnTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (EventsSuspended)
                return;

            // SelectedValue is the InterfaceType key bound in TypeSource.
            var type = (InterfaceType)cmbType.SelectedValue;

            // Subscribers are told of the new type before _type.Value is updated.
            if (InterfaceTypeChanged != null)
            {
                var args = new InterfaceTypeChangedEventArgs(type);
                InterfaceTypeChanged(this, args);
            }

            _type.Value = type;
            OnConfigurationChanged(e);
        }

        private void OnPortSetupInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();

            // The panel is picked from the current Type.Value, so a type set later does not switch
            // panels until the port setup is set again.
            if (Type.Value == InterfaceType.Serial)
            {
                if (!pnlSerialPort.Visible)
                {
                    pnlEthernetPort.Visible = false;
                    pnlSerialPort.Visible = true;
                    // The shown panel is moved to the left edge, x = 8, keeping its vertical
                    // position, so whichever panel is visible sits in the same place.
                    pnlSerialPort.Location = new System.Drawing.Point(8, pnlSerialPort.Top);
                }

                // For an invalid port, the INVALID label is shown over the port combo at the same
                // position and the selection is cleared instead of selecting the stored string.
                if (SerialPortSetup.IsPortInvalid(PortSetup.Value))
                {
                    lblInvalidPortLabel.Visible = true;
                    cmbPort.SelectedItem = null;
                }
                else
                {
                    lblInvalidPortLabel.Visible = false;
                    cmbPort.SelectedItem = PortSetup.Value;
                }
            }
            else
            {
                if (!pnlEthernetPort.Visible)
                {
                    pnlSerialPort.Visible = false;
                    pnlEthernetPort.Visible = true;
                    pnlEthernetPort.Location = new System.Drawing.Point(8, pnlEthernetPort.Top);
                }

                // For any type other than Serial, the port setup is taken as an IP address.
                txtIpAddress.Text = PortSetup.Value;

            }
            ResumeEvents();
        }

        private void OnCableIDInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            txtCableID.Text = CableID.Value;
            ResumeEvents();
        }

        private void OnDescriptionInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            txtDescription.Text = Description.Value;
            ResumeEvents();
        }

        private void OnTypeInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            cmbType.SelectedValue = Type.Value;
            ResumeEvents();
        }

        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            // Skipped while values are pushed in from code, so only user typing updates the
            // DirtyValue.
            if (EventsSuspended)
                return;

            _description.Value = txtDescription.Text;
        }

        private void OnCableIdChanged(object sender, EventArgs e)
        {
            if (EventsSuspended)
                return;

            _cableID.Value = txtCableID.Text;
        }

        /// <summary>
        /// Shared by the type and cable ID fields, which raise no event of their own.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
        }

        private void OnPortSetupChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
            if (PortSetupChanged != null)
                PortSetupChanged(this, e);
        }

        private void OnDescriptionValueChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
            if (DescriptionChanged != null)
                DescriptionChanged(this, e);
        }

        private void OnIpAddressChanged(object sender, EventArgs e)
        {
            if (EventsSuspended)
                return;

            _portSetup.Value = txtIpAddress.Text;
        }

        private void OnInvalidPortLabelClick(object sender, EventArgs e)
        {
            // The INVALID label covers the port combo, so a click on it is passed to subscribers.
            if (InvalidSerialPortClick != null)
                InvalidSerialPortClick(this, e);
        }

        /// <summary>
        /// Runs on SelectionChangeCommitted, which reports user choices, not selections made from
        /// code.
        /// </summary>
        private void OnSerialPortChanged(object sender, EventArgs e)
        {
            if (EventsSuspended)
                return;

            string portSetup = string.Empty;

            // While the INVALID label is visible the stored value stays "INVALID" whatever is
            // selected; only OnPortSetupInitialValueChanged hides the label.
            if (lblInvalidPortLabel.Visible)
            {
                portSetup = "INVALID";
            }
            else if (cmbPort.SelectedItem != null)
            {
                portSetup = cmbPort.SelectedItem.ToString();
            }
            else
            {
                // No selection, for example an empty port list, is stored as "none" rather than an
                // empty string.
                portSetup = "none";
            }

            _portSetup.Value = portSetup;
        }
    }
}
