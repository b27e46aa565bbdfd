/*
 * A WinForms user control that edits one I/O port's settings as either a serial or a UDP link. The
 * constructor fills the combo boxes from enum values through the text converters, and each
 * converter pair maps an enum value to its display string and back. The PortSetup property uses
 * those converters to read the fields into a SerialPortSetup or UdpPortSetup, or to write one back
 * into them. Choosing a type in cbType shows the matching panel, and edits to the type box and the
 * serial and UDP fields raise DataChanged. Callers supply the network interface and serial port
 * name lists through the two Populate methods, because the constructor leaves those lists empty.
 */
namespace Taltezo.HmiLib.Views.Controls.Config
{
    using Taltezo.HmiLib.Network;
    using Taltezo.UI.Controls;
    using System;

    public class GenericIoPortConfig : CaldeviaUserControl
    {
        /// <summary>
        /// _UNDEFINED has the lowest value, so Enum.GetValues lists it first. After the constructor
        /// selects index 0, the type box therefore shows "---" and both panels are hidden.
        /// </summary>
        public enum EPortType
        {
            _UNDEFINED,
            SERIAL,
            UDP
        }

        /// <summary>
        /// Backing delegate for DataChanged, which controls_TextChanged invokes. It stays null
        /// until something subscribes.
        /// </summary>
        private EventHandler dataChanged;
        private System.ComponentModel.IContainer components = null;
        private Taltezo.UI.Controls.CaldeviaGroupBox stxGroupBox1;
        private CaldeviaComboBox cbType; // Serial, UDP
        private CaldeviaLabel stxLabel1;
        private System.Windows.Forms.Panel udpPanel;
        private CaldeviaLabel stxLabel2; // Mode
        private CaldeviaComboBox cbUdpType;
        private CaldeviaLabel stxLabel3; // Local network interface
        private CaldeviaTextBox tbLocalPort;
        private CaldeviaTextBox tbRemoteIp;
        private CaldeviaLabel stxLabel5; // Local UDP port
        private CaldeviaLabel stxLabel4; // Remote IP
        private CaldeviaTextBox tbRemotePort;
        private CaldeviaLabel stxLabel6; // Remote port
        private System.Windows.Forms.Panel serialPanel;
        private CaldeviaTextBox tbStopBits;
        private CaldeviaTextBox tbDataBits;
        private CaldeviaLabel stxLabel7;
        private CaldeviaLabel stxLabel8;
        private CaldeviaLabel stxLabel9;
        private CaldeviaLabel stxLabel10;
        private CaldeviaLabel stxLabel12;
        private CaldeviaComboBox cbParity;
        private CaldeviaComboBox cbSerialType;
        private CaldeviaLabel stxLabel13;
        private CaldeviaComboBox cbNetworkIf;
        private CaldeviaComboBox cbSerialPortName;
        private CaldeviaComboBox cbBaudRate;
        private System.Windows.Forms.TextBox tbTtl = new System.Windows.Forms.TextBox();

        /// <summary>
        /// The strings returned here must match the cases in TextToPortType exactly, because
        /// selections are stored as display text and parsed back. For example, SERIAL becomes
        /// "Serial" and then SERIAL again, while "---" falls to the default case and comes back as
        /// _UNDEFINED.
        /// </summary>
        private string PortTypeText(EPortType p)
        {
            switch (p)
            {
                case EPortType._UNDEFINED:
                    return "---";
                case EPortType.SERIAL:
                    return "Serial";
                case EPortType.UDP:
                    return "UDP";
                default:
                    break;
            }
            // Only a value outside the declared members reaches this line. For example,
            // (EPortType)7 gives "(undefined)", which is not in the list.
            return "(undefined)";
        }

        private EPortType TextToPortType(string t)
        {
            switch (t)
            {
                case "Serial":
                    return EPortType.SERIAL;
                case "UDP":
                    return EPortType.UDP;
                default:
                    break;
            }
            return EPortType._UNDEFINED;
        }

        /// <summary>
        /// An empty or null name from BaudRateToString is shown as "---", so every enum value still
        /// gets a visible list entry.
        /// </summary>
        private string BaudRateText(SerialPortSetup.EBaudRate b)
        {
            string ret = SerialPortSetup.BaudRateToString(b);
            if (String.IsNullOrEmpty(ret))
            {
                return "---";
            }
            return ret;
        }

        private SerialPortSetup.EBaudRate TextToBaudRate(string t)
        {
            return SerialPortSetup.ParseBaudRate(t);
        }

        /// <summary>
        /// Display text here must match TextToParity. "---" and any unknown text read back as
        /// _UNDEFINED.
        /// </summary>
        private string ParityText(SerialPortSetup.EParity p)
        {
            switch (p)
            {
                case SerialPortSetup.EParity._UNDEFINED:
                    return "---";
                case SerialPortSetup.EParity.NONE:
                    return "None";
                case SerialPortSetup.EParity.EVEN:
                    return "Even";
                case SerialPortSetup.EParity.ODD:
                    return "Odd";
                default:
                    break;
            }
            return "(undefined)";
        }

        private SerialPortSetup.EParity TextToParity(string t)
        {
            switch (t)
            {
                case "None":
                    return SerialPortSetup.EParity.NONE;
                case "Even":
                    return SerialPortSetup.EParity.EVEN;
                case "Odd":
                    return SerialPortSetup.EParity.ODD;
                default:
                    break;
            }
            return SerialPortSetup.EParity._UNDEFINED;
        }

        /// <summary>
        /// Each label must equal a case in TextToUdpType. For example, BROADCAST_RX shows
        /// "Broadcast RX" and parses back to BROADCAST_RX.
        /// </summary>
        private string UdpTypeText(UdpPortSetup.EUdpType p)
        {
            switch (p)
            {
                case UdpPortSetup.EUdpType._UNDEFINED:
                    return "---";
                case UdpPortSetup.EUdpType.UNICAST:
                    return "Unicast";
                case UdpPortSetup.EUdpType.BROADCAST_TX:
                    return "Broadcast TX";
                case UdpPortSetup.EUdpType.BROADCAST_RX:
                    return "Broadcast RX";
                case UdpPortSetup.EUdpType.MULTICAST_TX:
                    return "Multicast TX";
                case UdpPortSetup.EUdpType.MULTICAST_RX:
                    return "Multicast RX";
                default:
                    break;
            }
            return "(undefined)";
        }

        private UdpPortSetup.EUdpType TextToUdpType(string t)
        {
            switch (t)
            {
                case "Unicast":
                    return UdpPortSetup.EUdpType.UNICAST;
                case "Broadcast TX":
                    return UdpPortSetup.EUdpType.BROADCAST_TX;
                case "Broadcast RX":
                    return UdpPortSetup.EUdpType.BROADCAST_RX;
                case "Multicast TX":
                    return UdpPortSetup.EUdpType.MULTICAST_TX;
                case "Multicast RX":
                    return UdpPortSetup.EUdpType.MULTICAST_RX;
                default:
                    break;
            }
            return UdpPortSetup.EUdpType._UNDEFINED;
        }

        /// <summary>
        /// Unknown and any other value without a case all become "---". TextToSerialType turns
        /// "---" back into Unknown.
        /// </summary>
        private string SerialTypeText(SerialPortSetup.EElectricalInterface p)
        {
            switch (p)
            {
                case SerialPortSetup.EElectricalInterface.RS232:
                    return "RS-232";
                case SerialPortSetup.EElectricalInterface.RS422:
                    return "RS-422";
                default:
                    break;
            }
            return "---";
        }

        private SerialPortSetup.EElectricalInterface TextToSerialType(string t)
        {
            switch (t)
            {
                case "RS-232":
                    return SerialPortSetup.EElectricalInterface.RS232;
                case "RS-422":
                    return SerialPortSetup.EElectricalInterface.RS422;
                default:
                    break;
            }
            return SerialPortSetup.EElectricalInterface.Unknown;
        }

        /// <summary>
        /// InitializeComponent has to run first, because it creates the combo boxes that the loops
        /// fill and wires the cbType handlers.
        /// </summary>
        public GenericIoPortConfig()
        {
            InitializeComponent();

            // Items are added in Enum.GetValues order, which sorts by underlying value, so each
            // list index follows the enum's numeric order.
            foreach (EPortType p in Enum.GetValues(typeof(EPortType)))
            {
                cbType.Items.Add(PortTypeText(p));
            }

            foreach (SerialPortSetup.EBaudRate p in Enum.GetValues(typeof(SerialPortSetup.EBaudRate)))
            {
                cbBaudRate.Items.Add(BaudRateText(p));
            }

            foreach (SerialPortSetup.EParity p in Enum.GetValues(typeof(SerialPortSetup.EParity)))
            {
                cbParity.Items.Add(ParityText(p));
            }

            foreach (UdpPortSetup.EUdpType p in Enum.GetValues(typeof(UdpPortSetup.EUdpType)))
            {
                cbUdpType.Items.Add(UdpTypeText(p));
            }

            foreach (SerialPortSetup.EElectricalInterface p in Enum.GetValues(typeof(SerialPortSetup.EElectricalInterface)))
            {
                cbSerialType.Items.Add(SerialTypeText(p));
            }

            // Setting index 0 fires cbType_SelectedIndexChanged, which sets the panels for the
            // first entry. It also fires TextChanged, but DataChanged cannot have subscribers yet.
            // The network interface and port name boxes are not touched here because they are
            // still empty.
            cbType.SelectedIndex = 0;
            cbBaudRate.SelectedIndex = 0;
            cbParity.SelectedIndex = 0;
            cbUdpType.SelectedIndex = 0;
            cbSerialType.SelectedIndex = 0;

            this.tbTtl.Text = "5";
        }

        /// <summary>
        /// The selection is matched against the display strings rather than enum values. The two
        /// panels share the same location and size, so at most one is visible. Any text other than
        /// "UDP" or "Serial" hides both.
        /// </summary>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbType.SelectedItem.ToString().CompareTo(PortTypeText(EPortType.UDP)) == 0)
            {
                udpPanel.Visible = true;
                serialPanel.Visible = false;
                return;
            }
            if (cbType.SelectedItem.ToString().CompareTo(PortTypeText(EPortType.SERIAL)) == 0)
            {
                udpPanel.Visible = false;
                serialPanel.Visible = true;
                return;
            }
            udpPanel.Visible = false;
            serialPanel.Visible = false;
        }

        /// <summary>
        /// Each reset is guarded by an item count, because setting SelectedIndex to 0 on an empty
        /// list throws. Baud rate, serial port name and the text boxes keep their current values.
        /// </summary>
        public void Clear()
        {
            if (this.cbType.Items.Count > 0) { this.cbType.SelectedIndex = 0; }
            if (this.cbParity.Items.Count > 0) { this.cbParity.SelectedIndex = 0; }
            if (this.cbUdpType.Items.Count > 0) { this.cbUdpType.SelectedIndex = 0; }
            if (this.cbSerialType.Items.Count > 0) { this.cbSerialType.SelectedIndex = 0; }
            if (this.cbNetworkIf.Items.Count > 0) { this.cbNetworkIf.SelectedIndex = 0; }
        }

        /// <summary>
        /// Entries are appended, so calling this again adds to the existing list rather than
        /// replacing it. The first entry is then selected if the list has any.
        /// </summary>
        public void PopulateIpNetworkInterfaceList(string[] values)
        {
            foreach (string s in values)
            {
                this.cbNetworkIf.Items.Add(s);
            }

            if (this.cbNetworkIf.Items.Count > 0) { this.cbNetworkIf.SelectedIndex = 0; }
        }

        /// <summary>
        /// Works like PopulateIpNetworkInterfaceList but for serial port names. PortSetup and its
        /// setter read and select entries from this list.
        /// </summary>
        public void PopulateSerialNetworkInterfaceList(string[] values)
        {
            foreach (string s in values)
            {
                this.cbSerialPortName.Items.Add(s);
            }

            if (this.cbSerialPortName.Items.Count > 0) { this.cbSerialPortName.SelectedIndex = 0; }
        }

        /// <summary>
        /// Reads and writes the group box caption.
        /// </summary>
        public string Title
        {
            get { return stxGroupBox1.Text; }
            set { stxGroupBox1.Text = value; }
        }

        /// <summary>
        /// When nothing is selected, the cast gives null, and a null string matches no case, so the
        /// result is _UNDEFINED.
        /// </summary>
        public EPortType PortType { get { return TextToPortType((string)cbType.SelectedItem); } }

        public PortSetup PortSetup
        {
            get
            {
                // Uses the selected display text to decide which concrete setup to build.
                // _UNDEFINED and unknown text return null.
                EPortType pt = TextToPortType((string)cbType.SelectedItem);
                switch (pt)
                {
                    case EPortType.SERIAL:
                        Byte dataBits;
                        Byte stopBits;
                        // Both bit counts must parse as Byte, from 0 to 255. For example, "8" and
                        // "1" pass, while "", "8.5" or "256" make the getter return null. The
                        // remaining serial fields are not validated here: unmatched text simply
                        // becomes _UNDEFINED or Unknown.
                        if (!Byte.TryParse(tbDataBits.Text, out dataBits) ||
                            !Byte.TryParse(tbStopBits.Text, out stopBits))
                        {
                            return null;
                        }

                        return SerialPortSetup.Create((string)cbSerialPortName.SelectedItem,
                                                      TextToBaudRate((string)cbBaudRate.SelectedItem),
                                                      TextToParity((string)cbParity.SelectedItem),
                                                      dataBits,
                                                      stopBits,
                                                      TextToSerialType((string)cbSerialType.SelectedItem));
                    case EPortType.UDP:
                        // The port numbers and remote IP are passed to Create as raw text. Any
                        // parsing or checking of them is left to UdpPortSetup.Create.
                        return UdpPortSetup.Create((string)cbNetworkIf.SelectedItem, this.tbLocalPort.Text,
                                                   this.tbRemotePort.Text, TextToUdpType((string)cbUdpType.SelectedItem),
                                                    this.tbRemoteIp.Text);
                    default:
                        break;
                }
                return null;
            }
            set
            {
                // The type box is set first so its SelectedIndexChanged handler shows the matching
                // panel before the fields are filled. Each assignment can raise DataChanged
                // through TextChanged.
                if (value is SerialPortSetup)
                {
                    cbType.SelectedItem = PortTypeText(EPortType.SERIAL);

                    SerialPortSetup setup = (SerialPortSetup)value;
                    // Port name and UDP addressing are read from PortKey, cast to the key type
                    // that matches the setup.
                    SerialPortKey key = (SerialPortKey)setup.PortKey;

                    cbSerialPortName.SelectedItem = key.PortName;
                    cbBaudRate.SelectedItem = BaudRateText(setup.BaudRate);
                    cbParity.SelectedItem = ParityText(setup.Parity);
                    // Numbers are written as plain integers, so the getter can read them back with
                    // Byte.TryParse.
                    tbDataBits.Text = setup.DataBits.ToString();
                    tbStopBits.Text = setup.StopBits.ToString();
                    cbSerialType.SelectedItem = SerialTypeText(setup.ElectricalInterface);
                    return;
                }
                if (value is UdpPortSetup)
                {
                    cbType.SelectedItem = PortTypeText(EPortType.UDP);

                    UdpPortSetup setup = (UdpPortSetup)value;
                    UdpPortKey key = (UdpPortKey)setup.PortKey;

                    cbUdpType.SelectedItem = UdpTypeText(setup.UdpType);
                    // The interface string is selected as a list item, so it only shows if
                    // PopulateIpNetworkInterfaceList added it earlier.
                    cbNetworkIf.SelectedItem = key.NetworkInterface;
                    tbRemoteIp.Text = setup.RemoteIp;
                    tbLocalPort.Text = key.LocalPort;
                    tbRemotePort.Text = key.RemotePort;
                    return;
                }
                // Null and any other PortSetup type land here. They select the first type entry,
                // "---", which hides both panels.
                cbType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Both accessors are synchronized, so they lock on this control instance while changing
        /// the delegate.
        /// </summary>
        public event EventHandler DataChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { dataChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { dataChanged -= value; }
        }
        #region Component Designer generated code

        /// <summary>
        /// The original sender is forwarded, so a subscriber can tell which field changed. This
        /// handler is wired to TextChanged of the type box, the serial fields and the UDP fields.
        /// </summary>
        private void controls_TextChanged(object sender, EventArgs e)
        {
            if (this.dataChanged != null)
            {
                // Subscribers receive the control that changed as sender, not this user control.
                this.dataChanged(sender, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, and only then are managed
            // components released.
            if (disposing)
            {
                if (components != null)
                {

                    components.Dispose();
                }
            }
            // The base call always runs, so the control and its child controls are disposed even
            // when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.stxGroupBox1 = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.cbType = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.stxLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.serialPanel = new System.Windows.Forms.Panel();
            this.cbSerialType = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.cbSerialPortName = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.cbParity = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.tbStopBits = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.tbDataBits = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.stxLabel13 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel7 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel8 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel9 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel10 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel12 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.udpPanel = new System.Windows.Forms.Panel();
            this.tbRemotePort = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.tbLocalPort = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.tbRemoteIp = new Taltezo.UI.Controls.CaldeviaTextBox();
            this.stxLabel6 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel5 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel4 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel3 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.stxLabel2 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.cbNetworkIf = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.cbUdpType = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.cbBaudRate = new Taltezo.UI.Controls.CaldeviaComboBox();
            this.stxGroupBox1.SuspendLayout();
            this.serialPanel.SuspendLayout();
            this.udpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Controls.Add(this.cbType);
            this.stxGroupBox1.Controls.Add(this.stxLabel1);
            this.stxGroupBox1.Controls.Add(this.serialPanel);
            this.stxGroupBox1.Controls.Add(this.udpPanel);
            this.stxGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new System.Drawing.Size(278, 234);
            this.stxGroupBox1.TabIndex = 0;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "stxGroupBox1";
            // 
            // cbType
            // 
            this.cbType.BackColor = System.Drawing.Color.White;
            this.cbType.Font = new System.Drawing.Font("Arial", 9F);
            this.cbType.ForeColor = System.Drawing.Color.Black;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(151, 31);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(121, 23);
            this.cbType.TabIndex = 1;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            this.cbType.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel1.ForeColor = System.Drawing.Color.Black;
            this.stxLabel1.Location = new System.Drawing.Point(6, 34);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new System.Drawing.Size(33, 15);
            this.stxLabel1.TabIndex = 1;
            this.stxLabel1.Text = "Type";
            this.stxLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // serialPanel
            // 
            this.serialPanel.Controls.Add(this.cbSerialType);
            this.serialPanel.Controls.Add(this.cbBaudRate);
            this.serialPanel.Controls.Add(this.cbSerialPortName);
            this.serialPanel.Controls.Add(this.cbParity);
            this.serialPanel.Controls.Add(this.tbStopBits);
            this.serialPanel.Controls.Add(this.tbDataBits);
            this.serialPanel.Controls.Add(this.stxLabel13);
            this.serialPanel.Controls.Add(this.stxLabel7);
            this.serialPanel.Controls.Add(this.stxLabel8);
            this.serialPanel.Controls.Add(this.stxLabel9);
            this.serialPanel.Controls.Add(this.stxLabel10);
            this.serialPanel.Controls.Add(this.stxLabel12);
            this.serialPanel.Location = new System.Drawing.Point(6, 60);
            this.serialPanel.Name = "serialPanel";
            this.serialPanel.Size = new System.Drawing.Size(266, 169);
            this.serialPanel.TabIndex = 2;
            // 
            // cbSerialType
            // 
            this.cbSerialType.BackColor = System.Drawing.Color.White;
            this.cbSerialType.Font = new System.Drawing.Font("Arial", 9F);
            this.cbSerialType.ForeColor = System.Drawing.Color.Black;
            this.cbSerialType.FormattingEnabled = true;
            this.cbSerialType.Location = new System.Drawing.Point(145, 140);
            this.cbSerialType.Name = "cbSerialType";
            this.cbSerialType.Size = new System.Drawing.Size(121, 23);
            this.cbSerialType.TabIndex = 1;
            this.cbSerialType.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // cbSerialPortName
            // 
            this.cbSerialPortName.BackColor = System.Drawing.Color.White;
            this.cbSerialPortName.Font = new System.Drawing.Font("Arial", 9F);
            this.cbSerialPortName.ForeColor = System.Drawing.Color.Black;
            this.cbSerialPortName.FormattingEnabled = true;
            this.cbSerialPortName.Location = new System.Drawing.Point(145, 5);
            this.cbSerialPortName.Name = "cbSerialPortName";
            this.cbSerialPortName.Size = new System.Drawing.Size(75, 23);
            this.cbSerialPortName.TabIndex = 1;
            this.cbSerialPortName.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // cbParity
            // 
            this.cbParity.BackColor = System.Drawing.Color.White;
            this.cbParity.Font = new System.Drawing.Font("Arial", 9F);
            this.cbParity.ForeColor = System.Drawing.Color.Black;
            this.cbParity.FormattingEnabled = true;
            this.cbParity.Location = new System.Drawing.Point(145, 59);
            this.cbParity.Name = "cbParity";
            this.cbParity.Size = new System.Drawing.Size(121, 23);
            this.cbParity.TabIndex = 1;
            this.cbParity.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // tbStopBits
            // 
            this.tbStopBits.BackColor = System.Drawing.Color.White;
            this.tbStopBits.Font = new System.Drawing.Font("Arial", 9F);
            this.tbStopBits.ForeColor = System.Drawing.Color.Black;
            this.tbStopBits.Location = new System.Drawing.Point(145, 113);
            this.tbStopBits.Name = "tbStopBits";
            this.tbStopBits.Size = new System.Drawing.Size(57, 21);
            this.tbStopBits.TabIndex = 1;
            this.tbStopBits.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // tbDataBits
            // 
            this.tbDataBits.BackColor = System.Drawing.Color.White;
            this.tbDataBits.Font = new System.Drawing.Font("Arial", 9F);
            this.tbDataBits.ForeColor = System.Drawing.Color.Black;
            this.tbDataBits.Location = new System.Drawing.Point(145, 86);
            this.tbDataBits.Name = "tbDataBits";
            this.tbDataBits.Size = new System.Drawing.Size(57, 21);
            this.tbDataBits.TabIndex = 1;
            this.tbDataBits.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // stxLabel13
            // 
            this.stxLabel13.AutoSize = true;
            this.stxLabel13.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel13.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel13.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel13.ForeColor = System.Drawing.Color.Black;
            this.stxLabel13.Location = new System.Drawing.Point(4, 143);
            this.stxLabel13.Name = "stxLabel13";
            this.stxLabel13.Size = new System.Drawing.Size(33, 15);
            this.stxLabel13.TabIndex = 1;
            this.stxLabel13.Text = "Type";
            this.stxLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel7
            // 
            this.stxLabel7.AutoSize = true;
            this.stxLabel7.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel7.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel7.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel7.ForeColor = System.Drawing.Color.Black;
            this.stxLabel7.Location = new System.Drawing.Point(4, 116);
            this.stxLabel7.Name = "stxLabel7";
            this.stxLabel7.Size = new System.Drawing.Size(115, 15);
            this.stxLabel7.TabIndex = 1;
            this.stxLabel7.Text = "Number of stop bits";
            this.stxLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel8
            // 
            this.stxLabel8.AutoSize = true;
            this.stxLabel8.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel8.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel8.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel8.ForeColor = System.Drawing.Color.Black;
            this.stxLabel8.Location = new System.Drawing.Point(4, 89);
            this.stxLabel8.Name = "stxLabel8";
            this.stxLabel8.Size = new System.Drawing.Size(115, 15);
            this.stxLabel8.TabIndex = 1;
            this.stxLabel8.Text = "Number of data bits";
            this.stxLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel9
            // 
            this.stxLabel9.AutoSize = true;
            this.stxLabel9.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel9.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel9.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel9.ForeColor = System.Drawing.Color.Black;
            this.stxLabel9.Location = new System.Drawing.Point(4, 62);
            this.stxLabel9.Name = "stxLabel9";
            this.stxLabel9.Size = new System.Drawing.Size(37, 15);
            this.stxLabel9.TabIndex = 1;
            this.stxLabel9.Text = "Parity";
            this.stxLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel10
            // 
            this.stxLabel10.AutoSize = true;
            this.stxLabel10.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel10.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel10.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel10.ForeColor = System.Drawing.Color.Black;
            this.stxLabel10.Location = new System.Drawing.Point(4, 35);
            this.stxLabel10.Name = "stxLabel10";
            this.stxLabel10.Size = new System.Drawing.Size(60, 15);
            this.stxLabel10.TabIndex = 1;
            this.stxLabel10.Text = "Baud rate";
            this.stxLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel12
            // 
            this.stxLabel12.AutoSize = true;
            this.stxLabel12.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel12.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel12.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel12.ForeColor = System.Drawing.Color.Black;
            this.stxLabel12.Location = new System.Drawing.Point(4, 8);
            this.stxLabel12.Name = "stxLabel12";
            this.stxLabel12.Size = new System.Drawing.Size(29, 15);
            this.stxLabel12.TabIndex = 1;
            this.stxLabel12.Text = "Port";
            this.stxLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // udpPanel
            // 
            this.udpPanel.Controls.Add(this.tbRemotePort);
            this.udpPanel.Controls.Add(this.tbLocalPort);
            this.udpPanel.Controls.Add(this.tbRemoteIp);
            this.udpPanel.Controls.Add(this.stxLabel6);
            this.udpPanel.Controls.Add(this.stxLabel5);
            this.udpPanel.Controls.Add(this.stxLabel4);
            this.udpPanel.Controls.Add(this.stxLabel3);
            this.udpPanel.Controls.Add(this.stxLabel2);
            this.udpPanel.Controls.Add(this.cbNetworkIf);
            this.udpPanel.Controls.Add(this.cbUdpType);
            this.udpPanel.Location = new System.Drawing.Point(6, 60);
            this.udpPanel.Name = "udpPanel";
            this.udpPanel.Size = new System.Drawing.Size(266, 169);
            this.udpPanel.TabIndex = 1;
            // 
            // tbRemotePort
            // 
            this.tbRemotePort.BackColor = System.Drawing.Color.White;
            this.tbRemotePort.Font = new System.Drawing.Font("Arial", 9F);
            this.tbRemotePort.ForeColor = System.Drawing.Color.Black;
            this.tbRemotePort.Location = new System.Drawing.Point(145, 113);
            this.tbRemotePort.Name = "tbRemotePort";
            this.tbRemotePort.Size = new System.Drawing.Size(57, 21);
            this.tbRemotePort.TabIndex = 1;
            this.tbRemotePort.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // tbLocalPort
            // 
            this.tbLocalPort.BackColor = System.Drawing.Color.White;
            this.tbLocalPort.Font = new System.Drawing.Font("Arial", 9F);
            this.tbLocalPort.ForeColor = System.Drawing.Color.Black;
            this.tbLocalPort.Location = new System.Drawing.Point(145, 86);
            this.tbLocalPort.Name = "tbLocalPort";
            this.tbLocalPort.Size = new System.Drawing.Size(57, 21);
            this.tbLocalPort.TabIndex = 1;
            this.tbLocalPort.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // tbRemoteIp
            // 
            this.tbRemoteIp.BackColor = System.Drawing.Color.White;
            this.tbRemoteIp.Font = new System.Drawing.Font("Arial", 9F);
            this.tbRemoteIp.ForeColor = System.Drawing.Color.Black;
            this.tbRemoteIp.Location = new System.Drawing.Point(145, 59);
            this.tbRemoteIp.Name = "tbRemoteIp";
            this.tbRemoteIp.Size = new System.Drawing.Size(121, 21);
            this.tbRemoteIp.TabIndex = 1;
            this.tbRemoteIp.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // stxLabel6
            // 
            this.stxLabel6.AutoSize = true;
            this.stxLabel6.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel6.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel6.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel6.ForeColor = System.Drawing.Color.Black;
            this.stxLabel6.Location = new System.Drawing.Point(3, 116);
            this.stxLabel6.Name = "stxLabel6";
            this.stxLabel6.Size = new System.Drawing.Size(104, 15);
            this.stxLabel6.TabIndex = 1;
            this.stxLabel6.Text = "Remote UDP port";
            this.stxLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel5
            // 
            this.stxLabel5.AutoSize = true;
            this.stxLabel5.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel5.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel5.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel5.ForeColor = System.Drawing.Color.Black;
            this.stxLabel5.Location = new System.Drawing.Point(3, 89);
            this.stxLabel5.Name = "stxLabel5";
            this.stxLabel5.Size = new System.Drawing.Size(90, 15);
            this.stxLabel5.TabIndex = 1;
            this.stxLabel5.Text = "Local UDP port";
            this.stxLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel4.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel4.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel4.ForeColor = System.Drawing.Color.Black;
            this.stxLabel4.Location = new System.Drawing.Point(3, 62);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new System.Drawing.Size(114, 15);
            this.stxLabel4.TabIndex = 1;
            this.stxLabel4.Text = "Remote IP address";
            this.stxLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel3.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel3.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel3.ForeColor = System.Drawing.Color.Black;
            this.stxLabel3.Location = new System.Drawing.Point(3, 35);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new System.Drawing.Size(133, 15);
            this.stxLabel3.TabIndex = 1;
            this.stxLabel3.Text = "Local network interface";
            this.stxLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stxLabel2
            // 
            this.stxLabel2.AutoSize = true;
            this.stxLabel2.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (239)))), ((int) (((byte) (239)))), ((int) (((byte) (239)))));
            this.stxLabel2.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Neutral2;
            this.stxLabel2.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.BoldText;
            this.stxLabel2.ForeColor = System.Drawing.Color.Black;
            this.stxLabel2.Location = new System.Drawing.Point(3, 6);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new System.Drawing.Size(37, 15);
            this.stxLabel2.TabIndex = 1;
            this.stxLabel2.Text = "Mode";
            this.stxLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbNetworkIf
            // 
            this.cbNetworkIf.BackColor = System.Drawing.Color.White;
            this.cbNetworkIf.Font = new System.Drawing.Font("Arial", 9F);
            this.cbNetworkIf.ForeColor = System.Drawing.Color.Black;
            this.cbNetworkIf.FormattingEnabled = true;
            this.cbNetworkIf.Location = new System.Drawing.Point(145, 32);
            this.cbNetworkIf.Name = "cbNetworkIf";
            this.cbNetworkIf.TextChanged += new System.EventHandler(this.controls_TextChanged);
            this.cbNetworkIf.Size = new System.Drawing.Size(75, 23);
            this.cbNetworkIf.TabIndex = 1;
            // 
            // cbUdpType
            // 
            this.cbUdpType.BackColor = System.Drawing.Color.White;
            this.cbUdpType.Font = new System.Drawing.Font("Arial", 9F);
            this.cbUdpType.ForeColor = System.Drawing.Color.Black;
            this.cbUdpType.FormattingEnabled = true;
            this.cbUdpType.Location = new System.Drawing.Point(145, 3);
            this.cbUdpType.Name = "cbUdpType";
            this.cbUdpType.TextChanged += new System.EventHandler(this.controls_TextChanged);
            this.cbUdpType.Size = new System.Drawing.Size(121, 23);
            this.cbUdpType.TabIndex = 1;
            // 
            // cbBaudRate
            // 
            this.cbBaudRate.BackColor = System.Drawing.Color.White;
            this.cbBaudRate.Font = new System.Drawing.Font("Arial", 9F);
            this.cbBaudRate.ForeColor = System.Drawing.Color.Black;
            this.cbBaudRate.FormattingEnabled = true;
            this.cbBaudRate.Location = new System.Drawing.Point(145, 32);
            this.cbBaudRate.Name = "cbBaudRate";
            this.cbBaudRate.Size = new System.Drawing.Size(99, 23);
            this.cbBaudRate.TabIndex = 1;
            this.cbBaudRate.TextChanged += new System.EventHandler(this.controls_TextChanged);
            // 
            // GenericIoPortConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stxGroupBox1);
            this.Name = "GenericIoPortConfig";
            this.Size = new System.Drawing.Size(288, 243);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            this.serialPanel.ResumeLayout(false);
            this.serialPanel.PerformLayout();
            this.udpPanel.ResumeLayout(false);
            this.udpPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
