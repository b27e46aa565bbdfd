/*
 * Fills the configuration details panel for the interface selected in the communication view.
 * InitializeDetailProperties branches on the runtime type of the selected properties object, and
 * each branch prepares one reusable detail control. Each branch first detaches the view's handlers
 * from the control and localizes it. It then raises request events whose argument objects are
 * filled with format lists, data sources or interface collections, and copies the model's values
 * into the control's InitialValue fields. The control is added to pnlConfiguration only while the
 * details group is expanded, and the handlers are attached again at the end.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Enums;
using Taltezo.ClientConfiguration.Language;
using Taltezo.ClientConfiguration.Windowed.Model.Command;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Nmea;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class CommunicationView : BaseView, ICommunicationView
    {
        /// <summary>
        /// Chooses a detail control by testing the argument's type in a fixed order. An object
        /// implementing ITelegramInProperties takes the first branch even if it also matches a
        /// later type. A null argument matches no `is` test, so only the unload step runs. The
        /// parameter hides the view's SelectedInterface member inside this method.
        /// </summary>
        protected virtual void InitializeDetailProperties(SharedProperties SelectedInterface)
        {
            // Runs before any type test, so it happens even when no branch matches.
            UnloadDetailPropertiesControls();

            if (SelectedInterface is ITelegramInProperties)
            {
                ITelegramInProperties telegram = (ITelegramInProperties)SelectedInterface;

                // Removing the handler before loading values, and adding it back last, keeps it
                // attached at most once after repeated selections. It also means change events
                // raised during loading reach no handler of this view.
                _telegramInControl.ConfigurationChanged -= OnConfigurationChanged;

                LocalizePropertiesControl(_telegramInControl);

                // Gyro and DP get their format lists and checksum rules here. An
                // ITelegramInProperties that is neither gets only the common telegram fields set
                // below.
                if (SelectedInterface is GyroProperties)
                {
                    GyroProperties gyroInProperties = SelectedInterface as GyroProperties;
                    // The listener fills FormatList on these args; the list is read back right
                    // after the call returns.
                    FormatCollectionRequestEventArgs formatArgs = new FormatCollectionRequestEventArgs(PropertyType.GyroIn, gyroInProperties);
                    OnFormatCollectionRequested(formatArgs);

                    _telegramInControl.CheckSumTest = GyroProperties.GyroFormatSupportsChecksumRequired;
                    _telegramInControl.FormatDataSource = formatArgs.FormatList;
                    _telegramInControl.Format.InitialValue = GyroProperties.GyroFormatToString(gyroInProperties.Format.Value);
                    _telegramInControl.FixedHeading.InitialValue = gyroInProperties.FixedHeading.Value;
                    _telegramInControl.GgaVtgInterval.InitialValue = gyroInProperties.NmeaInterval.Value;
                    // The GGA/VTG interval row is shown for gyro input only; the DP branch hides
                    // it.
                    _telegramInControl.ShowGgaVtgInterval = true;
                }
                else if (SelectedInterface is DpProperties)
                {
                    DpProperties dpInProperties = SelectedInterface as DpProperties;
                    FormatCollectionRequestEventArgs formatArgs = new FormatCollectionRequestEventArgs(PropertyType.SensorIn, dpInProperties);
                    OnFormatCollectionRequested(formatArgs);

                    _telegramInControl.CheckSumTest = DpProperties.DpFormatSupportsChecksumRequired;
                    _telegramInControl.FormatDataSource = formatArgs.FormatList;
                    _telegramInControl.Format.InitialValue = DpProperties.DpFormatToString(dpInProperties.Format);
                    _telegramInControl.ShowGgaVtgInterval = false;
                    _telegramInControl.IgnoreDpTarget.InitialValue = telegram.IgnoreDpTarget.Value;

                    // DP input also loads the telegram-out details, using the same properties
                    // object as the source.
                    InitializeTelegramOutDetails(dpInProperties);
                }

                _telegramInControl.Timeout.InitialValue = telegram.Timeout.Value;
                _telegramInControl.Interval.InitialValue = telegram.ExtInterval.Value;
                _telegramInControl.Priority.InitialValue = telegram.Priority.Value;
                _telegramInControl.PriorityAvailable = telegram.PriorityAvailable;
                // Priority may be available but is still hidden when the product is Seapath.
                _telegramInControl.PriorityVisible = !TaltezoProductUtils.IsSeapath(Product);
                _telegramInControl.CheckSumRequired.InitialValue = telegram.CheckSumRequired.Value;

                _telegramInControl.Visible = true;
                // An interface that IsInvalid reports as invalid is still shown, but disabled, so
                // its values can be seen but not edited.
                _telegramInControl.Enabled = !IsInvalid(SelectedInterface);

                // With the group collapsed, the control is fully configured but not placed in the
                // panel.
                if (_configurationDetails.grpConfigurationDetails.Expanded)
                {
                    pnlConfiguration.Controls.Add(_telegramInControl);
                }
                _telegramInControl.ConfigurationChanged += new System.EventHandler(OnConfigurationChanged);

            }
            else if (SelectedInterface is TelegramOutProperties)
            {
                TelegramOutProperties telegramOut = (TelegramOutProperties)SelectedInterface;
                InitializeTelegramOutDetails(telegramOut);
            }
            else if (SelectedInterface is DgnssProperties)
            {
                InitializeDgnssDetailProperties(SelectedInterface as DgnssProperties);
            }
            else if (SelectedInterface is SeapathAnalogProperties)
            {
                SeapathAnalogProperties analogOut = SelectedInterface as SeapathAnalogProperties;

                _seapathAnalogControl.ConfigurationChanged -= OnConfigurationChanged;

                LocalizePropertiesControl(_seapathAnalogControl);

                // Two separate requests are raised here: one fills the output format list and the
                // other fills the list of monitoring points.
                FormatCollectionRequestEventArgs formatArgs = new FormatCollectionRequestEventArgs(PropertyType.AnalogOut, analogOut);
                OnFormatCollectionRequested(formatArgs);

                MonitoringPointCollectionRequestEventArgs monitoringPointArgs = new MonitoringPointCollectionRequestEventArgs(analogOut);
                OnMonitoringPointCollectionRequest(monitoringPointArgs);

                _seapathAnalogControl.MeasurementPointDataSource = monitoringPointArgs.MonitoringPoints;
                _seapathAnalogControl.OutputDataSource = formatArgs.FormatList;

                // Both values are loaded after their data sources have been assigned on the lines
                // above.
                _seapathAnalogControl.MeasurementPoint.InitialValue = analogOut.MeasurementPoint;
                _seapathAnalogControl.Variable.InitialValue = analogOut.Variable;

                _seapathAnalogControl.Visible = true;
                _seapathAnalogControl.Enabled = !IsInvalid(SelectedInterface);

                if (_configurationDetails.grpConfigurationDetails.Expanded)
                {
                    pnlConfiguration.Controls.Add(_seapathAnalogControl);
                }
                _seapathAnalogControl.ConfigurationChanged += new System.EventHandler(OnConfigurationChanged);
            }
            else if (SelectedInterface is NmeaProperties)
            {
                InitializeNmeaProperties(SelectedInterface);
            }
            else if (SelectedInterface is MotionProperties)
            {
                InitializeMotionProperties(SelectedInterface);
            }
            else if (SelectedInterface is RadioLinkProperties)
            {
                // Both the configuration handler and the link-type handler are detached here and
                // attached again at the end of the success branch.
                _radioLinkControl.ConfigurationChanged -= OnConfigurationChanged;
                _radioLinkControl.LinkTypeChanged -= OnRadioLinkTypeChanged;

                RadioLinkProperties properties = (RadioLinkProperties)SelectedInterface;

                LocalizePropertiesControl(_radioLinkControl);

                DataSourceRequestEventArgs args = new DataSourceRequestEventArgs(properties, DataSourceType.RadioLink);
                OnDataSourceRequest(args);

                // The listener must report the radio link type enum as the data source type.
                // Otherwise an ArgumentException is thrown, leaving the control with its handlers
                // removed and out of the panel.
                if (args.DataSourceType != typeof(RadioLinkProperties.ERadioLinkType))
                {
                    throw new System.ArgumentException("Data source has the wrong type");
                }
                else
                {
                    _radioLinkControl.Visible = true;
                    _radioLinkControl.Enabled = !IsInvalid(SelectedInterface);

                    _radioLinkControl.InterfaceName.InitialValue = properties.Name.Value;
                    _radioLinkControl.Timeout.InitialValue = properties.TimeOut.Value;
                    // The timeout field appears only for the Seadiff product; frequency editing
                    // depends on a product rule in RadioLinkProperties.
                    _radioLinkControl.ShowTimeout = TaltezoProductUtils.IsSeadiff(Product);
                    _radioLinkControl.CanChangeFrequency = RadioLinkProperties.UserCanChangeFrequency(Product);
                    _radioLinkControl.TypeDataSource = args.DataSource;
                    _radioLinkControl.Frequency.InitialValue = properties.Frequency.Value;
                    _radioLinkControl.Type.InitialValue = properties.Type.Value;

                    if (_configurationDetails.grpConfigurationDetails.Expanded)
                    {
                        pnlConfiguration.Controls.Add(_radioLinkControl);
                    }
                    _radioLinkControl.ConfigurationChanged += new System.EventHandler(OnConfigurationChanged);
                    _radioLinkControl.LinkTypeChanged += new System.EventHandler(OnRadioLinkTypeChanged);
                }
            }
            else if (SelectedInterface is PropSensorProperties)
            {
                // Remove possible observers
                _propSensorControl.ConfigurationChanged -= OnConfigurationChanged;
                // The sensor-type handler is removed along with the configuration handler, so
                // neither fires while the sensor list and type name are assigned.
                _propSensorControl.SensorTypeChanged -= OnPropSensorTypeChanged;

                PropSensorProperties properties = (PropSensorProperties)SelectedInterface;
                DataSourceRequestEventArgs args = new DataSourceRequestEventArgs(properties, DataSourceType.ProprietarySensor);
                OnDataSourceRequest(args);

                // This branch sets only the data source and the type name. It does not localize
                // the control or change its Visible or Enabled state.
                _propSensorControl.SensorDataSource = args.DataSource;
                _propSensorControl.SensorTypeName = properties.SensorTypeName;

                if (_configurationDetails.grpConfigurationDetails.Expanded)
                {
                    pnlConfiguration.Controls.Add(_propSensorControl);
                }

                _propSensorControl.ConfigurationChanged += new System.EventHandler(OnConfigurationChanged);
                _propSensorControl.SensorTypeChanged += OnPropSensorTypeChanged;
            }
        }

        /// <summary>
        /// Forwards a sensor type change as a configuration change only while the view's current
        /// selection is still a PropSensorProperties. Events that arrive after the selection has
        /// moved to another type are ignored.
        /// </summary>
        private void OnPropSensorTypeChanged(object sender, PropSensorTypeChangedEventArgs e)
        {
            if (SelectedInterface is PropSensorProperties)
            {
                OnConfigurationChanged(sender, e);
            }
        }

        /// <summary>
        /// Loads the DGNSS control and, when the properties carry a radio, the DGPS464 control
        /// below it. All five DGNSS handlers are detached first and attached again only after both
        /// controls have been loaded.
        /// </summary>
        private void InitializeDgnssDetailProperties(DgnssProperties dgnssProperties)
        {
            _dgnssControl.ConfigurationChanged -= OnConfigurationChanged;
            _dgnssControl.SupplierChanged -= OnDgnssSupplierChanged;
            _dgnssControl.InterfaceChanged -= OnDgnssInterfaceChanged;
            _dgnssControl.FormatChanged -= OnDgnssFormatChanged;
            _dgnssControl.HeightChanged -= OnControlHeightChanged;

            LocalizePropertiesControl(_dgnssControl);

            DataSourceRequestEventArgs args = new DataSourceRequestEventArgs(dgnssProperties, DataSourceType.DgnssSource);
            OnDataSourceRequest(args);

            // The same type check as for radio links: a source type other than the DGNSS source
            // enum throws before anything is made visible.
            if (args.DataSourceType != typeof(DgnssProperties.EDGNSSSource))
            {
                throw new System.ArgumentException("Data source has the wrong type");
            }
            else
            {
                _dgnssControl.Visible = true;
                // Uses the view's SelectedInterface member, not the dgnssProperties argument, to
                // decide whether the control is enabled.
                _dgnssControl.Enabled = !IsInvalid(SelectedInterface);

                _dgnssControl.InterfaceName.InitialValue = dgnssProperties.Name.Value;
                _dgnssControl.SupplierDataSource = _dgnssRtcmSuppliers;
                _dgnssControl.Supplier.InitialValue = dgnssProperties.Supplier.Value;
                _dgnssControl.AntennaDataSource = _dgnssAntennas;
                _dgnssControl.AntennaID.InitialValue = dgnssProperties.AntennaID.Value;
                _dgnssControl.Timeout.InitialValue = dgnssProperties.Timeout.Value;
                _dgnssControl.SourceDataSource = args.DataSource;
                _dgnssControl.Source.InitialValue = dgnssProperties.Source.Value;
                _dgnssControl.Formats.InitialValue = dgnssProperties.Formats.Value;
                _dgnssControl.GgaInterval.InitialValue = dgnssProperties.GgaInterval.Value;
                // The GGA interval row depends on the selected formats. SupportsGgaInterval
                // decides this from the same Formats value that was just loaded.
                _dgnssControl.ShowGgaInterval = DgnssProperties.SupportsGgaInterval(dgnssProperties.Formats.Value);
                // The antenna selector needs a non-Seapath product and more than one antenna. For
                // example, with one entry in _dgnssAntennas it stays hidden even for other
                // products.
                _dgnssControl.ShowAntenna = !TaltezoProductUtils.IsSeapath(Product) && (_dgnssAntennas.Count > 1);

                if (_configurationDetails.grpConfigurationDetails.Expanded)
                {
                    pnlConfiguration.Controls.Add(_dgnssControl);
                }

                // Add DPG464 control if it is available
                if (dgnssProperties.Radio != null)
                {
                    Dgps464Properties radio = dgnssProperties.Radio;

                    _dgps464Control.ConfigurationChanged -= OnConfigurationChanged;
                    _dgps464Control.InterfaceTypeChanged -= OnDgps464SelectedTypeChanged;
                    _dgps464Control.InvalidSerialPortClick -= OnDgps464InvalidSerialPortChange;
                    _dgps464Control.PortSetupChanged -= OnDgps464InterfaceListDataChanged;
                    _dgps464Control.DescriptionChanged -= OnDgps464InterfaceListDataChanged;

                    // Places the radio control just under the DGNSS control, indented 5 pixels
                    // past the view's left margin. For example, with Margin.Left at 3 and the
                    // DGNSS control's bottom at 200, its location is (8, 200).
                    _dgps464Control.Location = new System.Drawing.Point(Margin.Left + 5, _dgnssControl.Bottom);
                    // Visibility follows the DGNSS control's current Source value, so the radio
                    // control is shown only when DGPS464 is the selected source.
                    _dgps464Control.Visible = (_dgnssControl.Source.Value == DgnssProperties.EDGNSSSource.DGPS464);

                    AvaliableIOTypesRequestEventArgs ioeventArgs = new AvaliableIOTypesRequestEventArgs(radio);
                    OnAvaliableIOTypesRequest(ioeventArgs);

                    // The radio's interface type is derived from radio.Type. It decides which port
                    // setup value is loaded below.
                    InterfaceType ioDGPS464Type = Dgps464Properties.FindDgps464RadioInterfaceType(radio.Type);

                    _dgps464Control.TypeSource = ioeventArgs.IoTypesDictionary;
                    _dgps464Control.Type.InitialValue = ioDGPS464Type;
                    _dgps464Control.Description.InitialValue = radio.Description.Value;
                    _dgps464Control.CableID.InitialValue = radio.CableID.Value;

                    // The interface collection is requested for every interface type, but only the
                    // serial branch uses it.
                    InterfaceCollectionRequestEventArgs collectionArgs = new InterfaceCollectionRequestEventArgs(ioDGPS464Type, radio);
                    OnInterfaceCollectionRequested(collectionArgs);
                    if (ioDGPS464Type == InterfaceType.Serial)
                    {
                        // The serial case needs PortSetup to hold a SerialPortSetup. Otherwise
                        // `as` yields null, and reading SerialPortKey on the next line but one
                        // throws.
                        SerialPortSetup setup = radio.PortSetup.Value as SerialPortSetup;
                        _dgps464Control.SerialPortDataSource = collectionArgs.InterfaceCollection;
                        _dgps464Control.PortSetup.InitialValue = setup.SerialPortKey.PortName;
                    }
                    else if (ioDGPS464Type == InterfaceType.Ethernet)
                    {
                        // The Ethernet case likewise needs a UdpPortSetup. The port setup field
                        // then shows the remote IP instead of a port name.
                        var udpPorts = radio.PortSetup.Value as UdpPortSetup;
                        _dgps464Control.PortSetup.InitialValue = udpPorts.RemoteIp;
                    }
                    else
                    {
                        // For any other interface type there is no port value to show, so the port
                        // setup part of the control is hidden.
                        _dgps464Control.HidePortSetupControl();
                    }

                    if (_configurationDetails.grpConfigurationDetails.Expanded)
                    {
                        pnlConfiguration.Controls.Add(_dgps464Control);
                    }
                    // The radio control's five handlers are attached again only after all of its
                    // values have been loaded. Both PortSetupChanged and DescriptionChanged go to
                    // the same interface-list handler.
                    _dgps464Control.ConfigurationChanged += OnConfigurationChanged;
                    _dgps464Control.InvalidSerialPortClick += OnDgps464InvalidSerialPortChange;
                    _dgps464Control.PortSetupChanged += OnDgps464InterfaceListDataChanged;
                    _dgps464Control.DescriptionChanged += OnDgps464InterfaceListDataChanged;
                    _dgps464Control.InterfaceTypeChanged += OnDgps464SelectedTypeChanged;
                }
                else if (pnlConfiguration.Controls.Contains(_dgps464Control))
                {
                    // If we don't have a DGPS464 device connected anymore, remove dgps464 controller from view.
                    pnlConfiguration.Controls.Remove(_dgps464Control);
                }

                // The DGNSS handlers are attached after the radio block, so they stay detached
                // while the radio control is being set up too. HeightChanged is routed to
                // OnControlHeightChanged.
                _dgnssControl.ConfigurationChanged += OnConfigurationChanged;
                _dgnssControl.SupplierChanged += OnDgnssSupplierChanged;
                _dgnssControl.InterfaceChanged += OnDgnssInterfaceChanged;
                _dgnssControl.FormatChanged += OnDgnssFormatChanged;
                _dgnssControl.HeightChanged += OnControlHeightChanged;
            }
        }


        /// <summary>
        /// Raises two data source requests, one for the NMEA type filter and one for the XDR name
        /// filter. Each filter is loaded only when the listener reports the matching element type.
        /// </summary>
        private void InitializeNmeaProperties(SharedProperties SelectedInterface)
        {
            _nmeaControl.ConfigurationChanged -= OnConfigurationChanged;

            NmeaProperties properties = (NmeaProperties)SelectedInterface;

            LocalizePropertiesControl(_nmeaControl);

            DataSourceRequestEventArgs nmeaTypeArgs = new DataSourceRequestEventArgs(properties, DataSourceType.NmeaFilter);
            OnDataSourceRequest(nmeaTypeArgs);
            DataSourceRequestEventArgs xdrNameArgs = new DataSourceRequestEventArgs(properties, DataSourceType.XdrFilter);
            OnDataSourceRequest(xdrNameArgs);

            // When the reported type is not NmeaType, the filter is disabled and its previous data
            // source and selection are left as they were.
            if (nmeaTypeArgs.DataSourceType == typeof(NmeaType))
            {
                _nmeaControl.NmeaFilterDataSource = nmeaTypeArgs.DataSource;
                _nmeaControl.NmeaFilter = properties.NmeaFilter;
                _nmeaControl.NmeaFilterEnabled = true;
            }
            else
            {
                _nmeaControl.NmeaFilterEnabled = false;
            }

            // Only the failing case writes XdrFilterEnabled; when the type matches, the enabled
            // state is left unchanged.
            if (xdrNameArgs.DataSourceType == typeof(XdrName))
            {
                _nmeaControl.XdrFilterDataSource = xdrNameArgs.DataSource;
                _nmeaControl.XdrFilter = properties.XdrFilter;
            }
            else
            {
                _nmeaControl.XdrFilterEnabled = false;
            }

            _nmeaControl.NavPriority.InitialValue = properties.NavPriority.Value;
            _nmeaControl.MeteoPriority.InitialValue = properties.MeteoPriority.Value;
            _nmeaControl.TimePriority.InitialValue = properties.TimePriority.Value;
            // Direction is assigned directly from the properties rather than through an
            // InitialValue field.
            _nmeaControl.Direction = properties.Direction;

            _nmeaControl.Enabled = !IsInvalid(SelectedInterface);
            _nmeaControl.Visible = true;

            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
                pnlConfiguration.Controls.Add(_nmeaControl);
            }

            _nmeaControl.ConfigurationChanged += OnConfigurationChanged;
        }


        /// <summary>
        /// Calls the unload step itself. When reached through InitializeDetailProperties, the panel
        /// has therefore been unloaded twice before the motion control is added.
        /// </summary>
        private void InitializeMotionProperties(SharedProperties SelectedInterface)
        {
            UnloadDetailPropertiesControls();

            _motionControl.ConfigurationChanged -= OnConfigurationChanged;

            MotionProperties properties = (MotionProperties)SelectedInterface;

            LocalizePropertiesControl(_motionControl);

            DataSourceRequestEventArgs args = new DataSourceRequestEventArgs(properties, DataSourceType.DataFormat);
            OnDataSourceRequest(args);

            // If the listener reports another data format type, the control keeps whatever data
            // format list it had before.
            if (args.DataSourceType == typeof(MotionDataFormatType))
            {
                _motionControl.DataFormatDataSource = args.DataSource;
            }

            // Timeouts, data format and CRC setting are assigned as plain properties. Only the two
            // priorities go through InitialValue fields.
            _motionControl.ReadTimeout = properties.ReadTimeOut;
            _motionControl.DataTimeOut = properties.DataTimeout;
            _motionControl.DataFormat = properties.MotionDataFormat;
            _motionControl.IgnoreCRC = properties.IgnoreCRC;
            _motionControl.NavPriority.InitialValue = properties.NavPriority.Value;
            _motionControl.TimePriority.InitialValue = properties.TimePriority.Value;
            _motionControl.Direction = properties.Direction;

            _motionControl.Enabled = !IsInvalid(SelectedInterface);
            _motionControl.Visible = true;

            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
                pnlConfiguration.Controls.Add(_motionControl);
            }

            // Re-attached last, so the handler is not invoked for any change event raised while
            // the values above were loaded.
            _motionControl.ConfigurationChanged += OnConfigurationChanged;
        }

    }
}
