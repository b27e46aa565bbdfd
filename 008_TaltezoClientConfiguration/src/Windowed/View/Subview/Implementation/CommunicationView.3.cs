/*
 * Raises this view's events, reacts to edits in the per-type property panels, and copies the
 * edited panel values onto the interface object selected in the input/output list. The main path
 * is OnConfigurationChanged. It takes the selected row's Tag as a SharedProperties and copies each
 * dirty control value onto it, clearing that control's dirty flag. It then rebuilds the port setup
 * when the direction changed or HasPortSetupChanged reports an edit, refreshes the row and raises
 * InterfaceChanged. Handlers for invalid port or network-interface choices pass the affected
 * object in a SharedPropertiesCancelEventArgs, and only when no subscriber cancels do they reload
 * the configuration panel and rerun that update. IoListExpand and AdjustConfigurationPanelHeight
 * stack the list group, the configuration panel and the conflict panel vertically, and OnResize
 * reruns that layout with the stored expand state.
 */
using System;
using System.Windows.Forms;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.HmiLib.Network;
using CaldeviaApplicationFW.Core;
using Taltezo.ClientConfiguration.Windowed;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class CommunicationView : BaseView, Taltezo.ClientConfiguration.Windowed.View.Subview.Interface.ICommunicationView, ISubView
    {
        #region Events

        /// <summary>
        /// Raises InterfaceChanged with this view as sender, skipping the call when no handler is
        /// attached; OnConfigurationChanged calls it once the selected interface object has been
        /// updated and its row refreshed.
        /// </summary>
        private void OnInterfaceChanged(InterfaceChangedEventArgs e)
        {
            if (InterfaceChanged != null)
            {
                InterfaceChanged(this, e);
            }
        }

        /// <summary>
        /// Raises InterfaceValidationRequest with this view as sender, and only when at least one
        /// handler is attached.
        /// </summary>
        private void OnInterfaceValidationRequest(InterfaceValidationRequestEventArgs e)
        {
            if (InterfaceValidationRequest != null)
            {
                InterfaceValidationRequest(this, e);
            }
        }

        /// <summary>
        /// Raises RequestPortSetupTranslation with this view as sender, using the same null check
        /// so an unsubscribed event is a no-op.
        /// </summary>
        private void OnRequestPortSetupTranslation(RequestPortSetupTranslationEventArgs e)
        {
            if (RequestPortSetupTranslation != null)
            {
                RequestPortSetupTranslation(this, e);
            }
        }

        /// <summary>
        /// The changed analog min/max type is first committed to the selected interface through
        /// OnConfigurationChanged, and only then is the detail panel rebuilt from that interface,
        /// so the rebuild shows the value just stored; in the reverse order the panel would be
        /// redrawn from the old value.
        /// </summary>
        private void OnAnalogMinMaxTypeChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(sender, e);
            InitializeDetailProperties(SelectedInterface);
        }

        /// <summary>
        /// Handles a port choice that the serial panel reports as invalid. Nothing happens unless
        /// InvalidInterfaceChange has a handler. The handler gets the selected interface in a
        /// cancellable argument. If it does not cancel, the configuration panel is reloaded from
        /// that interface, the electrical setting is rechecked against the serial panel's port, and
        /// the result is committed through OnConfigurationChanged.
        /// </summary>
        private void OnSerialPropertiesInvalidPortChange(object sender, EventArgs e)
        {
            if (InvalidInterfaceChange != null)
            {
                SharedProperties p = SelectedInterface;
                SharedPropertiesCancelEventArgs args = new SharedPropertiesCancelEventArgs(p);
                InvalidInterfaceChange(this, args);
                if (!args.Cancel)
                {
                    InitializeConfigurationDetails(p);

                    // The port is read from the serial panel after the reload above, so the
                    // electrical check below works on whatever port the panel holds at that point.
                    SerialPortChangedEventArgs spArgs = new SerialPortChangedEventArgs(_serialProperties.Port.Value);

                    // The original sender is passed on, and OnSerialPropertiesPortChanged only
                    // acts when the sender is a SerialProperties, so the electrical check runs
                    // only when this event came from a serial panel.
                    OnSerialPropertiesPortChanged(sender, spArgs);
                    OnConfigurationChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Redraws the list row of the radio carried in the event arguments, keeping the list in
        /// step with edits made in the DGPS464 panel.
        /// </summary>
        private void OnDgps464RadioUpdated(object sender, Dgps464RadioEventArgs e)
        {
            PopulateListRow(e.Radio);
        }

        /// <summary>
        /// Refreshes the list row of the radio that belongs to the selected DGNSS interface; when
        /// the selection is not a DgnssProperties the cast yields null and nothing is redrawn.
        /// </summary>
        private void OnDgps464InterfaceListDataChanged(object sender, EventArgs e)
        {
            DgnssProperties dgnss = SelectedInterface as DgnssProperties;
            if (dgnss != null) // We may not have a dgnss selected when the interface types list has been updated
            {
                PopulateListRow(dgnss.Radio);
            }
        }

        /// <summary>
        /// Follows the same cancel-then-reload pattern as the serial handler, but the cancellable
        /// argument carries the Radio of the selected DGNSS interface rather than the interface
        /// itself. The panel is reloaded from that radio, and no electrical check follows before
        /// the change is committed.
        /// </summary>
        private void OnDgps464InvalidSerialPortChange(object sender, EventArgs e)
        {
            if (InvalidInterfaceChange != null)
            {
                SharedProperties p = (SelectedInterface as DgnssProperties).Radio;
                SharedPropertiesCancelEventArgs args = new SharedPropertiesCancelEventArgs(p);
                InvalidInterfaceChange(this, args);
                if (!args.Cancel)
                {
                    InitializeConfigurationDetails(p);

                    OnConfigurationChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Method container to handle event of changed port setup in either serial or ethernet interface
        /// </summary>
        /// <param name="sender">SerialProperties or EthernetProperties</param>
        /// <param name="e">Port info about the change</param>
        private void OnSerialPropertiesPortChanged(object sender, SerialPortChangedEventArgs e)
        {
            // The sender is tested with as, so an EthernetProperties sender leaves sp null and the
            // method returns without changing anything.
            SerialProperties sp = sender as SerialProperties;

            if (sp != null)
            {
                bool enabled = false;
                // CheckElectricSetting receives the new port and the current electrical value and
                // returns the electrical value to store, reporting through enabled whether the
                // electric selector stays editable; both results are written back to the panel
                // together.
                SerialPortSetup.EElectricalInterface check = CheckElectricSetting(e.SerialPort, sp.Electric.Value, out enabled);
                sp.Electric.Value = check;
                sp.EnableElectric = enabled;
            }
        }

        /// <summary>
        /// The base resize runs first so the client size is current. The layout is then redone with
        /// the remembered expand state, and the list group is stretched to the right edge; for
        /// example, a client width of 800 and a group Left of 12 give a width of 788.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.IoListExpand(this._ioListCurrExpanded);

            this.grpInputOutputList.Width = this.ClientSize.Width - this.grpInputOutputList.Left;
        }

        /// <summary>
        /// Lets a subscriber to AdvancedNetworkInterfaceRequest work on the selected interface's
        /// network interface through a cancellable argument. Unless it cancels, the panel is
        /// reloaded from that interface and the result is committed; with no subscriber nothing
        /// happens.
        /// </summary>
        private void OnEthernetAdvancedNetworkInterfaceClick(object sender, EventArgs e)
        {
            if (AdvancedNetworkInterfaceRequest != null)
            {
                SharedProperties p = SelectedInterface;
                SharedPropertiesCancelEventArgs args = new SharedPropertiesCancelEventArgs(p);
                AdvancedNetworkInterfaceRequest(this, args);
                if (!args.Cancel)
                {
                    InitializeConfigurationDetails(p);
                    OnConfigurationChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Raised when the ethernet panel reports an invalid network interface. The selected
        /// interface goes through InvalidConfigurationChange, and only an uncancelled result is
        /// reloaded into the panel and committed.
        /// </summary>
        private void OnEthernetInvalidNetworkInterfaceChange(object sender, EventArgs e)
        {
            if (InvalidConfigurationChange != null)
            {
                SharedProperties p = SelectedInterface;
                SharedPropertiesCancelEventArgs args = new SharedPropertiesCancelEventArgs(p);
                InvalidConfigurationChange(this, args);
                if (!args.Cancel)
                {
                    InitializeConfigurationDetails(p);
                    OnConfigurationChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Rebuilds the ethernet panel after its transfer type changes. It takes the UDP port setup
        /// of the selected interface, or the one held in the panel's Tag when that is set. It then
        /// asks for the Ethernet interfaces that apply to this interface, offers them as the local
        /// interface choices, fills the panel from the setup and finally moves the panel to a valid
        /// network interface.
        /// </summary>
        private void OnNetworkTypeChanged(object sender, EthernetTransferTypeChangedEventArgs e)
        {
            EthernetProperties ep = sender as EthernetProperties;

            if (ep != null)
            {
                SharedProperties p = this.SelectedInterface;

                UdpPortSetup netSetup = p.PortSetup.Value as UdpPortSetup;
                if (ep.Tag != null) // This is a way to determine if the sender is inside change recreation caused by a type chqange
                {
                    // A Tag holding anything other than a UdpPortSetup makes netSetup null, and
                    // the rebuild below is skipped.
                    netSetup = ep.Tag as UdpPortSetup;
                }

                if (p != null && netSetup != null)
                {
                    // request.InterfaceCollection is read back after
                    // OnInterfaceCollectionRequested returns, so the local interface list comes
                    // from whatever filled in the request during that call.
                    InterfaceCollectionRequestEventArgs request = new InterfaceCollectionRequestEventArgs(InterfaceType.Ethernet, p);

                    OnInterfaceCollectionRequested(request);

                    ep.LocalInterfaceDataSource = ConstructInterfaceList(request.InterfaceCollection);

                    ParseEthernetProperties(ep, p.Direction, netSetup);

                    // This runs last so the network interface is picked from the data source
                    // assigned just above.
                    ep.ChangeToValidNetworkInterface();
                }
            }
        }

        #endregion
        //===========================================================

        #region Convenient methods to be added to other applicable classes, or keep it here at the moment
        //===========================================================
        protected virtual bool HasPortSetupChanged
        {
            // Reports whether any panel field that makes up a port setup has been edited. A dirty
            // Type counts for every interface type. Otherwise only the fields of the type now
            // chosen in the panel are checked, and any other type returns false.
            get
            {
                if (_configurationDetails.Type.IsDirty)
                {
                    return true;
                }

                // The switch uses the panel's current type value, so the fields checked are those
                // of the newly shown type; a switch from Serial to Ethernet has already returned
                // true through the dirty Type check above.
                switch (_configurationDetails.Type.Value)
                {
                    case InterfaceType.Serial:
                        if (_serialProperties.Port.IsDirty ||
                            _serialProperties.BaudRate.IsDirty ||
                            _serialProperties.Parity.IsDirty ||
                            _serialProperties.Electric.IsDirty ||
                            _serialProperties.DataBits.IsDirty ||
                            _serialProperties.StopBits.IsDirty)
                        {
                            return true;
                        }
                        break;

                    case InterfaceType.Ethernet:
                        if (_ethernetProperties.IpAddress.IsDirty ||
                            _ethernetProperties.LocalInterface.IsDirty ||
                            _ethernetProperties.LocalPort.IsDirty ||
                            _ethernetProperties.RemotePort.IsDirty ||
                            _ethernetProperties.Type.IsDirty)
                        {
                            return true;
                        }
                        break;

                    case InterfaceType.Analog:
                        if (_analogProperties.AnalogType.IsDirty)
                        {
                            return true;
                        }
                        if (_analogProperties.Channel.IsDirty ||
                            _analogProperties.Interval.IsDirty)
                        {
                            return true;
                        }
                        // Gain and Offset count only for an Out port, and Min, Max and ValueType
                        // only for an In port; for example, an In port with only Gain dirty yields
                        // false.
                        if (_analogProperties.AnalogType.Value == AnalogPortType.Out)
                        {
                            if (_analogProperties.Gain.IsDirty ||
                                _analogProperties.Offset.IsDirty)
                            {
                                return true;
                            }
                        }
                        else if (_analogProperties.AnalogType.Value == AnalogPortType.In)
                        {
                            if (_analogProperties.Min.IsDirty ||
                                _analogProperties.Max.IsDirty ||
                                _analogProperties.ValueType.IsDirty)
                            {
                                return true;
                            }
                        }
                        break;
                }
                return false;
            }
        }
       
        /// <summary>
        /// Updates the frequency value when the user changes the RL type
        /// </summary>
        private void OnRadioLinkTypeChanged(object sender, EventArgs e)
        {
            // Runs only when the selection is a radio link and the product allows the frequency to
            // be changed. ValidateFrequencyForType gets the link type and current frequency, and
            // the value it returns through initialValue is pushed into the radio link control.
            if (SelectedInterface is RadioLinkProperties && RadioLinkProperties.UserCanChangeFrequency(Product))
            {
                RadioLinkProperties rlProps = SelectedInterface as RadioLinkProperties;
                double initialValue;
                RadioLinkProperties.ValidateFrequencyForType(rlProps.Type.Value, rlProps.Frequency.Value, out initialValue);
                _radioLinkControl.UpdateFrequencyValue(initialValue);
            }          
        }

        /// <summary>
        /// Handles when the user changes input values in the configuration panel. Updates the selected specific interface object and the configuration panel.
        /// </summary>
        protected virtual void OnConfigurationChanged(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected; with several selected rows only the first
            // is updated.
            if (inputOutputList.interfaceList.SelectedItems.Count > 0)
            {
                ListViewItem selectedItem = inputOutputList.interfaceList.SelectedItems[0];

                SharedProperties t = selectedItem.Tag as SharedProperties;

                // The direction is captured before any updates, so the port setup rebuild further
                // down can tell whether the steps in between changed it.
                NetworkDirection direction = t.Direction;

                // The inputly changable telegram in properties will always be the same whatever the "base type"
                if (t is ITelegramInProperties)
                {
                    ITelegramInProperties it = t as ITelegramInProperties;

                    // Check the inputly changable telegram in properties
                    if (_telegramInControl.Timeout.IsDirty)
                    {
                        it.Timeout.Value = _telegramInControl.Timeout.Value;
                        _telegramInControl.Timeout.ResetDirtyFlag();
                    }

                    if (_telegramInControl.Interval.IsDirty)
                    {
                        it.ExtInterval.Value = _telegramInControl.Interval.Value;
                        _telegramInControl.Interval.ResetDirtyFlag();
                    }

                    if (_telegramInControl.Priority.IsDirty)
                    {
                        it.Priority.Value = _telegramInControl.Priority.Value;
                        _telegramInControl.Priority.ResetDirtyFlag();
                    }

                    if (_telegramInControl.CheckSumRequired.IsDirty)
                    {
                        it.CheckSumRequired.Value = _telegramInControl.CheckSumRequired.Value;
                        _telegramInControl.CheckSumRequired.ResetDirtyFlag();
                    }

                    if (_telegramInControl.IgnoreDpTarget.IsDirty)
                    {
                        it.IgnoreDpTarget.Value = _telegramInControl.IgnoreDpTarget.Value;
                        _telegramInControl.IgnoreDpTarget.ResetDirtyFlag();
                    }

                    // Check the Gyro or DP specific values
                    if (_telegramInControl.FixedHeading.IsDirty)
                    {
                        // The FixedHeading flag is reset for every telegram-in type, so an edit to
                        // this field is stored only on a GyroProperties.
                        if (t is GyroProperties)
                        {
                            GyroProperties gp = t as GyroProperties;
                            gp.FixedHeading.Value = _telegramInControl.FixedHeading.Value;
                        }

                        _telegramInControl.FixedHeading.ResetDirtyFlag();
                    }

                    if (_telegramInControl.GgaVtgInterval.IsDirty)
                    {
                        if (t is GyroProperties)
                        {
                            GyroProperties gp = t as GyroProperties;
                            gp.NmeaInterval.Value = _telegramInControl.GgaVtgInterval.Value;
                        }

                        _telegramInControl.GgaVtgInterval.ResetDirtyFlag();
                    }

                    if (_telegramInControl.Format.IsDirty)
                    {
                        if (t is GyroProperties)
                        {
                            GyroProperties gp = t as GyroProperties;
                            // The panel holds the format as text, and it is parsed into the format
                            // type of the gyro or DP object.
                            gp.Format.Value = GyroProperties.ParseGyroFormatFromString(_telegramInControl.Format.Value);
                        }
                        else if (t is DpProperties)
                        {
                            DpProperties d = t as DpProperties;
                            d.Format = DpProperties.ParseDpFormatFromString(_telegramInControl.Format.Value);
                        }

                        _telegramInControl.Format.ResetDirtyFlag();
                    }
                }

                // Check each "base type"'s changable values in specific objects
                if (t is GnssProperties)
                {
                    // There is no yet known specific properties to update for GNSS. Keep here for compliance
                }
                else if (t is DgnssProperties)
                {
                    DgnssProperties dgnssProps = t as DgnssProperties;

                    if (_dgnssControl.Formats.IsDirty)
                    {
                        dgnssProps.Formats.Value = _dgnssControl.Formats.Value;
                        _dgnssControl.Formats.ResetDirtyFlag();
                    }

                    if (_dgnssControl.InterfaceName.IsDirty)
                    {
                        dgnssProps.Name.Value = _dgnssControl.InterfaceName.Value;
                        _dgnssControl.InterfaceName.ResetDirtyFlag();
                    }

                    if (_dgnssControl.Supplier.IsDirty)
                    {
                        dgnssProps.Supplier.Value = _dgnssControl.Supplier.Value;
                        _dgnssControl.Supplier.ResetDirtyFlag();
                    }

                    if (_dgnssControl.AntennaID.IsDirty)
                    {
                        dgnssProps.AntennaID.Value = _dgnssControl.AntennaID.Value;
                        _dgnssControl.AntennaID.ResetDirtyFlag();
                    }

                    if (_dgnssControl.Timeout.IsDirty)
                    {
                        dgnssProps.Timeout.Value = _dgnssControl.Timeout.Value;
                        _dgnssControl.Timeout.ResetDirtyFlag();
                    }

                    if (_dgnssControl.GgaInterval.IsDirty)
                    {
                        dgnssProps.GgaInterval.Value = _dgnssControl.GgaInterval.Value;
                        _dgnssControl.GgaInterval.ResetDirtyFlag();
                    }

                    if (_dgnssControl.Source.IsDirty)
                    {
                        dgnssProps.Source.Value = _dgnssControl.Source.Value;
                        _dgnssControl.Source.ResetDirtyFlag();
                    }

                    // Radio fields are copied only when the DGNSS interface has a radio; otherwise
                    // the DGPS464 control's dirty flags stay set.
                    if (dgnssProps.Radio != null)
                    {
                        // The radio's IO type is stored before the port setup, so a setup that is
                        // dirty at the same time is built for the new type; a switch to Ethernet,
                        // for example, produces an Ethernet setup.
                        if (_dgps464Control.Type.IsDirty)
                        {
                            dgnssProps.Radio.IOType = _dgps464Control.Type.Value;
                            _dgps464Control.Type.ResetDirtyFlag();
                        }

                        if (_dgps464Control.PortSetup.IsDirty)
                        {
                            if (dgnssProps.Radio.IOType == InterfaceType.Serial)
                            {
                                dgnssProps.Radio.PortSetup.Value = this.CreateDgps464SerialPortSetup(this._dgps464Control.PortSetup.Value);
                            }
                            else if (dgnssProps.Radio.IOType == InterfaceType.Ethernet)
                            {
                                dgnssProps.Radio.PortSetup.Value = this.CreateDgps464EthernetPortSetup(this._dgps464Control.PortSetup.Value);
                            }
                            else
                            {
                                // For IO types other than Serial and Ethernet, the radio's
                                // existing setup is kept as an UndefinedPortSetup built from its
                                // config string.
                                dgnssProps.Radio.PortSetup.Value = new UndefinedPortSetup(dgnssProps.Radio.PortSetup.Value.ToConfigString());
                            }

                            _dgps464Control.PortSetup.ResetDirtyFlag();
                        }
                        if (_dgps464Control.Description.IsDirty)
                        {
                            dgnssProps.Radio.Description.Value = _dgps464Control.Description.Value;
                            _dgps464Control.Description.ResetDirtyFlag();
                        }
                        if (_dgps464Control.CableID.IsDirty)
                        {
                            dgnssProps.Radio.CableID.Value = _dgps464Control.CableID.Value;
                            _dgps464Control.CableID.ResetDirtyFlag();
                        }
                    }
                }
                else if (t is TelegramOutProperties)
                {
                    TelegramOutProperties to = t as TelegramOutProperties;
                    UpdateTelegramOutSpecificObject(to);
                }
                else if (t is SeapathAnalogProperties)
                {
                    SeapathAnalogProperties sa = t as SeapathAnalogProperties;

                    if (_seapathAnalogControl.MeasurementPoint.IsDirty)
                    {
                        sa.MeasurementPoint = _seapathAnalogControl.MeasurementPoint.Value;
                        _seapathAnalogControl.MeasurementPoint.ResetDirtyFlag();
                    }

                    if (_seapathAnalogControl.Variable.IsDirty)
                    {
                        sa.Variable = _seapathAnalogControl.Variable.Value;
                        _seapathAnalogControl.Variable.ResetDirtyFlag();
                    }
                }
                else if (t is NmeaProperties)
                {
                    NmeaProperties sa = t as NmeaProperties;

                    // NMEA filters and priorities are copied on every call without any dirty-flag
                    // check.
                    sa.NmeaFilter = this._nmeaControl.NmeaFilter;
                    sa.XdrFilter = this._nmeaControl.XdrFilter;
                    sa.NavPriority.Value = this._nmeaControl.NavPriority.Value;
                    sa.MeteoPriority.Value = this._nmeaControl.MeteoPriority.Value;
                    sa.TimePriority.Value = this._nmeaControl.TimePriority.Value;                 
                }
                else if (t is MotionProperties)
                {
                    MotionProperties mp = t as MotionProperties;

                    // Motion settings are likewise copied on every call, whether or not they were
                    // edited.
                    mp.DataTimeout = _motionControl.DataTimeOut;
                    mp.ReadTimeOut = _motionControl.ReadTimeout;
                    mp.MotionDataFormat = _motionControl.DataFormat;
                    mp.IgnoreCRC = _motionControl.IgnoreCRC;
                    mp.NavPriority.Value = _motionControl.NavPriority.Value;
                    mp.TimePriority.Value = _motionControl.TimePriority.Value;
                    
                }
                else if (t is RadioLinkProperties)
                {
                    RadioLinkProperties rl = t as RadioLinkProperties;

                    if (_radioLinkControl.Type.IsDirty)
                    {
                        rl.Type.Value = _radioLinkControl.Type.Value;
                        _radioLinkControl.Type.ResetDirtyFlag();
                    }
                    if (_radioLinkControl.Timeout.IsDirty)
                    {
                        rl.TimeOut.Value = _radioLinkControl.Timeout.Value;
                        _radioLinkControl.Timeout.ResetDirtyFlag();
                    }
                    if (_radioLinkControl.InterfaceName.IsDirty)
                    {
                        rl.Name.Value = _radioLinkControl.InterfaceName.Value;
                        _radioLinkControl.InterfaceName.ResetDirtyFlag();
                    }
                    if (_radioLinkControl.Frequency.IsDirty)
                    {
                        rl.Frequency.Value = _radioLinkControl.Frequency.Value;
                        _radioLinkControl.Frequency.ResetDirtyFlag();
                    }
                }
                else
                {
                    // Do nothing, because it it a set of telegram in predefined types, and they have no settings
                }

                // Check the base type independent values
                bool requireViewUpdateAfter = false;

                // CreatePortSetup receives the current setup and the panel's type and returns the
                // new setup. Through requireViewUpdateAfter it also reports whether the panel must
                // be reloaded afterwards.
                if (direction != t.Direction || HasPortSetupChanged)
                {
                    t.PortSetup.Value = CreatePortSetup(t.PortSetup.Value, this._configurationDetails.Type.Value, out requireViewUpdateAfter);
                }

                if (_configurationDetails.Description.IsDirty)
                {
                    t.Description.Value = _configurationDetails.Description.Value;
                    _configurationDetails.Description.ResetDirtyFlag();
                }

                // The interface name is assigned on every call, without a dirty-flag check.
                t.InterfaceName = _configurationDetails.Interface;

                // The Type flag is reset only after the port setup step, so HasPortSetupChanged
                // above still saw the type change; resetting it earlier would skip the rebuild on
                // a type switch.
                if (_configurationDetails.Type.IsDirty)
                {
                    t.IOType = _configurationDetails.Type.Value;
                    _configurationDetails.Type.ResetDirtyFlag();
                }

                if (_configurationDetails.CableID.IsDirty)
                {
                    t.CableID.Value = _configurationDetails.CableID.Value;
                    _configurationDetails.CableID.ResetDirtyFlag();
                }

                // SetDisabledRow and SetEnabledRow each return whether a reload is needed, and
                // their result is OR'd with the one from CreatePortSetup.
                if (t.IsDisabled)
                {
                    requireViewUpdateAfter |= SetDisabledRow(selectedItem);
                }
                else
                {
                    requireViewUpdateAfter |= SetEnabledRow(selectedItem);
                }

                // The row is refreshed and InterfaceChanged is raised before any panel reload, so
                // subscribers see the updated object first.
                RefreshListItem(t);

                OnInterfaceChanged(new InterfaceChangedEventArgs(t));

                // A reload of the configuration panel from t, followed by the ethernet interface
                // step, happens only when one of the steps above asked for it.
                if (requireViewUpdateAfter)
                {
                    InitializeConfigurationDetails(t);
                    UpdateViewAfterPortSetupRecreation(t);
                }
            }
        }

        /// <summary>
        /// Additional required view updates after a changed port setup is handled. 
        /// </summary>
        /// <param name="properties">The interface that has tha changed port setup - does not need to be the selected one</param>
        private void UpdateViewAfterPortSetupRecreation(ISharedProperties properties)
        {
            // Only ethernet interfaces need a follow-up step: the ethernet panel is moved to a
            // valid network interface after its setup was rebuilt.
            if (properties.IOType == InterfaceType.Ethernet)
            {
                this._ethernetProperties.ChangeToValidNetworkInterface();
            }
        }

        /// <summary>
        /// Updates the object with data from the telegram out specific panel
        /// </summary>
        private void UpdateTelegramOutSpecificObject(TelegramOutProperties to)
        {
            // An NMEA selection the panel marks as invalid is not copied and stays dirty, so a
            // later call stores it once it becomes valid.
            if (_telegramOutControl.NmeaSelection.IsDirty && !_telegramOutControl.NmeaSelectionHasInvalidValue)
            {
                to.NmeaMessage.Value = _telegramOutControl.NmeaSelection.Value;
                _telegramOutControl.NmeaSelection.ResetDirtyFlag();
            }

            // The navigation engine option is gated the same way, on OptionsHasInvalidValue.
            if (_telegramOutControl.OptionsNavEngine.IsDirty && !_telegramOutControl.OptionsHasInvalidValue)
            {
                to.OptionsNavEngine.Value = _telegramOutControl.OptionsNavEngine.Value;
                _telegramOutControl.OptionsNavEngine.ResetDirtyFlag();
            }

            if (_telegramOutControl.OptionsHms.IsDirty)
            {
                to.OptionsHms.Value = _telegramOutControl.OptionsHms.Value;
                _telegramOutControl.OptionsHms.ResetDirtyFlag();
            }

            if (_telegramOutControl.Datum.IsDirty)
            {
                to.Datum.Value = _telegramOutControl.Datum.Value;
                _telegramOutControl.Datum.ResetDirtyFlag();
            }

            if (_telegramOutControl.Sensor.IsDirty)
            {
                to.Sensor.Value = _telegramOutControl.Sensor.Value;
                _telegramOutControl.Sensor.ResetDirtyFlag();
            }

            if (_telegramOutControl.Interval.IsDirty)
            {
                to.Interval.Value = _telegramOutControl.Interval.Value;
                _telegramOutControl.Interval.ResetDirtyFlag();
            }

            if (_telegramOutControl.Format.IsDirty)
            {
                to.Output.Value = _telegramOutControl.Format.Value;
                _telegramOutControl.Format.ResetDirtyFlag();
            }

            if (_telegramOutControl.MonitoringPoint.IsDirty)
            {
                to.MonitoringPoint.Value = _telegramOutControl.MonitoringPoint.Value;
                _telegramOutControl.MonitoringPoint.ResetDirtyFlag();
            }

            if (_telegramOutControl.IsEventDriven.IsDirty)
            {
                // The event-driven checkbox maps to EVENT_DRIVEN when checked and to TIMER_DRIVEN
                // otherwise.
                to.Type.Value = _telegramOutControl.IsEventDriven.Value ? TelegramOutProperties.TelegramType.EVENT_DRIVEN : TelegramOutProperties.TelegramType.TIMER_DRIVEN;
            }

            if (_telegramOutControl.NMEATimeDecimals.IsDirty)
            {
                to.NmeaTimePrec.Value = _telegramOutControl.NMEATimeDecimals.Value;
                _telegramOutControl.NMEATimeDecimals.ResetDirtyFlag();
            }

            if (_telegramOutControl.NMEATalker.IsDirty)
            {
                to.NmeaTalker.Value = _telegramOutControl.NMEATalker.Value;
                _telegramOutControl.NMEATalker.ResetDirtyFlag();
            }

            if (_telegramOutControl.BinaryMessageToken.IsDirty)
            {
                to.BinaryMessageToken.Value = _telegramOutControl.BinaryMessageToken.Value;
                _telegramOutControl.BinaryMessageToken.ResetDirtyFlag();
            }

            if (_telegramOutControl.LogToFile.IsDirty)
            {
                to.File.Value =  _telegramOutControl.LogToFile.Value;
                _telegramOutControl.LogToFile.ResetDirtyFlag();
            }

            if (_telegramOutControl.UtmOptZoneMode.IsDirty)
            {
                to.UtmOptZoneMode.Value = _telegramOutControl.UtmOptZoneMode.Value;
                _telegramOutControl.UtmOptZoneMode.ResetDirtyFlag();
            }

            if (_telegramOutControl.UtmOptZone.IsDirty)
            {
                to.UtmOptZone.Value = _telegramOutControl.UtmOptZone.Value;
                _telegramOutControl.UtmOptZone.ResetDirtyFlag();
            }

            if (_telegramOutControl.UtmOptZoneOffset.IsDirty)
            {
                to.UtmOptZoneOffset.Value = _telegramOutControl.UtmOptZoneOffset.Value;
                _telegramOutControl.UtmOptZoneOffset.ResetDirtyFlag();
            }

            if (_telegramOutControl.UtmOptFalseEasting.IsDirty)
            {
                to.UtmOptFalseEasting.Value = _telegramOutControl.UtmOptFalseEasting.Value;
                _telegramOutControl.UtmOptFalseEasting.ResetDirtyFlag();
            }

            if (_telegramOutControl.UtmOptFalseNorthing.IsDirty)
            {
                to.UtmOptFalseNorthing.Value = _telegramOutControl.UtmOptFalseNorthing.Value;
                _telegramOutControl.UtmOptFalseNorthing.ResetDirtyFlag();
            }

            if (_telegramOutControl.RadiusTelegramType.IsDirty)
            {
                // The radius telegram type sets Type, Mode and Interval together and runs after
                // the Interval and event-driven steps, so it overrides them. Timer gives
                // TIMER_DRIVEN, Normal and 1, and Event gives EVENT_DRIVEN, Engineering and 5; any
                // other value leaves all three unchanged.
                switch (_telegramOutControl.RadiusTelegramType.Value)
                {
                    case TelegramOutPropertiesControl.ERadiusTelegramType.Timer:
                        to.Type.Value = TelegramOutProperties.TelegramType.TIMER_DRIVEN;
                        to.Mode.Value = TelegramOutProperties.ModeType.Normal;
                        to.Interval.Value = 1;
                        break;
                    case TelegramOutPropertiesControl.ERadiusTelegramType.Event:
                        to.Type.Value = TelegramOutProperties.TelegramType.EVENT_DRIVEN;
                        to.Mode.Value = TelegramOutProperties.ModeType.Engineering;
                        to.Interval.Value = 5;
                        break;
                }

                _telegramOutControl.RadiusTelegramType.ResetDirtyFlag();
            }
        }
        #endregion
        //================================================================

        #region Other methods
        /// <summary>
        /// Expands or collapses the interface list so that the configuration component is minimized
        /// </summary>
        /// <param name="expand">true, to expand the interface list; false, to expand the configuration panel</param>
        private void IoListExpand(bool expand)
        {
            // The state is stored so that OnResize can redo the same layout.
            this._ioListCurrExpanded = expand;

            _configurationDetails.grpConfigurationDetails.Expanded = !expand;
            // Expanded, a client height of 600 gives a list group of 595 and a list of 565, and
            // the configuration group is collapsed. Collapsed, the group takes
            // IO_LIST_COLLAPSED_HEIGHT and the configuration group is expanded. The configuration
            // panel then starts 10 below the group.
            int height = (expand ? this.ClientRectangle.Height - 5 : IO_LIST_COLLAPSED_HEIGHT);
            this.grpInputOutputList.Height = height;
            this.inputOutputList.Height = height - 30;
            this.pnlConfiguration.Top = this.grpInputOutputList.Bottom + 10;
            this.pnlConfiguration.Width = this.grpInputOutputList.Width;

            this.conflictPanel.Width = this.pnlConfiguration.Width;

            // The height is recomputed after Top has moved, because it is measured from the
            // configuration panel's top down to the client bottom.
            this.AdjustConfigurationPanelHeight();

            this.InitializeConflictText(null);
        }

        private void AdjustConfigurationPanelHeight()
        {
            // With a client bottom of 600, a configuration panel top of 300 and a visible conflict
            // panel 50 high, the configuration panel gets 250; with the conflict panel hidden it
            // gets 300.
            int height = (this.conflictPanel.Visible) ? (this.ClientRectangle.Bottom - this.pnlConfiguration.Top - this.conflictPanel.Height) : (this.ClientRectangle.Bottom - this.pnlConfiguration.Top);
            this.pnlConfiguration.Height = height;

            // The conflict panel is placed directly below the configuration panel and given the
            // same width.
            this.conflictPanel.Top = this.pnlConfiguration.Bottom;
            this.conflictPanel.Width = this.pnlConfiguration.Width;
        }
        #endregion
        //================================================================


    }

}
