/*
 * Part of CommunicationView that loads a selected interface's model objects into the panel's
 * property controls, keeps the interface list's status icons up to date, and builds port setups
 * back from the I/O controls. The view gets its data by raising request events (data sources,
 * format lists, monitoring points, validation, port translations) and then reading back what the
 * handlers put into the event arguments. Each optional section of a control is enabled only when
 * the returned DataSourceType matches the element type the section expects. Property controls are
 * shared fields that are added to and removed from pnlConfiguration as the selection changes, and
 * are stacked under one another by position.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.GeoLib;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.ConfigurationSubentity;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.ValidationSubentity;
using System.Collections.Generic;
using System.Drawing;
using Taltezo.HmiLib.Network;
using Taltezo.Utilities.Enumeration;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Utils;
using Taltezo.Services;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.UI.Dialog;
using Taltezo.Services.ConfigFiles.CommunicationBinary;
using System.ComponentModel;
using Taltezo.UI.Language;
using Taltezo.HmiLib;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls;
using Taltezo.Services.ConfigFiles.CommunicationBinary.OptBinaryConverter;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class CommunicationView : BaseView, ICommunicationView
    {
        #region Internal Methods

        /// <summary>
        /// Fills the shared _telegramOutControl from one TelegramOutProperties. Every list-backed
        /// field follows the same pattern: raise a request, compare the reported DataSourceType
        /// with the expected type, then either bind the list and initial value or disable the
        /// field.
        /// </summary>
        private void InitializeTelegramOutDetails(TelegramOutProperties telegramOut)
        {
            // The handlers are detached while values are loaded so no change handler of this view
            // runs during loading. Removing a handler that is not attached does nothing, so
            // together with the re-attach at the end, repeated calls leave exactly one
            // subscription per event.
            _telegramOutControl.ConfigurationChanged -= OnConfigurationChanged;
            _telegramOutControl.FormatChanged -= OnTelegramOutFormatChanged;
            _telegramOutControl.HeightChanged -= OnControlHeightChanged;

            // If the telegram-in control is already in the panel, the out control goes directly
            // below it. Otherwise it is placed under whichever I/O properties control is present.
            if (pnlConfiguration.Contains(_telegramInControl))
            {
                _telegramOutControl.Location = new Point(Margin.Left + 5, _telegramInControl.Bottom);
            }
            else
            {
                LocalizePropertiesControl(_telegramOutControl);
            }
            _telegramOutControl.Visible = true;
            // The control stays visible even for an invalid item, but cannot be edited.
            _telegramOutControl.Enabled = !IsInvalid(telegramOut);

            // The handler fills FormatList with string pairs, which
            // ConvertToTelegramOutFormatSource turns into a format-keyed dictionary for the
            // control.
            FormatCollectionRequestEventArgs requestTelegramOutFormatEventArgs = new FormatCollectionRequestEventArgs(PropertyType.TelegramOut, telegramOut);
            OnFormatCollectionRequested(requestTelegramOutFormatEventArgs);

            _telegramOutControl.AllowUserEdit = telegramOut.AllowUserEdit;
            _telegramOutControl.Product = Product;
            _telegramOutControl.FormatDataSource = ConvertToTelegramOutFormatSource(requestTelegramOutFormatEventArgs.FormatList);
            _telegramOutControl.Format.InitialValue = telegramOut.Output.Value;


            // VMM and HMS products pick a sensor from a string list. All other products pick a
            // DatumType. Both cases feed the same DatumDataSource and DatumEnabled settings.
            if (TaltezoProductUtils.IsVMM(Product) || TaltezoProductUtils.IsHMS(Product))
            {
                DataSourceRequestEventArgs requestSensorDataSourceEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.Sensor);
                OnDataSourceRequest(requestSensorDataSourceEventArgs);

                // If the handler supplied no list, or a list of another type, the field is
                // disabled and Sensor keeps whatever initial value it had before.
                if (requestSensorDataSourceEventArgs.DataSourceType == typeof(string))
                {
                    _telegramOutControl.DatumDataSource = requestSensorDataSourceEventArgs.DataSource;
                    _telegramOutControl.Sensor.InitialValue = telegramOut.Sensor.Value;
                    _telegramOutControl.DatumEnabled = true;
                }
                else
                {
                    _telegramOutControl.DatumEnabled = false;
                }
            }
            else
            {
                DataSourceRequestEventArgs requestDatumDataSourceEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.Datum);
                OnDataSourceRequest(requestDatumDataSourceEventArgs);

                if (requestDatumDataSourceEventArgs.DataSourceType == typeof(DatumType))
                {
                    _telegramOutControl.DatumDataSource = requestDatumDataSourceEventArgs.DataSource;
                    _telegramOutControl.Datum.InitialValue = telegramOut.Datum.Value;
                    _telegramOutControl.DatumEnabled = true;
                }
                else
                {
                    _telegramOutControl.DatumEnabled = false;
                }
            }
            _telegramOutControl.Interval.InitialValue = telegramOut.Interval.Value;

            // Monitoring points are bound without a type check. Whether the field can be used is
            // decided separately from the product.
            MonitoringPointCollectionRequestEventArgs monitoringPointDataSourceRequestEventArgs = new MonitoringPointCollectionRequestEventArgs(telegramOut);
            OnMonitoringPointCollectionRequest(monitoringPointDataSourceRequestEventArgs);
            _telegramOutControl.MonitoringPointDataSource = monitoringPointDataSourceRequestEventArgs.MonitoringPoints;
            _telegramOutControl.MonitoringPoint.InitialValue = telegramOut.MonitoringPoint.Value;

            DataSourceRequestEventArgs requestNmeaFilterDataSourceEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.NmeaFilter);
            OnDataSourceRequest(requestNmeaFilterDataSourceEventArgs);
            // The NMEA selection needs both an NmeaType list and a non-null current selection. The
            // selection is copied into a new List, so edits in the control do not change the
            // model's collection object.
            if (requestNmeaFilterDataSourceEventArgs.DataSourceType == typeof(NmeaType) && telegramOut.NmeaMessage.Value != null)
            {
                _telegramOutControl.NmeaSelectionDataSource = requestNmeaFilterDataSourceEventArgs.DataSource;
                _telegramOutControl.NmeaSelection.InitialValue = new List<NmeaType>(telegramOut.NmeaMessage.Value);
                _telegramOutControl.NmeaSelectionEnabled = true;
            }
            else
            {
                _telegramOutControl.NmeaSelectionEnabled = false;
            }

            DataSourceRequestEventArgs requestOptionsDataSourceEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.TelegramOption);
            OnDataSourceRequest(requestOptionsDataSourceEventArgs);

            // Only one of the two option types can apply. The reported type decides whether
            // OptionsNavEngine or OptionsHms gets the initial value. Any other type disables the
            // options section.
            if (requestOptionsDataSourceEventArgs.DataSourceType == typeof(TelegramOutProperties.TelegramOutOptionsNavEngine))
            {
                _telegramOutControl.OptionsDataSource = requestOptionsDataSourceEventArgs.DataSource;
                _telegramOutControl.OptionsNavEngine.InitialValue = telegramOut.OptionsNavEngine.Value;
                _telegramOutControl.OptionsEnabled = true;
            }
            else if (requestOptionsDataSourceEventArgs.DataSourceType == typeof(TelegramOutProperties.TelegramOutOptionsHms))
            {
                _telegramOutControl.OptionsDataSource = requestOptionsDataSourceEventArgs.DataSource;
                _telegramOutControl.OptionsHms.InitialValue = telegramOut.OptionsHms.Value;
                _telegramOutControl.OptionsEnabled = true;
            }
            else
            {
                _telegramOutControl.OptionsEnabled = false;
            }

            _telegramOutControl.MonitoringPointEnabled = TaltezoProductUtils.SupportsSelectableMonitoringPoint(Product);

            // The check box is true only for EVENT_DRIVEN. Every other telegram type shows as
            // unchecked.
            _telegramOutControl.IsEventDriven.InitialValue = (telegramOut.Type.Value == TelegramOutProperties.TelegramType.EVENT_DRIVEN);
            _telegramOutControl.NMEATalker.InitialValue = telegramOut.NmeaTalker.Value;
            _telegramOutControl.NMEATimeDecimals.InitialValue = telegramOut.NmeaTimePrec.Value;
            _telegramOutControl.BinaryMessageToken.InitialValue = telegramOut.BinaryMessageToken.Value;

            _telegramOutControl.LogToFile.InitialValue = telegramOut.File.Value;

            _telegramOutControl.UtmOptFalseEasting.InitialValue = telegramOut.UtmOptFalseEasting.Value;
            _telegramOutControl.UtmOptFalseNorthing.InitialValue = telegramOut.UtmOptFalseNorthing.Value;
            _telegramOutControl.UtmOptZone.InitialValue = telegramOut.UtmOptZone.Value;
            _telegramOutControl.UtmOptZoneMode.InitialValue = telegramOut.UtmOptZoneMode.Value;
            _telegramOutControl.UtmOptZoneOffset.InitialValue = telegramOut.UtmOptZoneOffset.Value;

            //Only add the telegram properties form if the configuration window are expanded
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
                // When the details group is collapsed, the control is still fully populated but is
                // not placed in the panel.
                pnlConfiguration.Controls.Add(_telegramOutControl);
            }

            // The radius telegram type is derived from three fields together. Example:
            // TIMER_DRIVEN with Seamap and interval 1 gives Timer. EVENT_DRIVEN with Engineering
            // and interval 5 gives Event. TIMER_DRIVEN with interval 2 gives _Unknown and disables
            // the field. If the handler does not report ERadiusTelegramType, neither the data
            // source nor the enabled state is changed by this call.
            DataSourceRequestEventArgs requestDescriptionRadiusTelegramTypeEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.RadiusTelegramType);
            OnDataSourceRequest(requestDescriptionRadiusTelegramTypeEventArgs);
            if (requestDescriptionRadiusTelegramTypeEventArgs.DataSourceType == typeof(TelegramOutPropertiesControl.ERadiusTelegramType))
            {
                _telegramOutControl.RadiusTelegramTypeDataSource = requestDescriptionRadiusTelegramTypeEventArgs.DataSource;

                if (telegramOut.Type.Value == TelegramOutProperties.TelegramType.TIMER_DRIVEN && telegramOut.Mode.Value == TelegramOutProperties.ModeType.Seamap && telegramOut.Interval.Value == 1)
                {
                    _telegramOutControl.RadiusTelegramType.InitialValue = TelegramOutPropertiesControl.ERadiusTelegramType.Timer;
                    _telegramOutControl.RadiusTelegramTypeEnabled = true;
                }
                else if (telegramOut.Type.Value == TelegramOutProperties.TelegramType.EVENT_DRIVEN && telegramOut.Mode.Value == TelegramOutProperties.ModeType.Engineering && telegramOut.Interval.Value == 5)
                {
                    _telegramOutControl.RadiusTelegramType.InitialValue = TelegramOutPropertiesControl.ERadiusTelegramType.Event;
                    _telegramOutControl.RadiusTelegramTypeEnabled = true;
                }
                else
                {
                    _telegramOutControl.RadiusTelegramType.InitialValue = TelegramOutPropertiesControl.ERadiusTelegramType._Unknown;
                    _telegramOutControl.RadiusTelegramTypeEnabled = false;
                }
            }
            // The handlers are re-attached only after every initial value is set, so later changes
            // come from the user.
            _telegramOutControl.ConfigurationChanged += OnConfigurationChanged;
            _telegramOutControl.FormatChanged += OnTelegramOutFormatChanged;
            _telegramOutControl.HeightChanged += OnControlHeightChanged;
        }

        /// <summary>
        /// Places the given control just below an I/O properties control in the panel, checked in
        /// the order serial, Ethernet, analog, with a 5-pixel indent past the left margin. When no
        /// branch matches, the location is left as it was.
        /// </summary>
        protected void LocalizePropertiesControl(CaldeviaUserControl propertiesControl)
        {
            if (pnlConfiguration.Contains(null))
            {
                propertiesControl.Location = new Point(Margin.Left + 5, _serialProperties.Bottom);
            }
            else if (pnlConfiguration.Contains(_serialProperties))
            {
                propertiesControl.Location = new Point(Margin.Left + 5, _serialProperties.Bottom);
            }
            else if (pnlConfiguration.Contains(_ethernetProperties))
            {
                propertiesControl.Location = new Point(Margin.Left + 5, _ethernetProperties.Bottom);
            }
            else if (pnlConfiguration.Contains(_analogProperties))
            {
                propertiesControl.Location = new Point(Margin.Left + 5, _analogProperties.Bottom);
            }
        }

        #region _telegramOutControl Events

        /// <summary>
        /// Restacks the controls when one changes height, so they do not overlap. Example:
        /// telegram-out bottom at 300 and both adjoining margins 3 put telegram-in's top at 306.
        /// Senders other than the two handled types are ignored, as are cases where the follower
        /// control is hidden.
        /// </summary>
        private void OnControlHeightChanged(object sender, EventArgs e)
        {
            if (sender is TelegramOutPropertiesControl)
            {
                if (_telegramInControl.Visible)
                {
                    _telegramInControl.Top = _telegramOutControl.Bottom + _telegramOutControl.Margin.Bottom + _telegramInControl.Margin.Top;
                }
            }
            else if (sender is DgnssPropertiesControl && _dgps464Control.Visible)
            {
                // The DGPS 464 control follows the DGNSS control in the same way telegram-in
                // follows telegram-out.
                _dgps464Control.Top = _dgnssControl.Bottom + _dgnssControl.Margin.Bottom + _dgps464Control.Margin.Top;
            }
        }

        #endregion

        /// <summary>
        /// Writes the new type straight into the model, but only when the selected interface is a
        /// telegram-out. Any other selection ignores the event.
        /// </summary>
        private void OnTelegramTypeChanged(object sender, TelegramTypeChangedEventArgs e)
        {
            TelegramOutProperties properties = SelectedInterface as TelegramOutProperties;
            if (properties != null)
            {
                properties.Type.Value = e.TelegramType;
            }
        }

        /// <summary>
        /// Inverts the handler's list: each value string is parsed into a format, which becomes the
        /// key, and the original key becomes the display text. When two entries parse to the same
        /// format, the first one is kept. For example, {"A":"x","B":"x"} yields only the entry with
        /// text "A". A null candidate throws when Count is read.
        /// </summary>
        private static IDictionary<TelegramOutProperties.TelegramOutFormat, string> ConvertToTelegramOutFormatSource(IDictionary<string, string> candidate)
        {
            // candidate.Count is only the upper bound, because duplicates may shrink the result.
            Dictionary<TelegramOutProperties.TelegramOutFormat, string> result = new Dictionary<TelegramOutProperties.TelegramOutFormat, string>(candidate.Count);
            foreach (KeyValuePair<string, string> pair in candidate)
            {
                TelegramOutProperties.TelegramOutFormat item = TelegramOutProperties.ParseFormatFromValueString(pair.Value);
                if (result.ContainsKey(item) == false)
                {
                    result.Add(item, pair.Key);
                }
            }
            return result;
        }

        #endregion

        #region Serial, Ethernet, Analog parsing/creation

        /// <summary>
        /// Both branches load the same serial fields. The port name is upper-cased with the
        /// invariant culture, and the data bits and stop bits are formatted as strings with the
        /// framework culture. The branches differ in how the port and electrical fields are
        /// handled.
        /// </summary>
        private void ParseSerialProperties(SerialProperties control, SerialPortSetup properties)
        {
            if (TaltezoProductUtils.IsMrc(Product))
            {
                control.Port.InitialValue = properties.SerialPortKey.PortName.ToUpperInvariant();
                control.BaudRate.InitialValue = properties.BaudRate;
                control.Parity.InitialValue = properties.Parity;
                control.DataBits.InitialValue = properties.DataBits.ToString(ENFormat.FrameworkCulture);
                control.StopBits.InitialValue = properties.StopBits.ToString(ENFormat.FrameworkCulture);

                // For MRC products the port cannot be changed, and the electrical interface is
                // hidden and set to Unknown.
                control.EnablePort = false;

                control.Electric.InitialValue = SerialPortSetup.EElectricalInterface.Unknown;
                control.VisibleElectric = false;
            }
            else
            {
                control.Port.InitialValue = properties.SerialPortKey.PortName.ToUpperInvariant();
                control.BaudRate.InitialValue = properties.BaudRate;
                control.Parity.InitialValue = properties.Parity;
                control.DataBits.InitialValue = properties.DataBits.ToString(ENFormat.FrameworkCulture);
                control.StopBits.InitialValue = properties.StopBits.ToString(ENFormat.FrameworkCulture);

                bool changeable;
                // For other products the electrical value and whether it may be edited both come
                // from CheckElectricSetting.
                SerialPortSetup.EElectricalInterface value = CheckElectricSetting(properties.SerialPortKey.PortName, properties.ElectricalInterface, out changeable);
                control.Electric.InitialValue = value;
                control.EnableElectric = changeable;
                control.VisibleElectric = true;
            }
        }

        /// <summary>
        /// Asks the interface mapper for the port's electrical type, matched without regard to
        /// case. "user" keeps the configured value and lets it be edited. "unknown" forces RS232,
        /// locked. Any other text is parsed and locked. With no mapping, an invalid port keeps the
        /// configured value but locks it, while a valid port returns RS232, ignoring the value
        /// passed in, and is editable.
        /// </summary>
        private static SerialPortSetup.EElectricalInterface CheckElectricSetting(string port, SerialPortSetup.EElectricalInterface value, out bool changeable)
        {
            SerialPortSetup.EElectricalInterface electricalType = SerialPortSetup.EElectricalInterface.RS232;
            string result = NavEngineInterfaceMapper.Instance.GetElectricType(port);

            if (string.IsNullOrEmpty(result) == false)
            {
                if (string.Equals(result, "user", StringComparison.OrdinalIgnoreCase))
                {
                    electricalType = value;
                    changeable = true;
                }
                else if (string.Equals(result, "unknown", StringComparison.OrdinalIgnoreCase))
                {
                    electricalType = SerialPortSetup.EElectricalInterface.RS232;
                    changeable = false;
                }
                else
                {
                    electricalType = SerialPortSetup.ParseElectricalInterface(result);
                    changeable = false;
                }
            }
            else
            {
                if (SerialPortSetup.IsPortInvalid(port))
                {
                    electricalType = value;
                    changeable = false;
                }
                else
                {
                    changeable = true;
                }
            }

            return electricalType;
        }

        /// <summary>
        /// Loads a UDP setup into an Ethernet control. Both ports are always enabled, but whether
        /// each is shown depends on direction and type. The local port shows for In, InOut or
        /// Unicast, and the remote port for Out, InOut or Unicast. For example, direction Out with
        /// a non-unicast type shows only the remote port. The method is virtual, so derived views
        /// can change the mapping.
        /// </summary>
        protected virtual void ParseEthernetProperties(EthernetProperties control, NetworkDirection direction, UdpPortSetup properties)
        {
            control.EnableLocalInterface = true;
            control.LocalInterface.InitialValue = properties.UdpPortKey.NetworkInterface;

            control.IpAddress.InitialValue = properties.RemoteIp;
            NetworkType type = NetworkTypeFromTransferType(properties.UdpType);
            control.Type.InitialValue = type;

            control.LocalPort.InitialValue = properties.UdpPortKey.LocalPort;
            control.EnableLocalPort = true;
            control.ShowLocalPort = direction == NetworkDirection.In ||
                                    direction == NetworkDirection.InOut ||
                                    type == NetworkType.Unicast;

            control.RemotePort.InitialValue = properties.UdpPortKey.RemotePort;
            control.EnableRemotePort = true;
            control.ShowRemotePort = direction == NetworkDirection.Out ||
                                     direction == NetworkDirection.InOut ||
                                     type == NetworkType.Unicast;

            // When the control cannot represent the UDP type, the error text uses a translated
            // port string. That string is requested for the currently selected interface, not
            // built from the properties argument.
            if (!control.CheckNetworkTypeMatch(properties.UdpType))
            {
                //Get a translation of the udpType string in case of failed check (uses another event)
                ISharedProperties sharedData = SelectedInterface;
                RequestPortSetupTranslationEventArgs eventArgs = new RequestPortSetupTranslationEventArgs(sharedData, true);
                OnRequestPortSetupTranslation(eventArgs);

                control.TypeMismatchError = "Unsupported configuration: " + eventArgs.TranslatedPortString;
            }
            else
            {
                // Clearing the error here removes any message left over from a previously loaded
                // interface.
                control.TypeMismatchError = null;
            }
        }

        /// <summary>
        /// Fills the shared _analogProperties, including the supported types and value types and
        /// whether the interval field is shown.
        /// </summary>
        private void ParseAnalogProperties(AnalogPortSetup properties)
        {
            _analogProperties.Channel.InitialValue = properties.Channel;
            _analogProperties.ReadOnlyID = properties.ChannelIsReadOnly;
            _analogProperties.AnalogType.InitialValue = properties.Type;

            _analogProperties.Interval.InitialValue = properties.Interval;
            _analogProperties.IntervalVisible = properties.IntervalAvailable;

            _analogProperties.SupportedTypes = properties.SupportedTypes;
            _analogProperties.SupportedValueTypes = properties.SupportedValueTypes;
            _analogProperties.ValueType.InitialValue = properties.ValueType;

            // An xfunction setup sets gain and offset. Every other type sets min and max. The pair
            // that is not set keeps whatever the control held before.
            if (properties.Type == AnalogPortType.xfunction)
            {
                _analogProperties.Gain.InitialValue = properties.Gain;
                _analogProperties.Offset.InitialValue = properties.Offset;
            }
            else
            {
                _analogProperties.Min.InitialValue = properties.MinValue;
                _analogProperties.Max.InitialValue = properties.MaxValue;
            }
        }

        #endregion

        #region Misc functions

        #region IO configuration

        /// <summary>
        /// Removes whichever of the three I/O controls are in the panel. Removal does not dispose
        /// them, so the same instances can be loaded again.
        /// </summary>
        private void UnloadIOPropertiesControls()
        {
            if (pnlConfiguration.Controls.Contains(_serialProperties))
            {
                pnlConfiguration.Controls.Remove(_serialProperties);
            }
            if (pnlConfiguration.Controls.Contains(_ethernetProperties))
            {
                pnlConfiguration.Controls.Remove(_ethernetProperties);
            }
            if (pnlConfiguration.Controls.Contains(_analogProperties))
            {
                pnlConfiguration.Controls.Remove(_analogProperties);
            }
        }

        #endregion

        #region Detail configuration

        /// <summary>
        /// Removes every detail control currently in the panel. The method is virtual, so derived
        /// views can remove more controls.
        /// </summary>
        protected virtual void UnloadDetailPropertiesControls()
        { 
            if (pnlConfiguration.Controls.Contains(_telegramInControl))
            {
                pnlConfiguration.Controls.Remove(_telegramInControl);
            }
            if (pnlConfiguration.Controls.Contains(_telegramOutControl))
            {
                pnlConfiguration.Controls.Remove(_telegramOutControl);
            }
            if (pnlConfiguration.Controls.Contains(_dgnssControl))
            {
                pnlConfiguration.Controls.Remove(_dgnssControl);
            }
            if (pnlConfiguration.Controls.Contains(_nmeaControl))
            {
                pnlConfiguration.Controls.Remove(_nmeaControl);
            }
            if (pnlConfiguration.Controls.Contains(_motionControl))
            {
                pnlConfiguration.Controls.Remove(_motionControl);
            }
            if (pnlConfiguration.Controls.Contains(_seapathControl))
            {
                pnlConfiguration.Controls.Remove(_seapathControl);
            }
            if (pnlConfiguration.Controls.Contains(_radioLinkControl))
            {
                pnlConfiguration.Controls.Remove(_radioLinkControl);
            }
            if (pnlConfiguration.Controls.Contains(_seapathAnalogControl))
            {
                pnlConfiguration.Controls.Remove(_seapathAnalogControl);
            }
            if (pnlConfiguration.Controls.Contains(_vmsAnalogControl))
            {
                pnlConfiguration.Controls.Remove(_vmsAnalogControl);
            }
            if (pnlConfiguration.Controls.Contains(_dgps464Control))
            {
                pnlConfiguration.Controls.Remove(_dgps464Control);
            }
            if (pnlConfiguration.Controls.Contains(_propSensorControl))
            {
                pnlConfiguration.Controls.Remove(_propSensorControl);
            }
        }
        #endregion

        #endregion

        #region List items and update on configuration change

        /// <summary>
        /// Only delegates to UpdateInterfaceStatus.
        /// </summary>
        private void CheckInterfacePortStatus()
        {           
            UpdateInterfaceStatus();
        }

        /// <summary>
        /// Rebuilds the conflict map and each list row's icon and colour from scratch. A checked
        /// row is validated and gets an OK or Alarm icon, with alarm messages stored per row. An
        /// unchecked row is greyed and shows Warning if invalid, or Disabled otherwise.
        /// </summary>
        private void UpdateInterfaceStatus()
        {
            // The map and the conflict text are cleared first, so alarms from rows that have since
            // been fixed or unchecked do not remain.
            _conflictedInterfaces.Clear();
            InitializeConflictText(null);
            
            foreach (ListViewItem item in inputOutputList.interfaceList.Items)
            {
                if (item != null)
                {
                    if (item.Checked)
                    {
                        string message = String.Empty;
                        // The Tag is cast with as, so a Tag of another type reaches the validation
                        // request as null.
                        CommunicationConfigurationGrid.Status status = CheckInterfaceStatus(item.Tag as SharedProperties, out message);
                        item.ForeColor = CaldeviaColours.ControlText;
                        // The image keys are the status enum names, so the list's image list must
                        // use those names as keys.
                        item.ImageKey = status.ToString();
                        if (status == CommunicationConfigurationGrid.Status.Alarm)
                        {
                            _conflictedInterfaces.Add(item, message);
                        }
                    }

                    if (!item.Checked)
                    {
                        if (IsInvalid(item.Tag as ISharedProperties))
                        {
                            item.ForeColor = CaldeviaColours.DisabledControlText;
                            item.ImageKey = CommunicationConfigurationGrid.Status.Warning.ToString();
                            continue;
                        }
                        item.ForeColor = CaldeviaColours.DisabledControlText;
                        item.ImageKey = CommunicationConfigurationGrid.Status.Disabled.ToString();
                    }
                }
            }
            // The selected row's conflict text is shown again only after the map has been fully
            // rebuilt.
            InitializeConflictText(inputOutputList.SelectedItem);
        }

        /// <summary>
        /// Delegates validation to the event handler. The result is only ever OK, with an empty
        /// message, or Alarm, with the handler's message.
        /// </summary>
        private CommunicationConfigurationGrid.Status CheckInterfaceStatus(SharedProperties sharedPropertiesBaseClass, out string message)
        {
            InterfaceValidationRequestEventArgs eventArgs = new InterfaceValidationRequestEventArgs(sharedPropertiesBaseClass);
            OnInterfaceValidationRequest(eventArgs);

            if (eventArgs.ValidationResult) 
            {                
                message = string.Empty;
                return CommunicationConfigurationGrid.Status.OK;
            }

            message = eventArgs.ValidationMessage;
            return CommunicationConfigurationGrid.Status.Alarm;
        }

        /// <summary>
        /// Finds the row whose Tag is this exact object, updates its type, direction, port and
        /// description columns, and stops at that first match. Status is then recomputed for every
        /// row, even when selectedClass is null or no row matched.
        /// </summary>
        private void RefreshListItem(SharedProperties selectedClass)
        {
            foreach (ListViewItem item in inputOutputList.interfaceList.Items)
            {
                if (item != null)
                {
                    if (selectedClass != null && ReferenceEquals(item.Tag, selectedClass))
                    {
                        RequestPortSetupTranslationEventArgs eventArgs = new RequestPortSetupTranslationEventArgs(selectedClass, false);
                        OnRequestPortSetupTranslation(eventArgs);

                        // The columns are filled by position, from 1 to 4, so this order must
                        // match the list's column layout.
                        item.SubItems[1].Text = SharedProperties.InterfaceTypeToString(selectedClass.IOType);
                        item.SubItems[2].Text = SharedProperties.NetworkDirectionToString(selectedClass.Direction);
                        item.SubItems[3].Text = eventArgs.TranslatedPortString;
                        item.SubItems[4].Text = selectedClass.Description.Value;                      
                        break;
                    }
                }
            }

            CheckInterfacePortStatus();
        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Builds a new PortSetup from the I/O control that matches ioType. requiresReload stays
        /// false unless the Ethernet creation sets it. An unrecognised type returns the old setup
        /// unchanged. The method is virtual, so derived views can add types.
        /// </summary>
        protected virtual PortSetup CreatePortSetup(PortSetup oldPortSetup, InterfaceType ioType, out bool requiresReload)
        {
            PortSetup newPortSetup = null;
            requiresReload = false;
            switch (ioType)
            {
                case InterfaceType.Serial:
                    newPortSetup = CreateSerialPortSetup(_serialProperties);
                    break;
                case InterfaceType.Ethernet:
                    newPortSetup = CreateEthernetPortSetup(_ethernetProperties, oldPortSetup, out requiresReload);
                    break;
                case InterfaceType.Analog:
                    // VMM and HMS analog setups use the interval together with min and max. Other
                    // products build either a gain/offset setup for xfunction or a min/max setup,
                    // and neither of those uses the interval.
                    if (TaltezoProductUtils.IsVMM(Product) || TaltezoProductUtils.IsHMS(Product))
                    {
                        newPortSetup = VmsAnalogPortSetup.Create(_analogProperties.Channel.Value, _analogProperties.Interval.Value, _analogProperties.Min.Value, _analogProperties.Max.Value, _analogProperties.ValueType.Value);
                    }
                    else if (_analogProperties.AnalogType.Value == AnalogPortType.xfunction)
                    {
                        newPortSetup = SeapathAnalogPortSetup.CreateFunctionSetup(_analogProperties.Channel.Value, _analogProperties.Gain.Value, _analogProperties.Offset.Value, _analogProperties.ValueType.Value);
                    }
                    else
                    {
                        newPortSetup = SeapathAnalogPortSetup.CreateMinMaxSetup(_analogProperties.Channel.Value, _analogProperties.Min.Value, _analogProperties.Max.Value, _analogProperties.ValueType.Value);
                    }

                    // All seven dirty flags are reset after any analog build, including fields the
                    // chosen branch did not read, so none of them still counts as changed
                    // afterwards.
                    _analogProperties.Channel.ResetDirtyFlag();
                    _analogProperties.Interval.ResetDirtyFlag();
                    _analogProperties.Gain.ResetDirtyFlag();
                    _analogProperties.Min.ResetDirtyFlag();
                    _analogProperties.Offset.ResetDirtyFlag();
                    _analogProperties.Max.ResetDirtyFlag();
                    _analogProperties.ValueType.ResetDirtyFlag();
                    break;
                default:
                    newPortSetup = oldPortSetup;
                    break;
            }

            return newPortSetup;
        }

        #endregion


    }
}
