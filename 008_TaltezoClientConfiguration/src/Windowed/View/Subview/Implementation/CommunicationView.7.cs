/*
 * Turns the values typed into the serial and Ethernet property controls into PortSetup objects,
 * and keeps the list view of interfaces that the rest of the view works from. The methods that
 * take a control read each field, pass the values to virtual overloads that call the HmiLib
 * factories, and then clear the fields' dirty flags. For UDP, the transfer type and the local and
 * remote ports come from the selected interface's direction and the chosen network type.
 * InitializeList rebuilds the rows from _interfaceList and records each row's checked state as
 * _interfaceList indices in _checkedItems and _uncheckedItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.MRU4Sensor;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DiagnosticsInfrastructure;

using Taltezo.HmiLib.Network;
using EBaudRate = Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate;
using EParity = Taltezo.HmiLib.Network.SerialPortSetup.EParity;
using EElectricalInterface = Taltezo.HmiLib.Network.SerialPortSetup.EElectricalInterface;

using Taltezo.Services.Logging;
using Taltezo.Services.Logging.Registry;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;

using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Input-output configuration is broken into the following major sections:
    /// I/O list view
    /// Common properties - basic interface properties 
    /// Independent interface properties
    /// 
    /// Controls common for all interface configurations are declared within the designer documents. These are filled 
    /// and presented when an interface is selected.
    /// Controls representing interface properties for independent controls are hard coded within the corresponding
    /// events that populate content within the designer properties pane. Controls are made visible dependant upon
    /// interface type selected.
    /// </summary>
    public partial class CommunicationView : BaseView, ICommunicationView
    {
        /// <summary>
        /// Data and stop bits are held as text and parsed with the framework culture. byte.Parse
        /// throws before any dirty flag is cleared if the text is not a whole number from 0 to 255,
        /// so a failed parse leaves every field still marked dirty.
        /// </summary>
        private PortSetup CreateSerialPortSetup(SerialProperties control)
        {
            var returnValue = CreateSerialPortSetup(
                control.Port.Value,
                control.BaudRate.Value,
                control.Parity.Value,
                byte.Parse(control.DataBits.Value, ENFormat.FrameworkCulture),
                byte.Parse(control.StopBits.Value, ENFormat.FrameworkCulture),
                control.Electric.Value);

            // The flags are cleared only after the setup is built. They are also cleared when the
            // overload returns null for the port "none", so the controls stop reporting these
            // values as pending edits either way.
            control.Port.ResetDirtyFlag();
            control.BaudRate.ResetDirtyFlag();
            control.Parity.ResetDirtyFlag();
            control.DataBits.ResetDirtyFlag();
            control.StopBits.ResetDirtyFlag();
            control.Electric.ResetDirtyFlag();

            return returnValue;
        }

        /// <summary>
        /// Virtual, so a derived view can build serial setups differently. It returns null when the
        /// port is "none" in any letter case, for example "NONE", which means no port is
        /// configured. Any other port name yields a SerialPortSetup.
        /// </summary>
        protected virtual PortSetup CreateSerialPortSetup(
            string port,
            EBaudRate baudRate,
            EParity parity,
            byte dataBits,
            byte stopBits,
            EElectricalInterface electricInterface)
        {
            if (!string.Equals(port, "none", StringComparison.OrdinalIgnoreCase))
            {
                var interfaceType = electricInterface;
                bool defaultElectricSetting;
                // CheckElectricSetting reports through defaultElectricSetting whether the
                // requested electrical interface is kept. When it reports false, the setup uses
                // EElectricalInterface.Automatic instead of the chosen interface.
                CheckElectricSetting(port, interfaceType, out defaultElectricSetting);
                if (defaultElectricSetting == false)
                {
                    interfaceType = EElectricalInterface.Automatic;
                }
                return SerialPortSetup.Create(
                    port,
                    baudRate,
                    parity,
                    dataBits,
                    stopBits,
                    interfaceType);
            }

            return null;
        }

        /// <summary>
        /// Only the port name is passed; Dgps464SerialPortSetup.Create supplies everything else.
        /// </summary>
        private static PortSetup CreateDgps464SerialPortSetup(string port)
        {
            return Dgps464SerialPortSetup.Create(port);
        }

        /// <summary>
        /// Builds the UDP setup from SelectedInterface and the control, then clears the five
        /// fields' dirty flags. requiresReload is true when the previous setup is null or not a
        /// UdpPortSetup, or when its UdpType differs from the newly derived one. For example,
        /// switching an input from Multicast to Broadcast changes McastListen to BcastListen and so
        /// needs a reload, while editing only a port keeps the type and does not.
        /// </summary>
        private PortSetup CreateEthernetPortSetup(EthernetProperties control, PortSetup oldPortSetup, out bool requiresReload)
        {
            var oldUdpPortSetup = oldPortSetup as UdpPortSetup;
            // The transfer type depends on the selected interface's direction, so the same network
            // type chosen in the control gives different types for input and output interfaces.
            var transferType = DetirmineTransferType(SelectedInterface, control.Type.Value);
            requiresReload = (oldUdpPortSetup == null || oldUdpPortSetup.UdpType != transferType);
            var localPort = DetirmineLocalPort(SelectedInterface, control);
            var remotePort = DetirmineRemotePort(SelectedInterface, control);
            var returnValue = CreateEthernetPortSetup(
                oldPortSetup,
                control.LocalInterface.Value,
                localPort,
                remotePort,
                transferType,
                control.IpAddress.Value);

            control.Type.ResetDirtyFlag();
            control.LocalInterface.ResetDirtyFlag();
            control.LocalPort.ResetDirtyFlag();
            control.RemotePort.ResetDirtyFlag();
            control.IpAddress.ResetDirtyFlag();

            return returnValue;
        }

        /// <summary>
        /// If UdpPortSetup.Create throws ArgumentException, the previous setup is returned
        /// unchanged, so an entry it rejects leaves the interface with its old settings, which may
        /// be null. An address text of exactly "..." is passed on as "any"; any other text is
        /// passed as typed.
        /// </summary>
        protected virtual PortSetup CreateEthernetPortSetup(
            PortSetup oldPortSetup,
            string localInterface,
            string localPort,
            string remotePort,
            UdpPortSetup.EUdpType transferType,
            string ipAddress)
        {
            try
            {
                return UdpPortSetup.Create(localInterface, localPort, remotePort, transferType, ipAddress == "..." ? "any" : ipAddress);
            }
            catch (ArgumentException)
            {
                return oldPortSetup;
            }
        }

        /// <summary>
        /// The tests run in the order broadcast, multicast, unicast, so a transfer type accepted by
        /// more than one test maps to the first match. A type accepted by none of them gives
        /// NetworkType.Unknown.
        /// </summary>
        private static NetworkType NetworkTypeFromTransferType(UdpPortSetup.EUdpType transferType)
        {
            if (UdpPortSetup.IsBroadCast(transferType))
            {
                return NetworkType.Broadcast;
            }
            if (UdpPortSetup.IsMulticast(transferType))
            {
                return NetworkType.Multicast;
            }
            if (UdpPortSetup.IsUnicast(transferType))
            {
                return NetworkType.Unicast;
            }

            return NetworkType.Unknown;
        }

        /// <summary>
        /// Returns an empty string when there is no selected interface or it is not Ethernet. For
        /// broadcast and multicast, an output-only interface gets local port "any". Inputs and
        /// two-way interfaces use the local port field, unless IsPortAny accepts it; then the
        /// remote port field is used instead.
        /// </summary>
        private static string DetirmineLocalPort(ISharedProperties properties, EthernetProperties control)
        {
            string localPort = string.Empty;
            if (properties != null && properties.IOType == InterfaceType.Ethernet)
            {
                switch (control.Type.Value)
                {
                    case NetworkType.Multicast:
                    case NetworkType.Broadcast:
                        switch (properties.Direction)
                        {
                            case NetworkDirection.Out:
                                localPort = "any";
                                break;

                            case NetworkDirection.In:
                            case NetworkDirection.InOut:
                                // Example: a multicast input whose local port field is accepted by
                                // IsPortAny and whose remote port is 5000 gets local port 5000.
                                if (UdpPortSetup.IsPortAny(control.LocalPort.Value))
                                {
                                    localPort = control.RemotePort.Value;
                                }
                                else
                                {
                                    localPort = control.LocalPort.Value;
                                }
                                break;
                        }

                        break;
                    // Unicast uses the same fallback whatever the direction.
                    case NetworkType.Unicast:
                        if (UdpPortSetup.IsPortAny(control.LocalPort.Value))
                        {
                            localPort = control.RemotePort.Value;
                        }
                        else
                        {
                            localPort = control.LocalPort.Value;
                        }
                        break;

                    // Any other network type takes the local port field exactly as typed.
                    default:
                        localPort = control.LocalPort.Value;
                        break;
                }
            }
            return localPort;
        }

        /// <summary>
        /// Mirrors DetirmineLocalPort. An input-only broadcast or multicast interface gets remote
        /// port "any", while output and two-way interfaces use the remote port field, or the local
        /// port field when IsPortAny accepts the remote one. There is no default branch here, so a
        /// network type not listed gives an empty string.
        /// </summary>
        private static string DetirmineRemotePort(ISharedProperties properties, EthernetProperties control)
        {
            string remotePort = string.Empty;
            if (properties != null && properties.IOType == InterfaceType.Ethernet)
            {
                switch (control.Type.Value)
                {
                    case NetworkType.Multicast:
                    case NetworkType.Broadcast:
                        switch (properties.Direction)
                        {
                            case NetworkDirection.In:
                                remotePort = "any";
                                break;

                            case NetworkDirection.Out:
                            case NetworkDirection.InOut:
                                if (UdpPortSetup.IsPortAny(control.RemotePort.Value))
                                {
                                    remotePort = control.LocalPort.Value;
                                }
                                else
                                {
                                    remotePort = control.RemotePort.Value;
                                }
                                break;
                        }
                        break;

                    case NetworkType.Unicast:
                        if (UdpPortSetup.IsPortAny(control.RemotePort.Value))
                        {
                            remotePort = control.LocalPort.Value;
                        }
                        else
                        {
                            remotePort = control.RemotePort.Value;
                        }
                        break;
                }
            }
            return remotePort;
        }

        /// <summary>
        /// Combines direction and network type into a UDP transfer type. For broadcast and
        /// multicast, In gives the listen types, Out the talk types and InOut the server types; for
        /// example, Out with Multicast gives McastTalk. Null properties, or any pair not listed,
        /// leave EUdpType.Unknown.
        /// </summary>
        private static UdpPortSetup.EUdpType DetirmineTransferType(ISharedProperties properties, NetworkType networkType)
        {
            UdpPortSetup.EUdpType transferType = UdpPortSetup.EUdpType.Unknown;

            if (properties != null)
            {
                switch (properties.Direction)
                {
                    case NetworkDirection.In:
                        switch (networkType)
                        {
                            case NetworkType.Broadcast:
                                transferType = UdpPortSetup.EUdpType.BcastListen;
                                break;
                            case NetworkType.Multicast:
                                transferType = UdpPortSetup.EUdpType.McastListen;
                                break;
                            case NetworkType.Unicast:
                                transferType = UdpPortSetup.EUdpType.ClientListen;
                                break;

                        }
                        break;

                    case NetworkDirection.Out:
                        switch (networkType)
                        {
                            case NetworkType.Broadcast:
                                transferType = UdpPortSetup.EUdpType.BcastTalk;
                                break;

                            case NetworkType.Multicast:
                                transferType = UdpPortSetup.EUdpType.McastTalk;
                                break;
                            case NetworkType.Unicast:
                                transferType = UdpPortSetup.EUdpType.ClientListen;
                                break;
                        }
                        break;

                    case NetworkDirection.InOut:
                        switch (networkType)
                        {
                            case NetworkType.Broadcast:
                                transferType = UdpPortSetup.EUdpType.ServerB;
                                break;
                            case NetworkType.Multicast:
                                transferType = UdpPortSetup.EUdpType.ServerM;
                                break;
                            case NetworkType.Unicast:
                                transferType = UdpPortSetup.EUdpType.ClientListen;
                                break;
                        }
                        break;
                }
            }

            return transferType;
        }
        
        /// <summary>
        /// Only the address is passed; Dgps464UdpPortSetup.Create supplies the rest.
        /// </summary>
        private static PortSetup CreateDgps464EthernetPortSetup(string ipAddress)
        {
            return Dgps464UdpPortSetup.Create(ipAddress);
        }

        /// <summary>
        /// Runs when focus leaves the view. The detail and I/O property controls are unloaded
        /// before the details panel is removed from pnlConfiguration, and the list is expanded
        /// again. When the panel is not on screen nothing happens, so a repeated Leave has no
        /// effect.
        /// </summary>
        private void CommunicationConfigurationView_Leave(object sender, EventArgs e)
        {
            if (pnlConfiguration.Controls.Contains(_configurationDetails))
            {
                IoListExpand(true);
                UnloadDetailPropertiesControls();
                UnloadIOPropertiesControls();
                pnlConfiguration.Controls.Remove(_configurationDetails);
            }
        }

        /// <summary>
        /// These getters let derived views reach the configuration panel and the common and analog
        /// settings panels without touching the fields.
        /// </summary>
        protected CaldeviaScrollPanel InterfacePanel
        {
            get
            {
                return pnlConfiguration;
            }
        }

        protected ConfigurationDetails CommonSettings
        {
            get
            {
                return _configurationDetails;
            }
        }

        protected AnalogPropertiesControl AnalogSettings
        {
            get
            {
                return _analogProperties;
            }
        }

        /// <summary>
        /// Reads the expanded state of the details group box, so _configurationDetails must already
        /// exist.
        /// </summary>
        protected bool IsSelectedInterfaceExpanded
        {
            get
            {
                return _configurationDetails.grpConfigurationDetails.Expanded;
            }
        }

        #region ICommunicationView Implementation

        /// <summary>
        /// Verify conflicts in communications setup - Errors in setup cannot be saved.
        /// </summary>
        public bool CheckForConflicts(out string message)
        {
            // Two or more conflicts give the plural text with the count; for example, 3 gives "3
            // conflicts detected". Exactly one gives a fixed singular text. With no conflicts the
            // message is empty and the result is false, so callers should test the return value
            // rather than the text.
            if (_conflictedInterfaces.Count > 0)
            {
                if (_conflictedInterfaces.Count > 1)
                {
                    message = string.Format(ENFormat.FrameworkCulture, "{0} conflicts detected", _conflictedInterfaces.Count);
                }
                else
                {
                    message = "1 conflict detected";
                }

                return true;
            }

            message = String.Empty;

            return false;
        }

        /// <summary>
        /// Gets whether the _conflictedInterfaces contains any conflicts
        /// </summary>
        public bool HasConflicts
        {
            get
            {
                return _conflictedInterfaces.Count > 0;
            }
        }

        /// <summary>
        /// Initializes the view, presets the dynamic controls positions and hide/show state.
        /// </summary>
        public void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // Set the specified position and visible state on the controls
            foreach (ConfigurationPanelSpecification panelSpec in panels.Values)
            {
                // Only the dictionary's values are used. Each specification's own Name picks the
                // control, and the keys are ignored.
                SetControlProperties(panelSpec.Name, panelSpec.Location, panelSpec.Visible);
            }
        }

        #region Request events to ConfigPresenter

        /// <summary>
        /// This and the On... methods below invoke their event only when it is not null, so raising
        /// one with no handler attached does nothing.
        /// </summary>
        protected void OnFormatCollectionRequested(FormatCollectionRequestEventArgs e)
        {
            if (mu != null)
            {
                mu(this, e);
            }
        }

        private void OnInterfaceCollectionRequested(InterfaceCollectionRequestEventArgs e)
        {
            if (mv != null)
            {
                mv(this, e);
            }
        }

        private void OnNetworkDirectionCollectionRequest(NetworkDirectionCollectionRequestEventArgs e)
        {
            if (mw != null)
            {
                mw(this, e);
            }
        }

        private void OnAvaliableIOTypesRequest(AvaliableIOTypesRequestEventArgs e)
        {
            if (mx != null)
            {
                mx(this, e);
            }
        }

        private void OnBaudRatesRequest(BaudRatesRequestEventArgs e)
        {
            if (my != null)
            {
                my(this, e);
            }
        }

        private void OnDefaultPortSetupRequest(DefaultPortSetupRequestEventArgs e)
        {
            if (mz != null)
            {
                mz(this, e);
            }
        }

        #region UI event generation

        protected void OnDataSourceRequest(DataSourceRequestEventArgs e)
        {
            if (na != null)
            {
                na(this, e);
            }
        }

        protected void OnMonitoringPointCollectionRequest(MonitoringPointCollectionRequestEventArgs e)
        {
            if (nb != null)
            {
                nb(this, e);
            }
        }

        private void OnInterfaceEnableChanged(InterfaceEnableChangedEventArgs e)
        {
            if (mt != null)
            {
                mt(this, e);
            }
        }

        #endregion UI event generation

        #endregion Request events to ConfigPresenter

        /// <summary>
        /// Gets or replaces the list reference itself. Setting it does not rebuild the rows or the
        /// index sets; InitializeList does that.
        /// </summary>
        public List<SharedProperties> InterfaceList
        {
            get
            {
                return _interfaceList;
            }
            set
            {
                _interfaceList = value;
            }
        }

        public List<SharedProperties> AvaliableInterfaceList
        {
            get
            {
                return _avaliableInterfaceList;
            }
            set
            {
                _avaliableInterfaceList = value;
            }
        }

        /// <summary>
        /// Rebuilds the rows from _interfaceList and skips excluded entries. Both index sets are
        /// cleared first, so indices from an earlier list cannot survive. With preserveSelection,
        /// the previously selected object is looked up again by reference after the rebuild; if it
        /// was excluded or is gone, no row is selected.
        /// </summary>
        public virtual void InitializeList(bool preserveSelection)
        {
            SharedProperties previousSelection = null;

            if (preserveSelection)
            {
                previousSelection = SelectedInterface;
            }

            inputOutputList.interfaceList.Items.Clear();
            _uncheckedItems.Clear();
            _checkedItems.Clear();

            foreach (SharedProperties properties in _interfaceList)
            {
                if (!properties.Exclude)
                {
                    ListViewItem row = PopulateListRow(properties);
                    inputOutputList.interfaceList.Items.Add(row);

                    var dgnssProperties = properties as DgnssProperties;
                    if (dgnssProperties != null)
                    {
                        // Removing the handler before adding it keeps one subscription per object
                        // across repeated rebuilds. Removing a handler that is not attached does
                        // nothing.
                        dgnssProperties.Dgps464RadioUpdated -= OnDgps464RadioUpdated;
                        dgnssProperties.Dgps464RadioUpdated += OnDgps464RadioUpdated;
                    }
                }
            }

            CheckInterfacePortStatus();

            // The details group is collapsed on every rebuild, before the reselection below runs.
            _configurationDetails.grpConfigurationDetails.Expanded = false;
            
            if (previousSelection != null)
            {
                ListViewItem selectedItem = null;
                int index = 0;
                // A linear search that stops at the first row whose Tag is the same object as the
                // previous selection.
                while (selectedItem == null && index < inputOutputList.interfaceList.Items.Count)
                {
                    ListViewItem candidate = inputOutputList.interfaceList.Items[index++];
                    if (object.ReferenceEquals(candidate.Tag, previousSelection))
                    {
                        selectedItem = candidate;
                    }
                }
                if (selectedItem != null)
                {
                    selectedItem.Selected = true;
                }
            }
        }

        /// <summary>
        /// An existing item whose Tag is the same object is refreshed in place and returned.
        /// Otherwise a new item is made with six empty text cells, which passes the six-cell check
        /// in the overload. A null entry gives null.
        /// </summary>
        private ListViewItem PopulateListRow(SharedProperties baseList)
        {
            if (baseList != null)
            {
                foreach (ListViewItem item in inputOutputList.Items)
                {
                    if (object.ReferenceEquals(item.Tag, baseList))
                    {
                        PopulateListRow(baseList, item);
                        return item;
                    }
                }

                var row = new ListViewItem(new string[6]);
                PopulateListRow(baseList, row);

                return row;
            }

            return null;
        }

        /// <summary>
        /// Raises a translation request to get the port text, fills the six columns, and stores the
        /// properties object in Tag, which the reference lookups in this class match on. The row
        /// state is chosen in this order: an undefined port setup first, then disabled or invalid,
        /// then enabled. A row with fewer than six cells is left untouched.
        /// </summary>
        private void PopulateListRow(SharedProperties baseList, ListViewItem row)
        {
            if (row.SubItems.Count >= 6)
            {
                RequestPortSetupTranslationEventArgs argument = new RequestPortSetupTranslationEventArgs(baseList, false);
                OnRequestPortSetupTranslation(argument);

                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Name].Text = baseList.DisplayName;
                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Type].Text = SharedProperties.InterfaceTypeToString(baseList.IOType);
                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Direction].Text = SharedProperties.NetworkDirectionToString(baseList.Direction);
                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Port].Text = argument.TranslatedPortString;
                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Description].Text = baseList.Description.Value;
                // The Invalid column holds the boolean as text in the framework culture, for
                // example "True".
                row.SubItems[(int)CommunicationConfigurationGrid.Columns.Invalid].Text = Convert.ToString(baseList.IsUndefinedPortSetup, ENFormat.FrameworkCulture);
                row.ToolTipText = baseList.PortSetupMessage;
                
                row.Tag = baseList;

                if (baseList.IsUndefinedPortSetup)
                {
                    SetUndefinedRow(row);
                }
                else if (baseList.IsDisabled || IsInvalid(baseList))
                {
                    SetDisabledRow(row);
                }
                else
                {
                    SetEnabledRow(row);
                }
            }
        }

        /// <summary>
        /// Acts only on an unchecked row and returns whether it changed anything. The stored index
        /// is the position in _interfaceList, not in the list view. For example, if the first entry
        /// is excluded, the second entry's row is list-view row 0 but is recorded as 1.
        /// </summary>
        private bool SetEnabledRow(ListViewItem row)
        {
            if (!row.Checked)
            {
                row.Checked = true;
                row.ImageKey = CommunicationConfigurationGrid.Status.OK.ToString();

                int index = _interfaceList.IndexOf(row.Tag as SharedProperties);
                
                if(!_checkedItems.Contains(index))
                {
                    _checkedItems.Add(index);
                }

                if(_uncheckedItems.Contains(index))
                {
                    _uncheckedItems.Remove(index);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The counterpart of SetEnabledRow. Only a checked row is greyed, unchecked and given the
        /// Disabled image, and its _interfaceList index moves from the checked set to the unchecked
        /// set. A row that is already unchecked is left alone and false is returned.
        /// </summary>
        private bool SetDisabledRow(ListViewItem row)
        {
            if (row.Checked)
            {
                row.ForeColor = CaldeviaColours.DisabledControlText;
                row.Checked = false;
                row.ImageKey = CommunicationConfigurationGrid.Status.Disabled.ToString();
                int index = _interfaceList.IndexOf(row.Tag as SharedProperties);

                if (!_uncheckedItems.Contains(index))
                {
                    _uncheckedItems.Add(index);
                }

                if (_checkedItems.Contains(index))
                {
                    _checkedItems.Remove(index);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Always unchecks and greys the row. A port setup that is None shows the Disabled image;
        /// any other undefined setup shows Warning. Tag must already hold the properties object, as
        /// PopulateListRow sets it before calling here.
        /// </summary>
        private void SetUndefinedRow(ListViewItem row)
        {
            row.ForeColor = CaldeviaColours.DisabledControlText;
            row.Checked = false;

            ISharedProperties interf = row.Tag as ISharedProperties;

            if (interf.PortSetup.Value.IsNone)
            {
                row.ImageKey = CommunicationConfigurationGrid.Status.Disabled.ToString();
            }
            else
            {
                row.ImageKey = CommunicationConfigurationGrid.Status.Warning.ToString();
            }

            _uncheckedItems.Add(_interfaceList.IndexOf(row.Tag as SharedProperties));
        }

        #region Setters for property dictionaries

        /// <summary>
        /// These setters are write-only. Each stores the given reference as it is, with no null
        /// check, and replaces any earlier value.
        /// </summary>
        public IDictionary<EElectricalInterface, string> Electric
        {
            set
            {
                _electric = value;
            }
        }

        public IDictionary<EParity, string> Parity
        {
            set
            {
                _parity = value;
            }
        }

        public List<string> MP
        {
            set
            {
                _mp = value;
            }
        }

        public IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes
        {
            set
            {
                _dgnssRollBytes = value;
            }
        }

        public IDictionary<DgnssProperties.E6of8, string> DGNSS6of8
        {
            set
            {
                _dgnss6of8 = value;
            }
        }

        public ICollection<string> DGNSSRtcmSuppliers
        {
            set
            {
                _dgnssRtcmSuppliers = value;
            }
        }

        public ICollection<string> DataBits
        {
            set
            {
                _dataBits = value;
            }
        }

        public ICollection<string> StopBits
        {
            set
            {
                _stopBits = value;
            }
        }

        public IDictionary<int, string> DgnssAntennas
        {
            set
            {
                _dgnssAntennas = value;
            }
        }

        public string[] FlowControl
        {
            set
            {
                _flowControl = value;
            }
        }

        public Dictionary<string, string> Protocol
        {
            set
            {
                _protocol = value;
            }
        }

        public Dictionary<string, string> ProtocolIn
        {
            set
            {
                _protocolIn = value;
            }
        }
        public Dictionary<string, string> ProtocolOut
        {
            set
            {
                _protocolOut = value;
            }
        }
        public Dictionary<string, string> ProtocolInOut
        {
            set
            {
                _protocolInOut = value;
            }
        }

        /// <summary>
        /// Can be set from outside but read only inside this class.
        /// </summary>
        public Dictionary<string, string> IpAddressMap { private get; set; }

        #endregion Setters for property dictionaries

        #endregion ICommunicationView Implementation

        /// <summary>
        /// The base handler runs first. The message is set only when the view becomes disabled and
        /// the list control exists; enabling the view again leaves the message as it is.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (!Enabled && inputOutputList != null)
            {
                inputOutputList.Message = "Input/output configuration is disabled";
            }
        }

        /// <summary>
        /// If a variable remapping is detected after a service pack install the
        /// users must be notified.
        /// </summary>
        protected void VariableRemappingDetected()
        {
            // Builds the notice text and adds the menu instruction only for products that IsMrc
            // accepts. After the box is shown, OnConfigurationChanged is called with an empty
            // argument to signal that the configuration has changed.
            var remappingMessage = new System.Text.StringBuilder();
            remappingMessage.Append("A MRU variable mapping was detected:\n\rOne or more variables has changed source identifier. Configuration needs to be saved.");
            if (TaltezoProductUtils.IsMrc(Product))
            {
                remappingMessage.Append("\n\r\n\rSelect \"Send to sensor unit\" or \"Save\" from the \"Configuration\" menu.");
            }
            CaldeviaMessageBox.Show(remappingMessage.ToString(), "MRU variable mapping");

            OnConfigurationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mrc list filter changed
        /// </summary>
        protected virtual void OnMrcListFilterChanged(MrcListFilterOptionChangedEventArgs e)
        {
            // Copying the delegate into a local first means the null check and the call use the
            // same value, even if a handler is removed in between.
            EventHandler<MrcListFilterOptionChangedEventArgs> handler = nm;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// CheckedChanged also fires when a button becomes unchecked. Acting only when Checked is
        /// true raises a single filter change per new selection, and the two handlers below follow
        /// the same rule.
        /// </summary>
        private void radMrcJunctionBoxNone_CheckedChanged(object sender, EventArgs e)
        {
            if (((CaldeviaRadioButton)sender).Checked)
            {
                OnMrcListFilterChanged(new MrcListFilterOptionChangedEventArgs { MrcListFilterOption = MrcListFilterOption.None });
            }
        }

        private void radMrcJunctionBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (((CaldeviaRadioButton)sender).Checked)
            {
                OnMrcListFilterChanged(new MrcListFilterOptionChangedEventArgs { MrcListFilterOption = MrcListFilterOption.Jb3 });
            }
        }

        private void radMrcJunctionBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (((CaldeviaRadioButton)sender).Checked)
            {
                OnMrcListFilterChanged(new MrcListFilterOptionChangedEventArgs { MrcListFilterOption = MrcListFilterOption.Jb4 });
            }
        }

        /// <summary>
        /// The designer's components container is disposed only on explicit disposal, and the base
        /// class then releases its own resources in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
