/*
 * Shows a list of I/O interfaces, one ListView row per SharedProperties object whose Tag points
 * back at it, and below the list a panel of editors for the selected row's port setup and
 * type-specific settings. The view does not read the model directly: it raises request events
 * whose argument objects subscribers fill in, then reads those objects back. Each Initialize
 * method detaches OnConfigurationChanged, loads the editors' InitialValue fields and reattaches
 * the handler, so loading is not taken for an edit. OnConfigurationChanged copies dirty editor
 * fields into the selected object, resets their flags, refreshes the row and revalidates every
 * checked row, keeping alarms in _conflictedInterfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.GeoLib;
using Taltezo.Services.MRU;
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
   /// <summary>
   /// User interface for configuring the I/O parts of the MRU.
   /// </summary>
   public class CommunicationView : BaseView, ICommunicationView
   {
      private const int IO_LIST_EXPANDED_HEIGHT = -1;
      /// <summary>
      /// Height in pixels of the list group box while a row's details are shown; IoListExpand gives
      /// the inner grid 30 pixels less, so 150 leaves the grid 120 pixels high.
      /// </summary>
      private const int IO_LIST_COLLAPSED_HEIGHT = 150;
      #region members
      /// <summary>
      /// Model objects behind the list rows, in the order InitializeList adds rows for them.
      /// Positions in this list are the integers kept in _checkedItems and _uncheckedItems. Objects
      /// marked Exclude stay in this list but get no row.
      /// </summary>
      private List<SharedProperties> _interfaceList = new List<SharedProperties>();
      private List<SharedProperties> _avaliableInterfaceList = new List<SharedProperties>();

      /// <summary>
      /// Choice lists supplied through the write-only properties near the end of the class.
      /// InitializeSerialPortProperties and InitializeDgnssDetailProperties pass some of them
      /// straight to the editors as data sources.
      /// </summary>
      private IDictionary<SerialPortSetup.EElectricalInterface, string> _electric;
      private List<string> _parity;
      private List<string> _mp;

      private IDictionary<DgnssProperties.ERollBytes, string> _dgnssRollBytes;
      private IDictionary<DgnssProperties.E6of8, string> _dgnss6of8;
      private ICollection<string> _dgnssRtcmSuppliers;
      private ICollection<string> _dataBits;
      private ICollection<string> _stopBits;
      private IDictionary<int, string> _dgnssAntennas;
      private string[] _flowControl;

      private Dictionary<string, string> _protocol;
      private Dictionary<string, string> _protocolIn;
      private Dictionary<string, string> _protocolOut;
      private Dictionary<string, string> _protocolInOut;
      /// <summary>
      /// Maps a list row to the validation message from its last failed check.
      /// UpdateInterfaceStatus rebuilds it, and InitializeConflictText and HasConflicts read it.
      /// Keys are row objects, so rows rebuilt by InitializeList are only found after a fresh
      /// status pass.
      /// </summary>
      private readonly Dictionary<ListViewItem, string> _conflictedInterfaces = new Dictionary<ListViewItem, string>();

      /// <summary>
      /// Indices into _interfaceList of rows whose last accepted state is checked or unchecked.
      /// ItemCheck moves an index between the two lists as a user change is accepted.
      /// SetEnabledRow, SetDisabledRow and SetUndefinedRow update them when the model drives the
      /// change, and InitializeList clears both.
      /// </summary>
      private readonly List<int> _checkedItems = new List<int>();
      private readonly List<int> _uncheckedItems = new List<int>();
      /// <summary>
      /// True while the list fills the view and no details are shown; it starts true so the first
      /// layout shows the full list.
      /// </summary>
      private bool _ioListCurrExpanded = true;

      /// <summary>
      /// Editing controls created once and reused for every selection. The Initialize methods move
      /// them on and off pnlConfiguration and reload their values on each selection.
      /// </summary>
      private readonly ConfigurationDetails _configurationDetails = new ConfigurationDetails();
      private readonly SerialProperties _serialProperties = new SerialProperties();
      private readonly EthernetProperties _ethernetProperties = new EthernetProperties();
      private readonly AnalogPropertiesControl _analogProperties = new AnalogPropertiesControl();
      private readonly TelegramInPropertiesControl _telegramInControl = new TelegramInPropertiesControl();
      private readonly TelegramOutPropertiesControl _telegramOutControl = new TelegramOutPropertiesControl();
      private readonly DgnssPropertiesControl _dgnssControl = new DgnssPropertiesControl();
      private readonly IMUParameters _imuParamControl = new IMUParameters();
      private readonly SeapathAnalogPropertiesControl _seapathAnalogControl = new SeapathAnalogPropertiesControl();
      private readonly MrcAnalogPropertiesControl _mrcAnalogControl = new MrcAnalogPropertiesControl();
      private readonly VmsAnalogPropertiesControl _vmsAnalogControl = new VmsAnalogPropertiesControl();
      private readonly NmeaPropertiesControl _nmeaControl = new NmeaPropertiesControl();
      private readonly SimulatePropertiesControl _simulateControl = new SimulatePropertiesControl();
      private readonly MruPropertiesControl _mruControl = new MruPropertiesControl();
      private readonly SeapathPropertiesControl _seapathControl = new SeapathPropertiesControl();
      private readonly RadioLinkPropertiesControl _radioLinkControl = new RadioLinkPropertiesControl();
      private readonly Dgps464RadioPropertiesControl _dgps464Control = new Dgps464RadioPropertiesControl();
      #endregion

      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="CommunicationView"/> class.
      /// </summary>
      public CommunicationView()
      {
         // Must run first: the grid, group box and panel used below are created there.
         InitializeComponent();

         // Events from I/O list
         inputOutputList.InterfaceSelected += inputOutputList_InterfaceSelected;
         // ItemCheck fires before a check box changes and can veto the change; ItemChecked fires
         // after it and pushes the change into the model.
         inputOutputList.ItemCheck += inputOutputList_ItemCheck;
         inputOutputList.ItemChecked += inputOutputList_ItemChecked;
         // Status pictures are sized 16 by 16, the same size as pbLed in the conflict strip.
         inputOutputList.pictureOk.ClientSize = new System.Drawing.Size(16, 16);
         inputOutputList.pictureDisabled.ClientSize = new System.Drawing.Size(16, 16);
         inputOutputList.pictureError.ClientSize = new System.Drawing.Size(16, 16);

         // Events from configuration details
         _configurationDetails.InterfaceTypeChanged += configurationDetails_SelectedTypeChanged;
         _configurationDetails.ConfigurationDetailsCollapsed += configurationDetails_ConfigurationDetailsCollapsed;
         _configurationDetails.ConfigurationDetailsExpanded += configurationDetails_ConfigurationDetailsExpanded;

         // Puts the editors panel 10 pixels under the list group; with the designer values, 3 +
         // 266 + 10 gives a top of 279.
         pnlConfiguration.Location = new System.Drawing.Point(Location.X, grpInputOutputList.Location.Y + grpInputOutputList.Height + 10);
         pnlConfiguration.Size = inputOutputList.Size;

         _telegramOutControl.ReadOnlyFormatClick += telegramOutControl_ReadOnlyFormatClick;

         Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         // The view handles its own public ConfigurationChanged event, so raising it, as
         // telegramOutControl_ReadOnlyFormatClick does, also commits the current editor values
         // into the selected model object.
         ConfigurationChanged += OnConfigurationChanged;
      }
      #endregion
      #region Event handling
      /// <summary>
      /// After the telegram-out format changes, asks subscribers again for the option set that
      /// applies to the selected interface. When that set holds TelegramOutOptionsNavEngine values,
      /// options the model has that are no longer offered are dropped before the control shows
      /// them. Any other data source type leaves the options disabled.
      /// </summary>
      private void OnTelegramOutFormatChanged(object sender, EventArgs e)
      {
         ISharedProperties si = SelectedInterface;
         var tos = new DataSourceRequestEventArgs(si, DataSourceType.TelegramOption);
         OnDataSourceRequest(tos);
         if (tos.DataSourceType == typeof(TelegramOutProperties.TelegramOutOptionsNavEngine))
         {
            var telOutPro = si as TelegramOutProperties;
            _telegramOutControl.OptionsDataSource = tos.DataSource;
            _telegramOutControl.UpdateOptions(CleanOptions(telOutPro.OptionsNavEngine.Value, tos.DataSource));
            _telegramOutControl.OptionsEnabled = true;
         }
         else
         {
            _telegramOutControl.OptionsEnabled = false;
         }
      }

      /// <summary>
      /// ORs every key of cleanList into one mask and keeps only those bits of options. For
      /// example, with options A|B|C and keys A and C, the mask is A|C and the result is A|C. An
      /// empty cleanList gives None. Each key must be a boxed TelegramOutOptionsNavEngine value or
      /// the cast throws.
      /// </summary>
      private static TelegramOutProperties.TelegramOutOptionsNavEngine CleanOptions(TelegramOutProperties.TelegramOutOptionsNavEngine options, IDictionary<object, string> cleanList)
      {
         var flags = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
         foreach (var option in cleanList.Keys)
         {
            flags |= (TelegramOutProperties.TelegramOutOptionsNavEngine)option;
         }
         return options & flags;
      }
      /// <summary>
      /// Runs only when something handles ReadOnlyTelegramOutFormatClick. The handler may cancel.
      /// Otherwise, if the interface it hands back is a telegram-out, the control unlocks its
      /// advanced settings with that object's current output, NMEA message and options, and the
      /// configuration is committed by raising ConfigurationChanged.
      /// </summary>
      private void telegramOutControl_ReadOnlyFormatClick(object sender, EventArgs e)
      {
         if (ReadOnlyTelegramOutFormatClick != null)
         {
            var si = SelectedInterface;
            var ea = new SharedPropertiesCancelEventArgs(si);
            ReadOnlyTelegramOutFormatClick(this, ea);
            if (!ea.Cancel)
            {
               if (ea.Interface is TelegramOutProperties)
               {
                  var td = ea.Interface as TelegramOutProperties;

                  _telegramOutControl.ReleaseAdvancedSettings(td.AllowUserEdit, td.Output.Value, td.NmeaMessage.Value, td.OptionsNavEngine.Value);
               }
               // Raised without a null check; the constructor subscribes OnConfigurationChanged,
               // so the event has a handler.
               ConfigurationChanged(this, EventArgs.Empty);
            }
         }
      }

      /// <summary>
      /// Passes the Ethernet editor's request for a default IP address on to
      /// RequestDefaultIpAddress subscribers; any answer travels in ea, which the editor passed in.
      /// </summary>
      private void OnRequestDefaultIpAddress(object sender, RequestDefaultIpAddressEventArgs ea)
      {
         if (RequestDefaultIpAddress != null)
         {
            RequestDefaultIpAddress(this, ea);
         }
      }

      /// <summary>
      /// Tells subscribers that the model object in e was edited; OnConfigurationChanged raises it
      /// after every commit.
      /// </summary>
      private void OnInterfaceChanged(InterfaceChangedEventArgs e)
      {
         if (InterfaceChanged != null)
         {
            InterfaceChanged(this, e);
         }
      }

      /// <summary>
      /// Raised for each checked row by CheckInterfaceStatus; the subscriber writes
      /// ValidationResult and ValidationMessage into e.
      /// </summary>
      private void OnInterfaceValidationRequest(InterfaceValidationRequestEventArgs e)
      {
         if (InterfaceValidationRequest != null)
         {
            InterfaceValidationRequest(this, e);
         }
      }

      /// <summary>
      /// Subscribers fill TranslatedPortString, which the list rows and the
      /// unsupported-configuration message display.
      /// </summary>
      private void OnRequestPortSetupTranslation(RequestPortSetupTranslationEventArgs e)
      {
         if (RequestPortSetupTranslation != null)
         {
            RequestPortSetupTranslation(this, e);
         }
      }

      /// <summary>
      /// Switching between gain/offset and min/max changes which analog fields HasPortSetupChanged
      /// checks. The edit is therefore committed first, and then the detail editors are rebuilt for
      /// the new mode.
      /// </summary>
      private void OnAnalogMinMaxTypeChanged(object sender, EventArgs e)
      {
         OnConfigurationChanged(sender, e);
         InitializeDetailProperties(SelectedInterface);
      }

      /// <summary>
      /// Handles a click on an invalid serial port. A subscriber may cancel. Otherwise the details
      /// are reloaded from the model, the electrical setting is rechecked for the port now shown,
      /// and the result is committed.
      /// </summary>
      private void OnSerialPropertiesInvalidPortChange(object sender, EventArgs e)
      {
         if (InvalidSerialPortClick != null)
         {
            SharedProperties si = SelectedInterface;
            var ea = new SharedPropertiesCancelEventArgs(si);
            InvalidSerialPortClick(this, ea);
            if (!ea.Cancel)
            {
               InitializeConfigurationDetails(si);
               // Reuses the port-changed path so the electrical interface choice follows the
               // reloaded port.
               var pcea = new SerialPortChangedEventArgs(_serialProperties.Port.Value);
               OnSerialPropertiesPortChanged(sender, pcea);
               OnConfigurationChanged(sender, e);
            }
         }
      }
      /// <summary>
      /// A DGNSS object reports that its radio changed; the radio has its own list row, which is
      /// rewritten in place.
      /// </summary>
      private void OnDgps464RadioUpdated(object sender, Dgps464RadioEventArgs e)
      {
         PopulateListRow(e.Radio);
      }
      /// <summary>
      /// Raised by the radio editor when its port or description changes; it refreshes the radio's
      /// row so the list shows the current port and description.
      /// </summary>
      private void OnDgps464InterfaceListDataChanged(object sender, EventArgs e)
      {
         var dgnssClass = SelectedInterface as DgnssProperties;
         if (dgnssClass != null)
         {
            PopulateListRow(dgnssClass.Radio);
         }
      }
      /// <summary>
      /// Same flow as OnSerialPropertiesInvalidPortChange, but for the radio of the selected
      /// interface, which must be a DgnssProperties.
      /// </summary>
      private void OnDgps464InvalidSerialPortChange(object sender, EventArgs e)
      {
         if (InvalidSerialPortClick != null)
         {
            var radio = ((DgnssProperties)SelectedInterface).Radio;
            var ea = new SharedPropertiesCancelEventArgs(radio);
            InvalidSerialPortClick(this, ea);
            if (!ea.Cancel)
            {
               // Loads the radio, not the DGNSS object, into the configuration details.
               InitializeConfigurationDetails(radio);
               OnConfigurationChanged(sender, e);
            }
         }
      }

      /// <summary>
      /// When the serial port selection changes, the electrical interface is rechecked for that
      /// port: the port may fix the value or let the user choose it (see CheckElectricSetting).
      /// Senders other than SerialProperties are ignored.
      /// </summary>
      private void OnSerialPropertiesPortChanged(object sender, SerialPortChangedEventArgs e)
      {
         var v = sender as SerialProperties;
         if (v != null)
         {
            bool changeable;
            var ei = CheckElectricSetting(e.SerialPort, v.Electric.Value, out changeable);
            v.Electric.Value = ei;
            v.EnableElectric = changeable;
         }
      }

      /// <summary>
      /// Reapplies the current expanded or collapsed layout for the new size, then stretches the
      /// list group from its left edge to the right of the client area. A 716-wide view with the
      /// group's left at 10 gives a width of 706.
      /// </summary>
      protected override void OnResize(EventArgs e)
      {
         base.OnResize(e);
         IoListExpand(_ioListCurrExpanded);
         grpInputOutputList.Width = ClientSize.Width - grpInputOutputList.Left;
      }

      /// <summary>
      /// A subscriber handles the advanced network interface click and may cancel; if it does not,
      /// the details are reloaded from the model and the edit is committed.
      /// </summary>
      private void OnEthernetAdvancedNetworkInterfaceClick(object sender, EventArgs e)
      {
         if (AdvancedEthernetInterfaceClick != null)
         {
            SharedProperties si = SelectedInterface;
            var ea = new SharedPropertiesCancelEventArgs(si);
            AdvancedEthernetInterfaceClick(this, ea);
            if (!ea.Cancel)
            {
               InitializeConfigurationDetails(si);
               OnConfigurationChanged(sender, e);
            }
         }
      }

      /// <summary>
      /// Same pattern for a click on an invalid network interface.
      /// </summary>
      private void OnEthernetInvalidNetworkInterfaceChange(object sender, EventArgs e)
      {
         if (InvalidEthernetInterfaceClick != null)
         {
            SharedProperties si = SelectedInterface;
            var ea = new SharedPropertiesCancelEventArgs(si);
            InvalidEthernetInterfaceClick(this, ea);
            if (!ea.Cancel)
            {
               InitializeConfigurationDetails(si);
               OnConfigurationChanged(sender, e);
            }
         }
      }

      /// <summary>
      /// Handles a change of UDP transfer type in an Ethernet editor. The setup updated is the one
      /// in the editor's Tag when that is set, otherwise the selected interface's own UdpPortSetup.
      /// Its type is set, the local interface list is requested again, and the editor is reloaded
      /// and moved to a network interface valid for the new type.
      /// </summary>
      private void OnNetworkTypeChanged(object sender, EthernetTransferTypeChangedEventArgs e)
      {
         var v = sender as EthernetProperties;
         if (v != null)
         {
            SharedProperties si = SelectedInterface;

            var udpPort = si.PortSetup.Value as UdpPortSetup;
            if (v.Tag != null)
            {
               udpPort = v.Tag as UdpPortSetup;
            }

            if (si != null)
            {
               udpPort.UdpType = e.Type;
               if (udpPort != null)
               {
                  var interfaceData = new InterfaceCollectionRequestEventArgs(InterfaceType.Ethernet, si);
                  OnInterfaceCollectionRequested(interfaceData);
                  v.LocalInterfaceDataSource = ConstructInterfaceList(interfaceData.InterfaceCollection);

                  ParseEthernetProperties(v, udpPort);
                  v.ChangeToValidNetworkInterface();
               }
            }

            // A DGNSS source offers the GGA interval only on unicast; a multicast or broadcast
            // type hides it.
            var dgnss = si as DgnssProperties;
            if (dgnss != null)
            {
               _dgnssControl.ShowGgaInterval = !UdpPortSetup.IsMulticast(udpPort.UdpType) && !UdpPortSetup.IsBroadCast(udpPort.UdpType);
            }
         }
      }
      #endregion
      #region Private helpers
      /// <summary>
      /// Tells OnConfigurationChanged whether the port setup must be rebuilt. It is true when the
      /// interface type itself changed or when any field of the current type's port editor is
      /// dirty. For types other than Serial, Ethernet and Analog, only the type flag counts.
      /// </summary>
      private bool HasPortSetupChanged
      {
         get
         {
            if (_configurationDetails.Type.IsDirty)
            {
               return true;
            }
            switch (_configurationDetails.Type.Value)
            {
               case InterfaceType.Serial:
                  if (_serialProperties.Port.IsDirty
                      || _serialProperties.BaudRate.IsDirty
                      || _serialProperties.Parity.IsDirty
                      || _serialProperties.Electric.IsDirty
                      || _serialProperties.DataBits.IsDirty
                      || _serialProperties.StopBits.IsDirty)
                  {
                     return true;
                  }
                  break;
               case InterfaceType.Ethernet:
                  if (_ethernetProperties.IpAddress.IsDirty
                      || _ethernetProperties.LocalInterface.IsDirty
                      || _ethernetProperties.LocalPort.IsDirty
                      || _ethernetProperties.RemotePort.IsDirty
                      || _ethernetProperties.NetworkTransferType.IsDirty)
                  {
                     return true;
                  }
                  break;
               case InterfaceType.Analog:
                  if (_analogProperties.AnalogType.IsDirty)
                  {
                     return true;
                  }
                  if (_analogProperties.Channel.IsDirty || _analogProperties.Interval.IsDirty)
                  {
                     return true;
                  }
                  // Gain and offset belong only to Function mode, and min, max and value type only
                  // to MinMax, so dirty fields of the other mode are ignored.
                  if (_analogProperties.AnalogType.Value == AnalogPortType.Function)
                  {
                     if (_analogProperties.Gain.IsDirty || _analogProperties.Offset.IsDirty)
                     {
                        return true;
                     }
                  }
                  else if (_analogProperties.AnalogType.Value == AnalogPortType.MinMax)
                  {
                     if (_analogProperties.Min.IsDirty || _analogProperties.Max.IsDirty ||
                         _analogProperties.ValueType.IsDirty)
                     {
                        return true;
                     }
                  }
                  // Under IsMrc the analog port setup also carries the MRC option and source, so
                  // edits to either of them rebuild it too.
                  if (TaltezoProductUtils.IsMrc(Product))
                  {
                     if (_mrcAnalogControl.Option.IsDirty || _mrcAnalogControl.Source.IsDirty)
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
      /// Commits the editors into the model object of the selected row. Each dirty field is copied
      /// and its flag reset afterwards, so the next call, which any editor event can trigger, does
      /// not copy it again. Direction, interface name and simulation values are copied on every
      /// call. Does nothing when no row is selected.
      /// </summary>
      private void OnConfigurationChanged(object sender, EventArgs e)
      {
         if (inputOutputList.interfaceList.SelectedItems.Count > 0)
         {
            var selectedItem = inputOutputList.interfaceList.SelectedItems[0];
            var interfaceBase = selectedItem.Tag as SharedProperties;
            // The port setup is rebuilt as a whole from the current port editors; CreatePortSetup
            // also resets the port editors' dirty flags.
            if (HasPortSetupChanged)
            {
               interfaceBase.PortSetup.Value = CreatePortSetup(interfaceBase.PortSetup.Value, _configurationDetails.Type.Value);
            }
            if (_configurationDetails.Description.IsDirty)
            {
               interfaceBase.Description.Value = _configurationDetails.Description.Value;
               _configurationDetails.Description.ResetDirtyFlag();
            }
            // Written on every call; both values come from the details control, which
            // InitializeConfigurationDetails filled from this same object.
            interfaceBase.Direction = _configurationDetails.Direction;
            interfaceBase.InterfaceName = _configurationDetails.Interface;
            // Reset only after the port setup above has been built, because HasPortSetupChanged
            // reads this flag.
            if (_configurationDetails.Type.IsDirty)
            {
               interfaceBase.IOType = _configurationDetails.Type.Value;
               _configurationDetails.Type.ResetDirtyFlag();
            }

            if (_configurationDetails.CableID.IsDirty)
            {
               interfaceBase.CableID.Value = _configurationDetails.CableID.Value;
               _configurationDetails.CableID.ResetDirtyFlag();
            }

            if (interfaceBase is ISimulation)
            {
               var si = interfaceBase as ISimulation;
               si.Simulate = _simulateControl.Simulate;
               si.SimulationInterval = _simulateControl.SimulationInterval;
            }

            // Fields shared by all telegram inputs. Fixed heading and GGA/VTG interval are stored
            // only in GyroProperties, but their flags are reset for any input so a stale edit is
            // not carried to another object.
            if (interfaceBase is ITelegramInProperties)
            {
               var telgm = interfaceBase as ITelegramInProperties;
               if (_telegramInControl.Timeout.IsDirty)
               {
                  telgm.Timeout.Value = _telegramInControl.Timeout.Value;
                  _telegramInControl.Timeout.ResetDirtyFlag();
               }

               if (_telegramInControl.Interval.IsDirty)
               {
                  telgm.ExtInterval.Value = _telegramInControl.Interval.Value;
                  _telegramInControl.Interval.ResetDirtyFlag();
               }

               if (_telegramInControl.Priority.IsDirty)
               {
                  telgm.Priority.Value = _telegramInControl.Priority.Value;
                  _telegramInControl.Priority.ResetDirtyFlag();
               }

               if (_telegramInControl.CheckSumRequired.IsDirty)
               {
                  telgm.CheckSumRequired.Value = _telegramInControl.CheckSumRequired.Value;
                  _telegramInControl.CheckSumRequired.ResetDirtyFlag();
               }

               if (_telegramInControl.FixedHeading.IsDirty)
               {
                  if (interfaceBase is GyroProperties)
                  {
                     var gyroClass = interfaceBase as GyroProperties;
                     gyroClass.FixedHeading.Value = _telegramInControl.FixedHeading.Value;
                  }
                  _telegramInControl.FixedHeading.ResetDirtyFlag();
               }

               if (_telegramInControl.GgaVtgInterval.IsDirty)
               {
                  if (interfaceBase is GyroProperties)
                  {
                     var gyroClass = interfaceBase as GyroProperties;
                     gyroClass.NmeaInterval.Value = _telegramInControl.GgaVtgInterval.Value;
                  }
                  _telegramInControl.GgaVtgInterval.ResetDirtyFlag();
               }

               // The format text is parsed by the gyro or DP type; other telegram inputs drop the
               // change.
               if (_telegramInControl.Format.IsDirty)
               {
                  if (interfaceBase is GyroProperties)
                  {
                     var gyroClass = interfaceBase as GyroProperties;
                     gyroClass.Format.Value = GyroProperties.ParseGyroFormatFromString(_telegramInControl.Format.Value);
                  }
                  else if (interfaceBase is DpProperties)
                  {
                     var gyroClass = interfaceBase as DpProperties;
                     gyroClass.Format = DpProperties.ParseDpFormatFromString(_telegramInControl.Format.Value);
                  }
                  _telegramInControl.Format.ResetDirtyFlag();
               }
            }

            // GNSS interfaces get no type-specific commit here. The branches below are tested in
            // order, so an object that matches an earlier test never reaches a later one.
            if (!(interfaceBase is GnssProperties))
            {
               if (interfaceBase is DgnssProperties)
               {
                  var dgnssClass = interfaceBase as DgnssProperties;
                  if (_dgnssControl.Type.IsDirty)
                  {
                     dgnssClass.Formats.Value = _dgnssControl.Type.Value;
                     _dgnssControl.Type.ResetDirtyFlag();
                  }
                  if (_dgnssControl.InterfaceName.IsDirty)
                  {
                     dgnssClass.Name.Value = _dgnssControl.InterfaceName.Value;
                     _dgnssControl.InterfaceName.ResetDirtyFlag();
                  }
                  if (_dgnssControl.Supplier.IsDirty)
                  {
                     dgnssClass.Supplier.Value = _dgnssControl.Supplier.Value;
                     _dgnssControl.Supplier.ResetDirtyFlag();
                  }
                  if (_dgnssControl.AntennaID.IsDirty)
                  {
                     dgnssClass.AntennaID.Value = _dgnssControl.AntennaID.Value;
                     _dgnssControl.AntennaID.ResetDirtyFlag();
                  }

                  if (_dgnssControl.Timeout.IsDirty)
                  {
                     dgnssClass.Timeout.Value = _dgnssControl.Timeout.Value;
                     _dgnssControl.Timeout.ResetDirtyFlag();
                  }
                  if (_dgnssControl.ShortRange.IsDirty)
                  {
                     dgnssClass.ShortRange.Value = _dgnssControl.ShortRange.Value;
                     _dgnssControl.ShortRange.ResetDirtyFlag();
                  }
                  if (_dgnssControl.GgaInterval.IsDirty)
                  {
                     dgnssClass.GgaInterval.Value = _dgnssControl.GgaInterval.Value;
                     _dgnssControl.GgaInterval.ResetDirtyFlag();
                  }

                  // The radio of a DGNSS source has its own port type, port, description and cable
                  // ID in the radio editor.
                  if (dgnssClass.Radio != null)
                  {
                     if (_dgps464Control.Type.IsDirty)
                     {
                        dgnssClass.Radio.IOType = _dgps464Control.Type.Value;
                        _dgps464Control.Type.ResetDirtyFlag();
                     }

                     // The radio editor holds a single port string: a serial port name or a remote
                     // IP address, depending on the radio's type. For any other type, the current
                     // setup's config string is kept inside an UndefinedPortSetup.
                     if (_dgps464Control.PortSetup.IsDirty)
                     {
                        if (dgnssClass.Radio.IOType == InterfaceType.Serial)
                        {
                           dgnssClass.Radio.PortSetup.Value = CreateDgps464SerialPortSetup(_dgps464Control.PortSetup.Value);
                        }
                        else if (dgnssClass.Radio.IOType == InterfaceType.Ethernet)
                        {
                           dgnssClass.Radio.PortSetup.Value = CreateDgps464EthernetPortSetup(_dgps464Control.PortSetup.Value);
                        }
                        else
                        {
                           dgnssClass.Radio.PortSetup.Value = new UndefinedPortSetup(dgnssClass.Radio.PortSetup.Value.ToConfigString());
                        }
                        _dgps464Control.PortSetup.ResetDirtyFlag();
                     }
                     if (_dgps464Control.Description.IsDirty)
                     {
                        dgnssClass.Radio.Description.Value = _dgps464Control.Description.Value;
                        _dgps464Control.Description.ResetDirtyFlag();
                     }
                     if (_dgps464Control.CableID.IsDirty)
                     {
                        dgnssClass.Radio.CableID.Value = _dgps464Control.CableID.Value;
                        _dgps464Control.CableID.ResetDirtyFlag();
                     }
                  }
               }
               else if (interfaceBase is TelegramOutProperties)
               {
                  var telOut = interfaceBase as TelegramOutProperties;

                  UpdateTelegramOutSpecificObject(telOut);
               }
               else if (interfaceBase is MrcUdpProperties)
               {
                  var mrcUdp = interfaceBase as MrcUdpProperties;

                  // Output parameters apply only to objects not configured as input. When UseToken
                  // is off, the control's MP value is stored in Token instead.
                  if (interfaceBase.Direction != NetworkDirection.In)
                  {
                     mrcUdp.Vars = _imuParamControl.Vars;
                     mrcUdp.Interval = _imuParamControl.Interval;
                     mrcUdp.Token = _imuParamControl.UseToken ? _imuParamControl.Token : _imuParamControl.MP;
                     mrcUdp.Protocol = _imuParamControl.Protocol;
                  }
               }
               else if (interfaceBase is MrcSerialProperties)
               {
                  var mrcSerial = interfaceBase as MrcSerialProperties;

                  if (interfaceBase.Direction != NetworkDirection.In)
                  {
                     mrcSerial.Protocol = _imuParamControl.Protocol;
                     mrcSerial.Interval = _imuParamControl.Interval;
                     mrcSerial.Token = _imuParamControl.UseToken ? _imuParamControl.Token : _imuParamControl.MP;
                     mrcSerial.Vars = _imuParamControl.Vars;
                  }
               }
               else if (interfaceBase is SeapathAnalogProperties)
               {
                  var sp = interfaceBase as SeapathAnalogProperties;
                  if (_seapathAnalogControl.MeasurementPoint.IsDirty)
                  {
                     sp.MeasurementPoint = _seapathAnalogControl.MeasurementPoint.Value;
                     _seapathAnalogControl.MeasurementPoint.ResetDirtyFlag();
                  }
                  if (_seapathAnalogControl.Variable.IsDirty)
                  {
                     sp.Variable = _seapathAnalogControl.Variable.Value;
                     _seapathAnalogControl.Variable.ResetDirtyFlag();
                  }
               }
               else if (interfaceBase is MrcAnalogProperties)
               {
                  var ma = interfaceBase as MrcAnalogProperties;
                  if (_mrcAnalogControl.Option.IsDirty)
                  {
                     ma.Option = _mrcAnalogControl.Option.Value;
                     _mrcAnalogControl.Option.ResetDirtyFlag();
                  }
                  if (_mrcAnalogControl.Source.IsDirty)
                  {
                     ma.Source = _mrcAnalogControl.Source.Value;
                     _mrcAnalogControl.Source.ResetDirtyFlag();
                  }
               }
               else if (interfaceBase is VmsAnalogProperties)
               {
                  var va = interfaceBase as VmsAnalogProperties;
                  va.RangeMin = _vmsAnalogControl.RangeMin;
                  va.RangeMax = _vmsAnalogControl.RangeMax;
               }
               else if (interfaceBase is NmeaProperties)
               {
                  // NMEA filter sets and the heading talker are copied on every call, not by dirty
                  // flag.
                  var nmeaProps = interfaceBase as NmeaProperties;
                  nmeaProps.NmeaFilter = _nmeaControl.NmeaFilter;
                  nmeaProps.XdrFilter = _nmeaControl.XdrFilter;
                  nmeaProps.MwvFilter = _nmeaControl.MwvFilter;
                  nmeaProps.MiscFilter = _nmeaControl.MiscFilter;
                  nmeaProps.HeadingTalkerID = _nmeaControl.HeadingTalkerID;
               }
               else if (interfaceBase is VmsMruProperties)
               {
                  // Written on every call. A SeapathProperties object, which this branch also
                  // catches, additionally takes the minimum SOG and the Bin22 CRC setting.
                  var mruProps = interfaceBase as VmsMruProperties;
                  mruProps.DataSet = _mruControl.DataSet;
                  mruProps.Format = _mruControl.Format;
                  mruProps.AutoConfigurate = _mruControl.AutoConfigurate;
                  mruProps.ListenOnly = _mruControl.ListenOnly;
                  if (interfaceBase is SeapathProperties)
                  {
                     var spc = interfaceBase as SeapathProperties;
                     spc.MinimumSOG = _seapathControl.MinimumSOG;
                     spc.DisableBin22Crc = _seapathControl.DisableBin22Crc;
                  }
               }
               else if (interfaceBase is RadioLinkProperties)
               {
                  var radioLinkProps = interfaceBase as RadioLinkProperties;
                  if (_radioLinkControl.Timeout.IsDirty)
                  {
                     radioLinkProps.TimeOut.Value = _radioLinkControl.Timeout.Value;
                     _radioLinkControl.Timeout.ResetDirtyFlag();
                  }
                  if (_radioLinkControl.InterfaceName.IsDirty)
                  {
                     radioLinkProps.Name.Value = _radioLinkControl.InterfaceName.Value;
                     _radioLinkControl.InterfaceName.ResetDirtyFlag();
                  }
                  if (_radioLinkControl.VesselID.IsDirty)
                  {
                     radioLinkProps.VesselID.Value = _radioLinkControl.VesselID.Value;
                     _radioLinkControl.VesselID.ResetDirtyFlag();
                  }
                  if (_radioLinkControl.MonitoringPoint.IsDirty)
                  {
                     radioLinkProps.MonitoringPoint.Value = _radioLinkControl.MonitoringPoint.Value;
                     _radioLinkControl.MonitoringPoint.ResetDirtyFlag();
                  }
                  if (_radioLinkControl.Frequency.IsDirty)
                  {
                     radioLinkProps.Frequency.Value = _radioLinkControl.Frequency.Value;
                     _radioLinkControl.Frequency.ResetDirtyFlag();
                  }
                  if (_radioLinkControl.SlotNumber.IsDirty)
                  {
                     radioLinkProps.SlotNumber.Value = _radioLinkControl.SlotNumber.Value;
                     _radioLinkControl.SlotNumber.ResetDirtyFlag();
                  }
               }
            }

            // The model may have enabled or disabled itself in response to the edit, so the row's
            // check box is brought in line. If the box changed, the details are reloaded below so
            // their enabled state follows.
            bool selectedHasChanged = false;
            if (interfaceBase.IsDisabled)
            {
               selectedHasChanged = SetDisabledRow(selectedItem);
            }
            else
            {
               selectedHasChanged = SetEnabledRow(selectedItem);
            }
            // Rewrites the row text and revalidates every checked row before subscribers hear of
            // the change.
            RefreshListItem(interfaceBase);
            OnInterfaceChanged(new InterfaceChangedEventArgs(interfaceBase));
            if (selectedHasChanged)
            {
               InitializeConfigurationDetails(interfaceBase);
            }
         }
      }

      /// <summary>
      /// Copies dirty telegram-out fields into the model. The NMEA selection and the options are
      /// held back while the control flags them invalid, and their dirty flags stay set so a later
      /// valid value is still written. The event-driven box maps true to EVENT_DRIVEN and false to
      /// TIMER_DRIVEN.
      /// </summary>
      private void UpdateTelegramOutSpecificObject(TelegramOutProperties to)
      {
         if (_telegramOutControl.NmeaSelection.IsDirty && !_telegramOutControl.NmeaSelectionHasInvalidValue)
         {
            to.NmeaMessage.Value = _telegramOutControl.NmeaSelection.Value;
            _telegramOutControl.NmeaSelection.ResetDirtyFlag();
         }
         if (_telegramOutControl.Options.IsDirty && !_telegramOutControl.OptionsHasInvalidValue)
         {
            to.OptionsNavEngine.Value = _telegramOutControl.Options.Value;
            _telegramOutControl.Options.ResetDirtyFlag();
         }
         if (_telegramOutControl.Datum.IsDirty)
         {
            to.Datum.Value = _telegramOutControl.Datum.Value;
            _telegramOutControl.Datum.ResetDirtyFlag();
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
            to.File.Value = _telegramOutControl.LogToFile.Value;
            _telegramOutControl.LogToFile.ResetDirtyFlag();
         }
      }
      /// <summary>
      /// Switches between the list-only layout (expand true) and the list-plus-details layout.
      /// Expanded, the list group takes the client height minus 5, for example 672 − 5 = 667 with
      /// the grid at 637; collapsed, it is 150 high with the grid at 120. The details group is set
      /// to the opposite state, the editors panel moves 10 pixels below the list group, and the
      /// conflict strip is resized and hidden.
      /// </summary>
      private void IoListExpand(bool expand)
      {
         _ioListCurrExpanded = expand;
         _configurationDetails.grpConfigurationDetails.Expanded = !expand;
         int newHeight = expand ? ClientRectangle.Height - 5 : IO_LIST_COLLAPSED_HEIGHT;
         grpInputOutputList.Height = newHeight;
         inputOutputList.Height = newHeight - 30;
         pnlConfiguration.Top = grpInputOutputList.Bottom + 10;
         pnlConfiguration.Width = grpInputOutputList.Width;

         conflictPanel.Width = pnlConfiguration.Width;
         AdjustConfigurationPanelHeight();
         InitializeConflictText(null);
      }

      /// <summary>
      /// Gives the editors panel all the height from its top to the client bottom, less the
      /// conflict strip when it shows, and places the strip below the panel. With a client bottom
      /// of 672, a panel top of 163 and a 20-pixel strip, the panel is 509 high without the strip,
      /// or 489 with it and the strip then starts at 652.
      /// </summary>
      private void AdjustConfigurationPanelHeight()
      {
         int newHeight = 0;
         if (!conflictPanel.Visible)
         {
            newHeight = ClientRectangle.Bottom - pnlConfiguration.Top;
         }
         else
         {
            newHeight = ClientRectangle.Bottom - pnlConfiguration.Top - conflictPanel.Height;
         }

         pnlConfiguration.Height = newHeight;
         conflictPanel.Top = pnlConfiguration.Bottom;
         conflictPanel.Width = pnlConfiguration.Width;
      }

      /// <summary>
      /// When the details group expands, the list shrinks and the port editor for the current type
      /// is added back. The detail editor is chosen by the first three letters of the lower-cased
      /// interface name, or the whole name when it is shorter. For example, "Telegram 1" gives
      /// "tel" and adds the telegram-out editor, and a name "DP" gives "dp" and adds the
      /// telegram-in editor.
      /// </summary>
      private void configurationDetails_ConfigurationDetailsExpanded(object sender, EventArgs e)
      {
         IoListExpand(false);
         if (_configurationDetails.Type.Value == InterfaceType.Serial)
         {
            pnlConfiguration.Controls.Add(_serialProperties);
         }
         else if (_configurationDetails.Type.Value == InterfaceType.Ethernet)
         {
            pnlConfiguration.Controls.Add(_ethernetProperties);
         }
         else if (_configurationDetails.Type.Value == InterfaceType.Analog)
         {
            pnlConfiguration.Controls.Add(_analogProperties);
         }
         string cand = _configurationDetails.Interface.Length > 2 ? _configurationDetails.Interface.ToLower().Substring(0, 3) : _configurationDetails.Interface.ToLower();
         switch (cand)
         {
            case "tel":
               pnlConfiguration.Controls.Add(_telegramOutControl);
               break;
            case "dp":
               pnlConfiguration.Controls.Add(_telegramInControl);
               break;
         }
      }

      /// <summary>
      /// Collapsing the details gives the list the full height and takes every port and detail
      /// editor off the panel; the details control itself stays.
      /// </summary>
      private void configurationDetails_ConfigurationDetailsCollapsed(object sender, EventArgs e)
      {
         IoListExpand(true);
         pnlConfiguration.Controls.Remove(_serialProperties);
         pnlConfiguration.Controls.Remove(_ethernetProperties);
         pnlConfiguration.Controls.Remove(_analogProperties);
         pnlConfiguration.Controls.Remove(_telegramInControl);
         pnlConfiguration.Controls.Remove(_telegramOutControl);

         pnlConfiguration.Controls.Remove(_dgnssControl);
         pnlConfiguration.Controls.Remove(_imuParamControl);
         pnlConfiguration.Controls.Remove(_mrcAnalogControl);
         pnlConfiguration.Controls.Remove(_seapathAnalogControl);
         pnlConfiguration.Controls.Remove(_nmeaControl);
         pnlConfiguration.Controls.Remove(_simulateControl);
         pnlConfiguration.Controls.Remove(_mruControl);
         pnlConfiguration.Controls.Remove(_seapathControl);
         pnlConfiguration.Controls.Remove(_dgps464Control);
      }
      /// <summary>
      /// Applies a type picked in the details control to the selected model object. A default setup
      /// for the new type is requested first. If the object already has that type, its setup is
      /// kept unless it IsNone; otherwise the default replaces it and the type is set. For example,
      /// a Serial interface switched to Ethernet gets the default returned for Ethernet and IOType
      /// Ethernet. The editors are then rebuilt for the new type.
      /// </summary>
      private void configurationDetails_SelectedTypeChanged(object sender, InterfaceTypeChangedEventArgs e)
      {
         SharedProperties interfaceData = SelectedInterface;
         var defSetupData = new DefaultPortSetupRequestEventArgs(e.Type, interfaceData);
         OnDefaultPortSetupRequest(defSetupData);

         switch (e.Type)
         {
            case InterfaceType.Serial:
               if (interfaceData.IOType == InterfaceType.Serial)
               {
                  if (interfaceData.PortSetup.Value.IsNone)
                  {
                     interfaceData.PortSetup.Value = defSetupData.Setup;
                  }
               }
               else
               {
                  interfaceData.PortSetup.Value = defSetupData.Setup;
                  interfaceData.IOType = InterfaceType.Serial;
               }
               break;
            case InterfaceType.Ethernet:
               if (interfaceData.IOType == InterfaceType.Ethernet)
               {
                  if (interfaceData.PortSetup.Value.IsNone)
                  {
                     interfaceData.PortSetup.Value = defSetupData.Setup;
                  }
               }
               else
               {
                  interfaceData.PortSetup.Value = defSetupData.Setup;
                  interfaceData.IOType = InterfaceType.Ethernet;
               }
               break;
            case InterfaceType.Analog:
               if (interfaceData.IOType == InterfaceType.Analog)
               {
                  if (interfaceData.PortSetup.Value.IsNone)
                  {
                     interfaceData.PortSetup.Value = defSetupData.Setup;
                  }
               }
               else
               {
                  interfaceData.PortSetup.Value = defSetupData.Setup;
                  interfaceData.IOType = InterfaceType.Analog;
               }
               break;
            // For Undefined the IsNone test is reversed: an existing setup that is not IsNone is
            // replaced by the default, and one that IsNone is kept.
            default: // aka InterfaceType.Undefined
               if (interfaceData.IOType == InterfaceType.Undefined)
               {
                  if (!interfaceData.PortSetup.Value.IsNone)
                  {
                     interfaceData.PortSetup.Value = defSetupData.Setup;
                  }
               }
               else
               {
                  interfaceData.PortSetup.Value = defSetupData.Setup;
                  interfaceData.IOType = InterfaceType.Undefined;
               }
               break;
         }
         InitializeIOProperties(e.Type, interfaceData, interfaceData.PortSetup.Value);
      }
      /// <summary>
      /// Same rules for the radio of the selected DGNSS source, with the radio's current interface
      /// type derived from its radio Type. When the type changes, the radio Type is also set from
      /// the new interface type. The DGNSS editors and the radio's row are then refreshed.
      /// </summary>
      private void OnDgps464SelectedTypeChanged(object sender, InterfaceTypeChangedEventArgs e)
      {
         var dgnssEntity = SelectedInterface as DgnssProperties;
         if (dgnssEntity != null)
         {
            var radio = dgnssEntity.Radio;
            InterfaceType rioIf = Dgps464Properties.FindDgps464RadioInterfaceType(radio.Type);
            var defSetupData = new DefaultPortSetupRequestEventArgs(e.Type, radio);
            OnDefaultPortSetupRequest(defSetupData);

            switch (e.Type)
            {
               case InterfaceType.Serial:
                  if (rioIf == InterfaceType.Serial)
                  {
                     if (radio.PortSetup.Value.IsNone)
                     {
                        radio.PortSetup.Value = defSetupData.Setup;
                     }
                  }
                  else
                  {
                     radio.PortSetup.Value = defSetupData.Setup;
                     radio.IOType = InterfaceType.Serial;
                     radio.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Serial);
                  }
                  break;
               case InterfaceType.Ethernet:
                  if (rioIf == InterfaceType.Ethernet)
                  {
                     if (radio.PortSetup.Value.IsNone)
                     {
                        radio.PortSetup.Value = defSetupData.Setup;
                     }
                  }
                  else
                  {
                     radio.PortSetup.Value = defSetupData.Setup;
                     radio.IOType = InterfaceType.Ethernet;
                     radio.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Ethernet);
                  }
                  break;
               default: // aka InterfaceType.Undefined
                  if (rioIf == InterfaceType.Undefined)
                  {
                     if (!radio.PortSetup.Value.IsNone)
                     {
                        radio.PortSetup.Value = defSetupData.Setup;
                     }
                  }
                  else
                  {
                     radio.PortSetup.Value = defSetupData.Setup;
                     radio.IOType = InterfaceType.Undefined;
                     radio.Type = Dgps464Properties.RadioTypeFromInterfaceType(InterfaceType.Undefined);
                  }
                  break;
            }
            InitializeDgnssDetailProperties(dgnssEntity);
            PopulateListRow(dgnssEntity.Radio);
         }
      }
      /// <summary>
      /// Rebuilds the DGNSS editors from the model after a supplier change.
      /// </summary>
      private void OnDgnssSupplierChanged(object sender, ConfigurationPropertiesChangedEventArgs e)
      {
         var dgnss = SelectedInterface as DgnssProperties;
         if (dgnss != null)
         {
            InitializeDgnssDetailProperties(dgnss);
         }
      }
      /// <summary>
      /// Rebuilds the DGNSS editors, then raises DgnssFormatChanged; when the selection is not
      /// DGNSS, the event still fires, with a null interface.
      /// </summary>
      private void OnDgnssFormatChanged(object sender, EventArgs e)
      {
         var dgnss = SelectedInterface as DgnssProperties;
         if (dgnss != null)
         {
            // update gui 'input config -> detail'
            InitializeDgnssDetailProperties(dgnss);
         }
         if(DgnssFormatChanged != null)
         {
            // update model
            DgnssFormatChanged(this, new DgnssFormatChangedEventArgs(dgnss));
         }
      }
      /// <summary>
      /// The model object behind the first selected row, or null when nothing is selected or the
      /// row's Tag is not a SharedProperties.
      /// </summary>
      private SharedProperties SelectedInterface
      {
         get
         {
            return inputOutputList.interfaceList.SelectedItems.Count > 0 ? inputOutputList.interfaceList.SelectedItems[0].Tag as SharedProperties : null;
         }
      }
      /// <summary>
      /// Runs after a row's check box has changed. Unless the tracking lists still show the index
      /// under the opposite state, the change is pushed into the model through DisableItem or
      /// EnableItem. If the model refuses, the box is set back and its message is shown; setting it
      /// back raises ItemCheck and ItemChecked again.
      /// </summary>
      private void inputOutputList_ItemChecked(object sender, ItemCheckedEventArgs e)
      {
         // The row is found in _interfaceList by the object in its Tag, not by its position in the
         // grid.
         int index = _interfaceList.IndexOf(e.Item.Tag as SharedProperties);
         if (!e.Item.Checked)
         {
            if (!_checkedItems.Contains(index))
            {
               string message;
               bool selectedHasChanged = DisableItem(_interfaceList[index], out message);
               if (!selectedHasChanged)
               {
                  e.Item.Checked = true;
                  CaldeviaMessageBox.Show(message, "Unable to disable item", MessageButtons.OK, MessageIcons.Information);
               }
            }
         }
         else if (e.Item.Checked)
         {
            if (!_uncheckedItems.Contains(index))
            {
               string message;
               bool selectedHasChanged = EnableItem(_interfaceList[index], out message);
               if (!selectedHasChanged)
               {
                  e.Item.Checked = false;
                  CaldeviaMessageBox.Show(message, "Unable to enable item", MessageButtons.OK, MessageIcons.Information);
               }
            }
         }
      }
      /// <summary>
      /// Runs before a check box changes and may veto the change. Rows with a read-only port setup
      /// keep their state. A row can be checked only when its port setup is defined; a row with an
      /// undefined setup is forced to stay unchecked. Accepted changes move the index between
      /// _checkedItems and _uncheckedItems.
      /// </summary>
      private void inputOutputList_ItemCheck(object sender, ItemCheckEventArgs e)
      {
         int index = _interfaceList.IndexOf(inputOutputList.interfaceList.Items[e.Index].Tag as SharedProperties);
         if (e.NewValue == CheckState.Unchecked)
         {
            if (_interfaceList[index].ReadOnlyPortSetup)
            {
               e.NewValue = e.CurrentValue;
            }
            else
            {
               if (!_uncheckedItems.Contains(index))
               {
                  _checkedItems.Remove(index);
                  _uncheckedItems.Add(index);
               }
            }
         }
         else if (e.NewValue == CheckState.Checked)
         {
            if (!_checkedItems.Contains(index))
            {
               if (_interfaceList[index].ReadOnlyPortSetup)
               {
                  e.NewValue = e.CurrentValue;
               }
               else
               {
                  // Setting NewValue to Unchecked cancels the check, so ItemChecked does not run
                  // for this row.
                  if (IsInvalid(index))
                  {
                     e.NewValue = CheckState.Unchecked;
                  }
                  else
                  {
                     if (!_checkedItems.Contains(index))
                     {
                        _uncheckedItems.Remove(index);
                        _checkedItems.Add(index);
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// A row counts as invalid exactly when its port setup is undefined; invalid rows cannot be
      /// checked, and their detail editors are disabled.
      /// </summary>
      private bool IsInvalid(int p)
      {
         return IsInvalid(_interfaceList[p]);
      }

      private static bool IsInvalid(ISharedProperties candidate)
      {
         return candidate.IsUndefinedPortSetup;
      }

      /// <summary>
      /// Enables a disabled model object; an object that is already enabled gives true with an
      /// empty message. On success, the port editors are reloaded if it is the selected object, and
      /// the owning DGNSS editors are reloaded if it is a radio whose Link is selected. The row is
      /// then refreshed and InterfaceEnableChanged reports true.
      /// </summary>
      private bool EnableItem(SharedProperties selectedClass, out string message)
      {
         bool returnValue = true;
         message = string.Empty;
         if (selectedClass.IsDisabled)
         {
            returnValue = selectedClass.Enable(out message);
            if (returnValue)
            {
               if (ReferenceEquals(SelectedInterface, selectedClass))
               {
                  InitializeIOProperties(_configurationDetails.Type.Value, selectedClass, selectedClass.PortSetup.Value);
               }
               if (selectedClass is Dgps464Properties)
               {
                  var dgnssProps = selectedClass as Dgps464Properties;
                  if (ReferenceEquals(SelectedInterface, dgnssProps.Link))
                  {
                     InitializeDgnssDetailProperties(dgnssProps.Link);
                  }
               }
               RefreshListItem(selectedClass);
               // tell
               OnInterfaceEnableChanged(new InterfaceEnableChangedEventArgs(selectedClass, true));
            }
         }
         return returnValue;
      }
      /// <summary>
      /// Mirror of EnableItem. It acts only on an enabled object with a defined port setup and
      /// otherwise returns true without doing anything. The object's Disable may refuse and give a
      /// message.
      /// </summary>
      private bool DisableItem(SharedProperties selectedClass, out string message)
      {
         bool returnValue = true;
         message = string.Empty;
         if (!selectedClass.IsDisabled && !selectedClass.IsUndefinedPortSetup)
         {
            returnValue = selectedClass.Disable(out message);
            if (returnValue)
            {
               if (ReferenceEquals(SelectedInterface, selectedClass))
               {
                  InitializeIOProperties(_configurationDetails.Type.Value, selectedClass, selectedClass.PortSetup.Value);
               }
               RefreshListItem(selectedClass);
               // tell
               OnInterfaceEnableChanged(new InterfaceEnableChangedEventArgs(selectedClass, false));
            }
         }
         return returnValue;
      }

      /// <summary>
      /// Handles a row selection. Clicking the row that is already selected toggles between list
      /// and details; selecting another row always opens the details. On entering details mode the
      /// selected row is scrolled to the top. If the object is linked to another row, the user is
      /// told, the grid is told to ignore this selection and switch to the linked row, and no
      /// details are loaded for the clicked row.
      /// </summary>
      private void inputOutputList_InterfaceSelected(object sender, InterfaceSelectedEventArgs e)
      {
         var v = sender as CaldeviaListView;
         bool wasCurrExpanded = _ioListCurrExpanded;
         IoListExpand(e.AlreadySelected ? !_ioListCurrExpanded : false);
         var selected = v.SelectedItems.Count > 0 ? v.SelectedItems[0] : null;
         // Scrolls only on the change from list to details, so toggling within details mode keeps
         // the scroll position.
         if (!_ioListCurrExpanded && _ioListCurrExpanded != wasCurrExpanded && selected != null)
         {
            v.TopItem = selected;
         }
         if (!_ioListCurrExpanded)
         {
            _configurationDetails.grpConfigurationDetails.Expanded = true;
            if (v.SelectedItems.Count > 0)
            {
               var selectedInterface = SelectedInterface;
               if (selectedInterface != null)
               {
                  if (selectedInterface.LinkedProperties != null)
                  {
                     ListViewItem other = null;
                     foreach (ListViewItem item in v.Items)
                     {
                        if (ReferenceEquals(item.Tag, selectedInterface.LinkedProperties))
                        {
                           other = item;
                           break;
                        }
                     }
                     if (other != null)
                     {
                        CaldeviaMessageBox.Show(selectedInterface.LinkedMessage, "Interface link", MessageButtons.OK, MessageIcons.None);

                        // The grid is given the clicked row to ignore and the linked row to take
                        // its place before the linked row is selected.
                        inputOutputList.IgnoreSelectionItem = selected;
                        inputOutputList.SwapSelectionItem = other;
                        other.Selected = true;
                        v.TopItem = other;
                        return;
                     }
                  }
                  // Loads the details and editors for the selected object; the conflict strip
                  // below is then updated for the same row.
                  InitializeConfigurationDetails(SelectedInterface);
               }
            }

            InitializeConflictText(selected);
         }
      }
      /// <summary>
      /// Shows the selected row's validation message, with the red LED image, in the conflict
      /// strip. This happens only while details are shown and only for a row in
      /// _conflictedInterfaces; otherwise the strip is hidden. The editors panel is resized to make
      /// room.
      /// </summary>
      private void InitializeConflictText(ListViewItem selectedItem)
      {
         if (!_ioListCurrExpanded)
         {
            if (selectedItem != null && _conflictedInterfaces.ContainsKey(selectedItem))
            {
               pbLed.Image = Properties.Resources.modeR;
               lblStatusLabel.Text = _conflictedInterfaces[selectedItem];
               conflictPanel.Visible = true;
            }
            else
            {
               conflictPanel.Visible = false;
            }
            AdjustConfigurationPanelHeight();
         }
         else
         {
            conflictPanel.Visible = false;
         }
      }
      /// <summary>
      /// Loads the configuration details control for an object, then its port and detail editors.
      /// ConfigurationChanged is detached while values load and reattached before
      /// InitializeIOProperties, which handles the editors' own handlers. Interface name and
      /// direction are shown but cannot be edited here.
      /// </summary>
      private void InitializeConfigurationDetails(SharedProperties selectedInterface)
      {
         _configurationDetails.ConfigurationChanged -= OnConfigurationChanged;

         // Taken off the panel while it reloads and added back before the port editors.
         pnlConfiguration.Controls.Remove(_configurationDetails);

         _configurationDetails.Description.InitialValue = string.Empty;
         _configurationDetails.Interface = string.Empty;
         _configurationDetails.Direction = NetworkDirection.Undefined;
         _configurationDetails.Info = selectedInterface.Info;
         _configurationDetails.Location = new System.Drawing.Point(Margin.Left, grpInputOutputList.Location.Y + grpInputOutputList.Height + 10); // marginal

         // Outside IsMrc, an object with a read-only port setup or a Dgps464 radio row cannot be
         // edited in the details. Under IsMrc the details stay enabled but the type is locked.
         if (!TaltezoProductUtils.IsMrc(Product))
         {
            if (selectedInterface.ReadOnlyPortSetup ||
                (selectedInterface is Dgps464Properties))
            {
               _configurationDetails.Enabled = false;
            }
            else
            {
               _configurationDetails.Enabled = true;
            }
         }
         else
         {
            // Enable port setup for intro demo
            _configurationDetails.Enabled = true;
            // Disable port setup for product
            _configurationDetails.EnableType = false;
         }

         _configurationDetails.Visible = true;

         _configurationDetails.EnableInterface = false;
         _configurationDetails.EnableDirection = false;

         pnlConfiguration.Controls.Add(_configurationDetails);
         // The allowed directions and I/O types come from subscribers and are set as sources ahead
         // of the values that select from them.
         var directionList = new NetworkDirectionCollectionRequestEventArgs(selectedInterface);
         OnNetworkDirectionCollectionRequest(directionList);
         var typeList = new AvaliableIOTypesRequestEventArgs(selectedInterface);
         OnAvaliableIOTypesRequest(typeList);

         _configurationDetails.TypeSource = typeList.IoTypesDictionary;
         _configurationDetails.Interface = selectedInterface.InterfaceName;
         _configurationDetails.Description.InitialValue = selectedInterface.Description.Value;
         _configurationDetails.Type.InitialValue = selectedInterface.IOType;
         _configurationDetails.DirectionSource = directionList.DirectionDictionary;
         _configurationDetails.Direction = selectedInterface.Direction;
         _configurationDetails.CableID.InitialValue = selectedInterface.CableID.Value;
         // The cable ID is hidden under IsMrc, although its value is still loaded.
         _configurationDetails.ShowCableID = !TaltezoProductUtils.IsMrc(Product);

         _configurationDetails.ConfigurationChanged += OnConfigurationChanged;
         InitializeIOProperties(_configurationDetails.Type.Value, selectedInterface, selectedInterface.PortSetup.Value);
      }


      #region Initialize methods

      /// <summary>
      /// Rebuilds the port editor for selectedIOType from portSetup, then the type-specific
      /// editors, with layout suspended for the whole rebuild. A port setup whose class does not
      /// match the type leaves no port editor. An editor is added to the panel only while the
      /// details group is expanded; otherwise configurationDetails_ConfigurationDetailsExpanded
      /// adds it later.
      /// </summary>
      private void InitializeIOProperties(InterfaceType selectedIOType, SharedProperties Interface, PortSetup portSetup)
      {
         SuspendLayout();

         UnloadIOPropertiesControls();

         var interfaceData = new InterfaceCollectionRequestEventArgs(selectedIOType, Interface);
         OnInterfaceCollectionRequested(interfaceData);
         switch (selectedIOType)
         {
            case InterfaceType.Serial:
               var serialSetup = portSetup as SerialPortSetup;
               if (serialSetup != null)
               {
                  InitializeSerialPortProperties(_serialProperties, interfaceData.InterfaceCollection, serialSetup);
                  // Each port editor is placed just under the details control, 5 pixels in from
                  // the left margin.
                  _serialProperties.Location = new System.Drawing.Point(Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
                  _serialProperties.Visible = true;
                  _serialProperties.Enabled = !Interface.ReadOnlyPortSetup;
                  // A read-only setup shows the advanced group already open, although the editor
                  // itself is disabled.
                  _serialProperties.grpAdvanced.Expanded = Interface.ReadOnlyPortSetup;
                  if (_configurationDetails.grpConfigurationDetails.Expanded)
                  {
                     pnlConfiguration.Controls.Add(_serialProperties);
                  }
               }
               break;
            case InterfaceType.Ethernet:
               var _setUp = portSetup as UdpPortSetup;
               if (_setUp != null)
               {
                  InitializeEthernetProperties(_ethernetProperties, Interface.Direction, interfaceData.InterfaceCollection, _setUp);
                  _ethernetProperties.Location = new System.Drawing.Point(Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
                  _ethernetProperties.Visible = true;
                  _ethernetProperties.Enabled = !Interface.ReadOnlyPortSetup;
                  if (_configurationDetails.grpConfigurationDetails.Expanded)
                  {
                     pnlConfiguration.Controls.Add(_ethernetProperties);
                  }
               }
               break;
            case InterfaceType.Analog:
               var setup = portSetup as AnalogPortSetup;
               if (setup != null)
               {
                  // Analog values are loaded with ConfigurationChanged detached; MinMaxTypeChanged
                  // is attached only after the values are loaded.
                  _analogProperties.ConfigurationChanged -= OnConfigurationChanged;
                  _analogProperties.Location = new System.Drawing.Point(Margin.Left + 5, _configurationDetails.Location.Y + _configurationDetails.Height);
                  _analogProperties.Visible = true;
                  _analogProperties.ChannelDataSource = interfaceData.InterfaceCollection;
                  if (_configurationDetails.grpConfigurationDetails.Expanded)
                  {
                     pnlConfiguration.Controls.Add(_analogProperties);
                  }
                  ParseAnalogProperties(setup);
                  _analogProperties.MinMaxTypeChanged += OnAnalogMinMaxTypeChanged;
                  _analogProperties.ConfigurationChanged += OnConfigurationChanged;

               }
               break;
         }
         InitializeDetailProperties(Interface);

         ResumeLayout(true);
      }

      /// <summary>
      /// Reloads an Ethernet editor: its five handlers are detached, the sources and values are
      /// loaded, and the handlers are reattached. Loading therefore raises nothing here, and
      /// repeated loads do not stack handlers.
      /// </summary>
      private void InitializeEthernetProperties(EthernetProperties control, NetworkDirection direction, ICollection<string> interfaceList, UdpPortSetup udpPortSetup)
      {
         control.ConfigurationChanged -= OnConfigurationChanged;
         control.NetworkTypeChanged -= OnNetworkTypeChanged;
         control.InvalidNetworkInterfaceClick -= OnEthernetInvalidNetworkInterfaceChange;
         control.AdvancedNetworkInterfaceClick -= OnEthernetAdvancedNetworkInterfaceClick;
         control.RequestDefaultIpAddress -= OnRequestDefaultIpAddress;

         // Interface names are shown with their IP address appended where one is known.
         control.LocalInterfaceDataSource = ConstructInterfaceList(interfaceList);
         control.NetworkDirection = direction;
         ParseEthernetProperties(control, udpPortSetup);
         control.ConfigurationChanged += OnConfigurationChanged;
         control.NetworkTypeChanged += OnNetworkTypeChanged;
         control.InvalidNetworkInterfaceClick += OnEthernetInvalidNetworkInterfaceChange;
         control.AdvancedNetworkInterfaceClick += OnEthernetAdvancedNetworkInterfaceClick;
         control.RequestDefaultIpAddress += OnRequestDefaultIpAddress;
      }

      /// <summary>
      /// Same detach, load and reattach order for the serial editor. Baud rates are requested from
      /// subscribers; the parity, data bits and stop bits lists are the ones set through the view's
      /// properties.
      /// </summary>
      private void InitializeSerialPortProperties(SerialProperties control, ICollection<string> serialPorts, SerialPortSetup serialPortSetup)
      {
         var interfaceData = new BaudRatesRequestEventArgs();
         OnBaudRatesRequest(interfaceData);
         control.ConfigurationChanged -= OnConfigurationChanged;
         control.SerialPortChanged -= OnSerialPropertiesPortChanged;
         control.InvalidPortClick -= OnSerialPropertiesInvalidPortChange;
         control.PortDataSource = serialPorts;
         control.BaudRateDataSource = interfaceData.BaudRates;
         control.ParityDataSource = _parity;
         control.DataBitsDataSource = _dataBits;
         control.StopBitsDataSource = _stopBits;
         ParseSerialProperties(control, serialPortSetup);
         control.ConfigurationChanged += OnConfigurationChanged;
         control.SerialPortChanged += OnSerialPropertiesPortChanged;
         control.InvalidPortClick += OnSerialPropertiesInvalidPortChange;
      }

      /// <summary>
      /// Returns the interface names with their IP address appended where IpAddressMap has a
      /// non-empty one; for example, an entry "A" mapped to "B" becomes "A (B)". Names missing from
      /// the map, or all names when the map is null, stay as given.
      /// </summary>
      private ICollection<string> ConstructInterfaceList(ICollection<string> interfaces)
      {
         string[] interfaceArray = interfaces.ToArray();
         for (int i = 0; i < interfaceArray.Length; i++)
         {
            if (IpAddressMap != null && IpAddressMap.ContainsKey(interfaceArray[i]) && !string.IsNullOrEmpty(IpAddressMap[interfaceArray[i]]))
            {
               interfaceArray[i] = string.Format("{0} ({1})", interfaceArray[i], IpAddressMap[interfaceArray[i]]);
            }
         }
         return interfaceArray;
      }

      /// <summary>
      /// Picks the type-specific editors for an object by testing its type in a fixed order; only
      /// the first matching branch runs. The parameter hides the SelectedInterface property, so the
      /// code here reads the object passed in. The simulation editor is added afterwards for input
      /// and in-out objects that support simulation.
      /// </summary>
      private void InitializeDetailProperties(SharedProperties SelectedInterface)
      {
         UnloadDetailPropertiesControls();
         if (SelectedInterface is ITelegramInProperties)
         {
            ITelegramInProperties telgramdata = (ITelegramInProperties)SelectedInterface;
            _telegramInControl.ConfigurationChanged -= OnConfigurationChanged;
            LocalizePropertiesControl(_telegramInControl);
            if (SelectedInterface is GyroProperties)
            {
               var gyroData = SelectedInterface as GyroProperties;
               var formatData = new FormatCollectionRequestEventArgs(EventArgument.PropertyType.GyroIn, gyroData);
               OnFormatCollectionRequested(formatData);
               _telegramInControl.CheckSumTest = GyroProperties.GyroFormatSupportsChecksumRequired;

               _telegramInControl.FormatDataSource = formatData.FormatList;
               _telegramInControl.Format.InitialValue = GyroProperties.GyroFormatToString(gyroData.Format.Value);
               _telegramInControl.FixedHeading.InitialValue = gyroData.FixedHeading.Value;
               _telegramInControl.GgaVtgInterval.InitialValue = gyroData.NmeaInterval.Value;
               _telegramInControl.ShowGgaVtgInterval = true;
            }
            else if (SelectedInterface is DpProperties)
            {
               var dpData = SelectedInterface as DpProperties;
               var formatData = new FormatCollectionRequestEventArgs(EventArgument.PropertyType.SensorIn, dpData);
               OnFormatCollectionRequested(formatData);
               _telegramInControl.CheckSumTest = DpProperties.DpFormatSupportsChecksumRequired;

               _telegramInControl.FormatDataSource = formatData.FormatList;
               _telegramInControl.Format.InitialValue = DpProperties.DpFormatToString(dpData.Format);
               _telegramInControl.ShowGgaVtgInterval = false;


               // A DP object is also loaded into the telegram-out editor, so DP rows show both
               // telegram editors; OnControlHeightChanged keeps the input editor below the output
               // editor.
               InitializeTelegramOutDetails(dpData);
            }

            _telegramInControl.Timeout.InitialValue = telgramdata.Timeout.Value;
            _telegramInControl.Interval.InitialValue = telgramdata.ExtInterval.Value;
            _telegramInControl.Priority.InitialValue = telgramdata.Priority.Value;
            _telegramInControl.PriorityAvailable = telgramdata.PriorityAvailable;
            // Priority is hidden when IsSeapath holds for Product, although its value is still
            // loaded.
            _telegramInControl.PriorityVisible = !TaltezoProductUtils.IsSeapath(Product);
            _telegramInControl.CheckSumRequired.InitialValue = telgramdata.CheckSumRequired.Value;
            _telegramInControl.Visible = true;
            // Editors of an object with an undefined port setup are shown but disabled.
            _telegramInControl.Enabled = !IsInvalid(SelectedInterface);
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_telegramInControl);
            }
            _telegramInControl.ConfigurationChanged += OnConfigurationChanged;
         }
         else if (SelectedInterface is TelegramOutProperties)
         {
            var data = (TelegramOutProperties)SelectedInterface;
            InitializeTelegramOutDetails(data);
         }
         else if (SelectedInterface is DgnssProperties)
         {
            var data = (DgnssProperties)SelectedInterface;
            InitializeDgnssDetailProperties(data);
         }
         else if (SelectedInterface is MrcAnalogProperties)
         {
            var ma = SelectedInterface as MrcAnalogProperties;
            _mrcAnalogControl.ConfigurationChanged -= OnConfigurationChanged;
            LocalizePropertiesControl(_mrcAnalogControl);
            var data = new FormatCollectionRequestEventArgs(Taltezo.ClientConfiguration.Windowed.View.EventArgument.PropertyType.AnalogOut, ma);
            OnFormatCollectionRequested(data);
            var mofData = new MonitoringPointCollectionRequestEventArgs(ma);
            OnMonitoringPointCollectionRequest(mofData);
            _mrcAnalogControl.Option.InitialValue = ma.Option;
            _mrcAnalogControl.Source.InitialValue = ma.Source;
            _mrcAnalogControl.Visible = true;
            _mrcAnalogControl.Enabled = !IsInvalid(SelectedInterface);
            // A remapped source is reported and committed at once through
            // VariableRemappingDetected.
            if (ma.SourceIsRemapped)
            {
               VariableRemappingDetected();
            }
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_mrcAnalogControl);
            }
            _mrcAnalogControl.ConfigurationChanged += OnConfigurationChanged;
         }
         else if (SelectedInterface is SeapathAnalogProperties)
         {
            var ma = SelectedInterface as SeapathAnalogProperties;
            _seapathAnalogControl.ConfigurationChanged -= OnConfigurationChanged;
            LocalizePropertiesControl(_seapathAnalogControl);
            var data = new FormatCollectionRequestEventArgs(Taltezo.ClientConfiguration.Windowed.View.EventArgument.PropertyType.AnalogOut, ma);
            OnFormatCollectionRequested(data);
            var mofData = new MonitoringPointCollectionRequestEventArgs(ma);
            OnMonitoringPointCollectionRequest(mofData);
            _seapathAnalogControl.MeasurementPointDataSource = mofData.MonitoringPoints;
            _seapathAnalogControl.OutputDataSource = data.FormatList;
            _seapathAnalogControl.MeasurementPoint.InitialValue = ma.MeasurementPoint;
            _seapathAnalogControl.Variable.InitialValue = ma.Variable;
            _seapathAnalogControl.Visible = true;
            _seapathAnalogControl.Enabled = !IsInvalid(SelectedInterface);
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_seapathAnalogControl);
            }
            _seapathAnalogControl.ConfigurationChanged += OnConfigurationChanged;
         }
         else if (SelectedInterface is VmsAnalogProperties)
         {
            // VMS analog editors appear only for the Analog type; the port setup must then be a
            // VmsAnalogPortSetup for its ValueType to be read.
            if (SelectedInterface.IOType == InterfaceType.Analog)
            {
               var vma = SelectedInterface as VmsAnalogProperties;
               _vmsAnalogControl.ConfigurationChanged -= OnConfigurationChanged;
               LocalizePropertiesControl(_vmsAnalogControl);
               _vmsAnalogControl.MinMaxType = (vma.PortSetup.Value as VmsAnalogPortSetup).ValueType;
               _vmsAnalogControl.RangeMin = vma.RangeMin;
               _vmsAnalogControl.RangeMax = vma.RangeMax;
               _vmsAnalogControl.Visible = true;
               _vmsAnalogControl.Enabled = !IsInvalid(SelectedInterface);
               if (_configurationDetails.grpConfigurationDetails.Expanded)
               {
                  pnlConfiguration.Controls.Add(_vmsAnalogControl);
               }
               _vmsAnalogControl.ConfigurationChanged += OnConfigurationChanged;
            }
         }
         else if (SelectedInterface is MrcProperties && SelectedInterface.Direction != NetworkDirection.In)
         {
            _imuParamControl.ConfigurationChanged -= OnConfigurationChanged;
            var mrc = SelectedInterface as MrcProperties;
            var formatData = new MruProtocolCollectionRequestEventArgs(mrc);
            OnMruProtocolCollectionRequest(formatData);
            _imuParamControl.ProtocolDataSource = formatData.ProtocolList;
            _imuParamControl.Initialize(Product);
            LocalizePropertiesControl(_imuParamControl);
            _imuParamControl.Visible = true;
            var interfaceData = new MonitoringPointCollectionRequestEventArgs(mrc);
            OnMonitoringPointCollectionRequest(interfaceData);
            _imuParamControl.InitializeMonitoringPoints(interfaceData.MonitoringPoints);
            _imuParamControl.Interval = mrc.Interval;
            _imuParamControl.Vars = mrc.Vars;
            _imuParamControl.Protocol = mrc.Protocol;
            // Token and MP both start from the stored token; on commit, the UseToken choice
            // decides which of the two is written back.
            _imuParamControl.Token = mrc.Token;
            _imuParamControl.MP = mrc.Token;
            if (mrc.VarsAreRemapped)
            {
               VariableRemappingDetected();
            }
            _imuParamControl.Visible = true;
            _imuParamControl.Enabled = !IsInvalid(SelectedInterface);
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_imuParamControl);
            }
            _imuParamControl.ConfigurationChanged += OnConfigurationChanged;
         }
         else if (SelectedInterface is NmeaProperties)
         {
            InitializeNmeaProperties(SelectedInterface);
         }
         else if (SelectedInterface is VmsMruProperties)
         {
            _mruControl.ConfigurationChanged -= OnConfigurationChanged;
            var mruProps = SelectedInterface as VmsMruProperties;
            LocalizePropertiesControl(_mruControl);
            _mruControl.EnableSeapathMode = false;
            // The format choices come from VmsMruProperties for this object, not from a request
            // event.
            _mruControl.FormatDataSource = VmsMruProperties.CreateMruFormatList(SelectedInterface);
            _mruControl.Format = mruProps.Format;
            _mruControl.DataSet = mruProps.DataSet;
            _mruControl.AutoConfigurate = mruProps.AutoConfigurate;
            _mruControl.ListenOnly = mruProps.ListenOnly;
            _mruControl.Visible = true;
            _mruControl.Enabled = !IsInvalid(SelectedInterface);

            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_mruControl);
            }
            _mruControl.ConfigurationChanged += OnConfigurationChanged;

            // A SeapathProperties object also shows the Seapath editor directly below the MRU
            // editor, which switches into Seapath mode.
            if (SelectedInterface is SeapathProperties)
            {
               _seapathControl.ConfigurationChanged -= OnConfigurationChanged;
               var sp = SelectedInterface as SeapathProperties;
               _seapathControl.Location = new System.Drawing.Point(Margin.Left + 5, _mruControl.Bottom);
               _mruControl.EnableSeapathMode = true;
               _seapathControl.MinimumSOG = sp.MinimumSOG;
               _seapathControl.DisableBin22Crc = sp.DisableBin22Crc;

               if (_configurationDetails.grpConfigurationDetails.Expanded)
               {
                  pnlConfiguration.Controls.Add(_seapathControl);
               }
               _seapathControl.ConfigurationChanged += OnConfigurationChanged;
            }
         }
         else if (SelectedInterface is RadioLinkProperties)
         {
            _radioLinkControl.ConfigurationChanged -= OnConfigurationChanged;

            var radioLinkProps = (RadioLinkProperties)SelectedInterface;
            LocalizePropertiesControl(_radioLinkControl);
            var interfaceType = new DataSourceRequestEventArgs(radioLinkProps, DataSourceType.RadioLink);
            OnDataSourceRequest(interfaceType);
            // The radio link editor needs a data source of ERadioLinkType values; any other type
            // throws ArgumentException.
            if (interfaceType.DataSourceType != typeof(RadioLinkProperties.ERadioLinkType))
            {
               throw new System.ArgumentException("Data source has the wrong type");
            }
            var mp = new MonitoringPointCollectionRequestEventArgs(radioLinkProps);
            OnMonitoringPointCollectionRequest(mp);

            _radioLinkControl.Visible = true;
            _radioLinkControl.Enabled = !IsInvalid(SelectedInterface);
            _radioLinkControl.InterfaceName.InitialValue = radioLinkProps.Name.Value;
            _radioLinkControl.Timeout.InitialValue = radioLinkProps.TimeOut.Value;
            // The timeout is shown only when IsSeadiff holds for Product, although its value is
            // loaded in every case.
            _radioLinkControl.ShowTimeout = TaltezoProductUtils.IsSeadiff(Product);
            _radioLinkControl.VesselID.InitialValue = radioLinkProps.VesselID.Value;

            _radioLinkControl.MonitoringPointDataSource = mp.MonitoringPoints;
            _radioLinkControl.MonitoringPoint.InitialValue = radioLinkProps.MonitoringPoint.Value;
            _radioLinkControl.Frequency.InitialValue = radioLinkProps.Frequency.Value;
            _radioLinkControl.SlotNumberDataSource = RadioLinkProperties.SlotNumbers;
            _radioLinkControl.SlotNumber.InitialValue = radioLinkProps.SlotNumber.Value;
            _radioLinkControl.Type = radioLinkProps.Type;
            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_radioLinkControl);
            }
            _radioLinkControl.ConfigurationChanged += OnConfigurationChanged;
         }
         if (SelectedInterface.Direction == NetworkDirection.In || SelectedInterface.Direction == NetworkDirection.InOut)
         {
            if (SelectedInterface is ISimulation)
            {
               _simulateControl.ConfigurationChanged -= OnConfigurationChanged;
               var simulatable = SelectedInterface as ISimulation;
               LocalizePropertiesControl(_simulateControl);
               _simulateControl.Simulate = simulatable.Simulate;
               _simulateControl.SimulationInterval = simulatable.SimulationInterval;
               _simulateControl.Visible = true;
               _simulateControl.Enabled = !IsInvalid(SelectedInterface);
               if (_configurationDetails.grpConfigurationDetails.Expanded)
               {
                  pnlConfiguration.Controls.Add(_simulateControl);
               }
               _simulateControl.ConfigurationChanged += OnConfigurationChanged;
            }
         }
      }

      /// <summary>
      /// Loads the DGNSS editor and, when the object has a radio, the radio editor below it. All
      /// handlers of both editors are detached during the load and reattached at the end. Throws
      /// ArgumentException if the DGNSS type source is not made of EDGNSSType values.
      /// </summary>
      private void InitializeDgnssDetailProperties(DgnssProperties dgnssProperties)
      {
         _dgnssControl.ConfigurationChanged -= OnConfigurationChanged;
         _dgnssControl.SupplierChanged -= OnDgnssSupplierChanged;
         _dgnssControl.FormatChanged -= OnDgnssFormatChanged;
         _dgnssControl.HeightChanged -= OnControlHeightChanged;

         LocalizePropertiesControl(_dgnssControl);
         var inputData = new DataSourceRequestEventArgs(dgnssProperties, DataSourceType.DgnssType);
         OnDataSourceRequest(inputData);
         if (inputData.DataSourceType != typeof(DgnssProperties.EDGNSSType))
         {
            throw new System.ArgumentException("Data source has the wrong type");
         }

         _dgnssControl.Visible = true;
         _dgnssControl.Enabled = !IsInvalid(SelectedInterface);
         _dgnssControl.InterfaceName.InitialValue = dgnssProperties.Name.Value;
         _dgnssControl.SupplierDataSource = _dgnssRtcmSuppliers;
         _dgnssControl.Supplier.InitialValue = dgnssProperties.Supplier.Value;
         _dgnssControl.AntennaDataSource = _dgnssAntennas;
         _dgnssControl.AntennaID.InitialValue = dgnssProperties.AntennaID.Value;
         _dgnssControl.Timeout.InitialValue = dgnssProperties.Timeout.Value;

         _dgnssControl.ShortRange.InitialValue = dgnssProperties.ShortRange.Value;

         _dgnssControl.TypeDataSource = inputData.DataSource;
         _dgnssControl.Type.InitialValue = dgnssProperties.Formats.Value;
         _dgnssControl.GgaInterval.InitialValue = dgnssProperties.GgaInterval.Value;

         // The GGA interval is shown only for unicast UDP; for a port setup that is not UDP, its
         // visibility is left as it was.
         var udpPortSetup = dgnssProperties.PortSetup.Value as UdpPortSetup;
         if (udpPortSetup != null)
         {
            _dgnssControl.ShowGgaInterval = !UdpPortSetup.IsMulticast(udpPortSetup.UdpType) && !UdpPortSetup.IsBroadCast(udpPortSetup.UdpType);
         }

         _dgnssControl.ShowAntenna = !TaltezoProductUtils.IsSeapath(Product);
         if (_configurationDetails.grpConfigurationDetails.Expanded)
         {
            pnlConfiguration.Controls.Add(_dgnssControl);
         }
         if (dgnssProperties.Radio != null)
         {
            var props = dgnssProperties.Radio;
            _dgps464Control.ConfigurationChanged -= OnConfigurationChanged;
            _dgps464Control.InterfaceTypeChanged -= OnDgps464SelectedTypeChanged;
            _dgps464Control.InvalidSerialPortClick -= OnDgps464InvalidSerialPortChange;
            _dgps464Control.PortSetupChanged -= OnDgps464InterfaceListDataChanged;
            _dgps464Control.DescriptionChanged -= OnDgps464InterfaceListDataChanged;

            _dgps464Control.Location = new System.Drawing.Point(Margin.Left + 5, _dgnssControl.Bottom);
            var radioTypeEvent = new AvaliableIOTypesRequestEventArgs(props);
            OnAvaliableIOTypesRequest(radioTypeEvent);

            var interfaceType = Dgps464Properties.FindDgps464RadioInterfaceType(props.Type);

            _dgps464Control.TypeSource = radioTypeEvent.IoTypesDictionary;
            _dgps464Control.Type.InitialValue = interfaceType;
            _dgps464Control.Description.InitialValue = props.Description.Value;
            _dgps464Control.CableID.InitialValue = props.CableID.Value;
            var interfaceData = new InterfaceCollectionRequestEventArgs(interfaceType, props);
            OnInterfaceCollectionRequested(interfaceData);

            // The radio editor shows one port value: the serial port name for a serial radio, the
            // remote IP for an Ethernet radio, and no port control otherwise.
            if (interfaceType == InterfaceType.Serial)
            {
               var serialSetup = props.PortSetup.Value as SerialPortSetup;
               _dgps464Control.SerialPortDataSource = interfaceData.InterfaceCollection;

               _dgps464Control.PortSetup.InitialValue = serialSetup.SerialPortKey.PortName;
            }
            else if (interfaceType == InterfaceType.Ethernet)
            {
               var udpSetup = props.PortSetup.Value as UdpPortSetup;
               _dgps464Control.PortSetup.InitialValue = udpSetup.RemoteIp;
            }
            else
            {
               _dgps464Control.HidePortSetupControl();
            }

            if (_configurationDetails.grpConfigurationDetails.Expanded)
            {
               pnlConfiguration.Controls.Add(_dgps464Control);
            }
            _dgps464Control.ConfigurationChanged += OnConfigurationChanged;
            _dgps464Control.InvalidSerialPortClick += OnDgps464InvalidSerialPortChange;
            _dgps464Control.PortSetupChanged += OnDgps464InterfaceListDataChanged;
            _dgps464Control.DescriptionChanged += OnDgps464InterfaceListDataChanged;

            _dgps464Control.InterfaceTypeChanged += OnDgps464SelectedTypeChanged;
         }
         else
         {
            // With no radio, any radio editor left from a previous selection is taken off the
            // panel.
            if (pnlConfiguration.Controls.Contains(_dgps464Control))
            {
               pnlConfiguration.Controls.Remove(_dgps464Control);
            }
         }

         _dgnssControl.ConfigurationChanged += OnConfigurationChanged;
         _dgnssControl.SupplierChanged += OnDgnssSupplierChanged;
         _dgnssControl.FormatChanged += OnDgnssFormatChanged;
         _dgnssControl.HeightChanged += OnControlHeightChanged;
      }
      /// <summary>
      /// Loads the NMEA editor. Each filter list is offered only when its data source has the
      /// expected element type; otherwise that filter is disabled and its values are not reloaded.
      /// The MWV filter can be used only while the NMEA filter includes MWV.
      /// </summary>
      private void InitializeNmeaProperties(SharedProperties SelectedInterface)
      {
         _nmeaControl.ConfigurationChanged -= OnConfigurationChanged;

         var nmeaProps = (NmeaProperties)SelectedInterface;
         LocalizePropertiesControl(_nmeaControl);
         var dataEventArgs = new DataSourceRequestEventArgs(nmeaProps, DataSourceType.NmeaFilter);
         OnDataSourceRequest(dataEventArgs);
         var xdrFilterEvent = new DataSourceRequestEventArgs(nmeaProps, DataSourceType.XdrFilter);
         OnDataSourceRequest(xdrFilterEvent);
         var miscFilterEvent = new DataSourceRequestEventArgs(nmeaProps, DataSourceType.MiscFilter);
         OnDataSourceRequest(miscFilterEvent);
         if (dataEventArgs.DataSourceType == typeof(NmeaType))
         {
            _nmeaControl.NmeaFilterDataSource = dataEventArgs.DataSource;
            _nmeaControl.NmeaFilter = nmeaProps.NmeaFilter;
            _nmeaControl.NmeaFilterEnabled = true;
         }
         else
         {
            _nmeaControl.NmeaFilterEnabled = false;
         }
         if (xdrFilterEvent.DataSourceType == typeof(XdrName))
         {
            _nmeaControl.XdrFilterDataSource = xdrFilterEvent.DataSource;
            _nmeaControl.XdrFilter = nmeaProps.XdrFilter;
            _nmeaControl.XdrFilterEnabled = true;
         }
         else
         {
            _nmeaControl.XdrFilterEnabled = false;
         }
         _nmeaControl.MwvFilter = nmeaProps.MwvFilter;
         // Read after the NMEA filter is assigned above, so it reflects this object's filter when
         // that filter was loaded.
         _nmeaControl.MwvFilterEnabled = _nmeaControl.NmeaFilter.Contains(NmeaType.MWV);
         if (miscFilterEvent.DataSourceType == typeof(MRU5DataFormat))
         {
            _nmeaControl.MiscFilterDataSource = miscFilterEvent.DataSource;
            _nmeaControl.MiscFilter = nmeaProps.MiscFilter;
            _nmeaControl.MiscFilterEnabled = true;
         }
         else
         {
            _nmeaControl.MiscFilterEnabled = false;
         }
         _nmeaControl.HeadingTalkerID = nmeaProps.HeadingTalkerID;
         _nmeaControl.Direction = nmeaProps.Direction;
         _nmeaControl.Enabled = !IsInvalid(SelectedInterface);
         _nmeaControl.Visible = true;
         if (_configurationDetails.grpConfigurationDetails.Expanded)
         {
            pnlConfiguration.Controls.Add(_nmeaControl);
         }
         _nmeaControl.ConfigurationChanged += OnConfigurationChanged;
      }
      /// <summary>
      /// Loads the telegram-out editor, with its three handlers detached during the load. Datum,
      /// NMEA message and options are each enabled only when their data source has the expected
      /// element type. Under IsDPS the monitoring point cannot be changed.
      /// </summary>
      private void InitializeTelegramOutDetails(TelegramOutProperties telegramOut)
      {
         _telegramOutControl.ConfigurationChanged -= OnConfigurationChanged;
         _telegramOutControl.FormatChanged -= OnTelegramOutFormatChanged;
         _telegramOutControl.HeightChanged -= OnControlHeightChanged;
         // When the telegram-in editor is on the panel, this editor goes just below it; otherwise
         // it goes below the port editor.
         if (pnlConfiguration.Contains(_telegramInControl))
         {
            _telegramOutControl.Location = new System.Drawing.Point(Margin.Left + 5, _telegramInControl.Bottom);
         }
         else
         {
            LocalizePropertiesControl(_telegramOutControl);
         }
         _telegramOutControl.Visible = true;
         _telegramOutControl.Enabled = !IsInvalid(telegramOut);

         var formatData = new FormatCollectionRequestEventArgs(EventArgument.PropertyType.TelegramOut, telegramOut);
         OnFormatCollectionRequested(formatData);
         _telegramOutControl.AllowUserEdit = telegramOut.AllowUserEdit;
         _telegramOutControl.Product = Product;

         // Format names arrive as a name-to-value text map and are turned into a source keyed by
         // format.
         _telegramOutControl.FormatDataSource = ConvertToTelegramOutFormatSource(formatData.FormatList);

         _telegramOutControl.Format.InitialValue = telegramOut.Output.Value;
         var dataEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.Datum);
         OnDataSourceRequest(dataEventArgs);
         if (dataEventArgs.DataSourceType == typeof(DatumType))
         {
            _telegramOutControl.DatumDataSource = dataEventArgs.DataSource;
            _telegramOutControl.Datum.InitialValue = telegramOut.Datum.Value;
            _telegramOutControl.DatumEnabled = true;
         }
         else
         {
            _telegramOutControl.DatumEnabled = false;
         }
         _telegramOutControl.Interval.InitialValue = telegramOut.Interval.Value;
         var mofEventArgs = new MonitoringPointCollectionRequestEventArgs(telegramOut);
         OnMonitoringPointCollectionRequest(mofEventArgs);
         _telegramOutControl.MonitoringPointDataSource = mofEventArgs.MonitoringPoints;
         _telegramOutControl.MonitoringPoint.InitialValue = telegramOut.MonitoringPoint.Value;
         var nmeaEventArgs = new DataSourceRequestEventArgs(telegramOut, DataSourceType.NmeaFilter);
         OnDataSourceRequest(nmeaEventArgs);
         if (nmeaEventArgs.DataSourceType == typeof(NmeaType))
         {
            _telegramOutControl.NmeaSelectionDataSource = nmeaEventArgs.DataSource;
            _telegramOutControl.NmeaSelection.InitialValue = telegramOut.NmeaMessage.Value;
            _telegramOutControl.NmeaSelectionEnabled = true;
         }
         else
         {
            _telegramOutControl.NmeaSelectionEnabled = false;
         }
         var toData = new DataSourceRequestEventArgs(telegramOut, DataSourceType.TelegramOption);
         OnDataSourceRequest(toData);
         if (toData.DataSourceType == typeof(TelegramOutProperties.TelegramOutOptionsNavEngine))
         {
            _telegramOutControl.OptionsDataSource = toData.DataSource;
            _telegramOutControl.Options.InitialValue = telegramOut.OptionsNavEngine.Value;
            _telegramOutControl.OptionsEnabled = true;
         }
         else
         {
            _telegramOutControl.OptionsEnabled = false;
         }
         if (TaltezoProductUtils.IsDPS(Product))
         {
            _telegramOutControl.MonitoringPointEnabled = false;
         }


         // The model's telegram type is shown as one box: checked means EVENT_DRIVEN, and any
         // other type shows unchecked.
         _telegramOutControl.IsEventDriven.InitialValue = (telegramOut.Type.Value == TelegramOutProperties.TelegramType.EVENT_DRIVEN);
         _telegramOutControl.NMEATalker.InitialValue = telegramOut.NmeaTalker.Value;
         _telegramOutControl.NMEATimeDecimals.InitialValue = telegramOut.NmeaTimePrec.Value;

         _telegramOutControl.BinaryMessageToken.InitialValue = telegramOut.BinaryMessageToken.Value;
         _telegramOutControl.LogToFile.InitialValue = telegramOut.File.Value;

         if (_configurationDetails.grpConfigurationDetails.Expanded)
         {
            pnlConfiguration.Controls.Add(_telegramOutControl);
         }
         _telegramOutControl.ConfigurationChanged += OnConfigurationChanged;
         _telegramOutControl.FormatChanged += OnTelegramOutFormatChanged;
         _telegramOutControl.HeightChanged += OnControlHeightChanged;
      }
      #endregion Initialize methods
      #region Private methods
      /// <summary>
      /// Places a detail editor 5 pixels in from the left margin, just below whichever port editor
      /// is on the panel, tested in the order serial, Ethernet, analog; when none of them is there,
      /// the location is left unchanged.
      /// </summary>
      private void LocalizePropertiesControl(CaldeviaUserControl propertiesControl)
      {
         // We want the control to be placed right below the control that is in the panel,
         // which we do not know, so we need to determine this
         if (pnlConfiguration.Contains(null))
         {
            propertiesControl.Location = new System.Drawing.Point(Margin.Left + 5, _serialProperties.Bottom);
         }
         else
         {
            if (pnlConfiguration.Contains(_serialProperties))
            {
               propertiesControl.Location = new System.Drawing.Point(Margin.Left + 5, _serialProperties.Bottom);
            }
            else if (pnlConfiguration.Contains(_ethernetProperties))
            {
               propertiesControl.Location = new System.Drawing.Point(Margin.Left + 5, _ethernetProperties.Bottom);
            }
            else if (pnlConfiguration.Contains(_analogProperties))
            {
               propertiesControl.Location = new System.Drawing.Point(Margin.Left + 5, _analogProperties.Bottom);
            }
         }
      }

      /// <summary>
      /// Keeps stacked editors apart when one changes height: the telegram-in editor follows the
      /// telegram-out editor, and the radio editor follows the DGNSS editor, each spaced by both
      /// controls' margins.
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
         else if (sender is DgnssPropertiesControl)
         {
            if (_dgps464Control.Visible)
            {
               _dgps464Control.Top = _dgnssControl.Bottom + _dgnssControl.Margin.Bottom + _dgps464Control.Margin.Top;
            }
         }
      }

      /// <summary>
      /// Turns a name-to-value map into a format-to-name map by parsing each value. When two
      /// entries parse to the same format, the first one met keeps it.
      /// </summary>
      private static IDictionary<TelegramOutProperties.TelegramOutFormat, string> ConvertToTelegramOutFormatSource(IDictionary<string, string> candidate)
      {
         var returnValue = new Dictionary<TelegramOutProperties.TelegramOutFormat, string>(candidate.Count);
         TelegramOutProperties.TelegramOutFormat local;

         foreach (var entry in candidate)
         {
            local = TelegramOutProperties.ParseFormatFromValueString(entry.Value);
            if (!returnValue.ContainsKey(local))
               returnValue.Add(local, entry.Key);
         }

         return returnValue;
      }
      /// <summary>
      /// Loads a serial setup into the editor. Under IsMrc the port cannot be changed, and the
      /// electrical interface is hidden and set to Unknown. Otherwise the electrical interface
      /// comes from CheckElectricSetting for the port. Data and stop bits are formatted with the
      /// framework culture, which CreateSerialPortSetup also uses to parse them back.
      /// </summary>
      private void ParseSerialProperties(SerialProperties control, SerialPortSetup properties)
      {
         if (TaltezoProductUtils.IsMrc(Product))
         {
            control.Port.InitialValue = properties.SerialPortKey.PortName.ToUpperInvariant();
            control.BaudRate.InitialValue = properties.BaudRate;
            control.Parity.InitialValue = SerialPortSetup.ParityToUpperFirstLetterString(properties.Parity);
            control.DataBits.InitialValue = properties.DataBits.ToString(ENFormat.FrameworkCulture);
            control.StopBits.InitialValue = properties.StopBits.ToString(ENFormat.FrameworkCulture);
            control.EnablePort = false;
            control.Electric.InitialValue = SerialPortSetup.EElectricalInterface.Unknown;
            control.VisibleElectric = false;
            return;
         }
         control.Port.InitialValue = properties.SerialPortKey.PortName.ToUpperInvariant();
         control.BaudRate.InitialValue = properties.BaudRate;
         control.Parity.InitialValue = SerialPortSetup.ParityToUpperFirstLetterString(properties.Parity);
         control.DataBits.InitialValue = properties.DataBits.ToString(ENFormat.FrameworkCulture);
         control.StopBits.InitialValue = properties.StopBits.ToString(ENFormat.FrameworkCulture);

         bool changeable;
         // The stored value may be replaced by the one the port imposes, and the box is locked
         // when the port does not allow a choice.
         var ei = CheckElectricSetting(properties.SerialPortKey.PortName, properties.ElectricalInterface, out changeable);
         control.Electric.InitialValue = ei;
         control.EnableElectric = changeable;
         control.VisibleElectric = true;
      }

      /// <summary>
      /// Decides the electrical interface for a port, and whether the user may change it, from the
      /// text the interface mapper gives for the port. "user" keeps value and allows changes;
      /// "unknown" gives the default and locks it; any other text is parsed as the interface and
      /// locked. With no text, a port that IsPortInvalid rejects keeps value and is locked, and any
      /// other port gets the default and stays changeable.
      /// </summary>
      private static SerialPortSetup.EElectricalInterface CheckElectricSetting(string port, SerialPortSetup.EElectricalInterface value, out bool changeable)
      {
         var returnValue = default(SerialPortSetup.EElectricalInterface);
         var info = NavEngineInterfaceMapper.Instance.GetElectricType(port);
         if (!string.IsNullOrEmpty(info))
         {
            if (string.Equals(info, "user", System.StringComparison.OrdinalIgnoreCase))
            {
               returnValue = value;
               changeable = true;
            }
            else if (string.Equals(info, "unknown", System.StringComparison.OrdinalIgnoreCase))
            {
               returnValue = default(SerialPortSetup.EElectricalInterface);
               changeable = false;
            }
            else
            {
               returnValue = SerialPortSetup.ParseElectricalInterface(info);
               changeable = false;
            }
         }
         else if (SerialPortSetup.IsPortInvalid(port))
         {
            returnValue = value;
            changeable = false;
         }
         else
         {
            changeable = true;
         }

         return returnValue;
      }

      /// <summary>
      /// Loads a UDP setup into an Ethernet editor; the local interface is fixed under IsMrc. If
      /// the editor cannot show the setup's UDP type, it shows "Unsupported configuration: "
      /// followed by the selected interface's translated port; null clears that message.
      /// </summary>
      private void ParseEthernetProperties(EthernetProperties control, UdpPortSetup properties)
      {
         control.EnableLocalInterface = !TaltezoProductUtils.IsMrc(Product);
         control.LocalInterface.InitialValue = properties.UdpPortKey.NetworkInterface;
         control.IpAddress.InitialValue = properties.RemoteIp;
         control.LocalPort.InitialValue = properties.UdpPortKey.LocalPort;
         control.RemotePort.InitialValue = properties.UdpPortKey.RemotePort;

         if (!control.CheckNetworkTypeMatch(properties.UdpType))
         {
            ISharedProperties selectedInterface = SelectedInterface;
            var eData = new RequestPortSetupTranslationEventArgs(selectedInterface, false);
            OnRequestPortSetupTranslation(eData);

            control.TypeMismatchError = "Unsupported configuration: " + eData.TranslatedPortString;
         }
         else
         {
            control.TypeMismatchError = null;
         }
      }

      /// <summary>
      /// Channel, type, interval and value type are always loaded; gain and offset only for
      /// Function setups, and min and max for any other type.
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
         if (properties.Type == AnalogPortType.Function)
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

      /// <summary>
      /// Takes only the three port editors off the panel; the type-specific editors stay.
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
      /// <summary>
      /// Takes every type-specific editor off the panel before a new set is chosen; an editor that
      /// is not on the panel is skipped.
      /// </summary>
      private void UnloadDetailPropertiesControls()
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
         if (pnlConfiguration.Controls.Contains(_imuParamControl))
         {
            pnlConfiguration.Controls.Remove(_imuParamControl);
         }
         if (pnlConfiguration.Controls.Contains(_nmeaControl))
         {
            pnlConfiguration.Controls.Remove(_nmeaControl);
         }
         if (pnlConfiguration.Controls.Contains(_simulateControl))
         {
            pnlConfiguration.Controls.Remove(_simulateControl);
         }
         if (pnlConfiguration.Controls.Contains(_mruControl))
         {
            pnlConfiguration.Controls.Remove(_mruControl);
         }
         if (pnlConfiguration.Controls.Contains(_seapathControl))
         {
            pnlConfiguration.Controls.Remove(_seapathControl);
         }
         if (pnlConfiguration.Controls.Contains(_radioLinkControl))
         {
            pnlConfiguration.Controls.Remove(_radioLinkControl);
         }
         if (pnlConfiguration.Controls.Contains(_mrcAnalogControl))
         {
            pnlConfiguration.Controls.Remove(_mrcAnalogControl);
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
      }

      /// <summary>
      /// Runs a full status pass over the list.
      /// </summary>
      private void CheckInterfacePortStatus()
      {
         UpdateInterfaceStatus();
      }

      /// <summary>
      /// Revalidates every checked row through InterfaceValidationRequest and paints its status
      /// image; unchecked rows get grey text and the Disabled image. _conflictedInterfaces is
      /// rebuilt from scratch with the alarm rows and their messages, then the conflict strip is
      /// refreshed for the selected row.
      /// </summary>
      private void UpdateInterfaceStatus()
      {
         _conflictedInterfaces.Clear();
         InitializeConflictText(null);
         foreach (ListViewItem item in inputOutputList.interfaceList.Items)
         {
            if (item != null)
            {
               if (item.Checked)
               {
                  string message = string.Empty;
                  // The Tag is passed as SharedProperties; a row tagged with another type reaches
                  // the validation request with null.
                  CommunicationConfigurationGrid.Status status = CheckInterfaceStatus(item.Tag as SharedProperties, out message);
                  item.ForeColor = CaldeviaColours.ControlText;
                  // Image keys are the status enum names, so the grid's images must be keyed by
                  // those names.
                  item.ImageKey = status.ToString();
                  if (status == CommunicationConfigurationGrid.Status.Alarm)
                  {
                     _conflictedInterfaces.Add(item, message);
                  }
               }
               if (!item.Checked)
               {
                  item.ForeColor = CaldeviaColours.DisabledControlText;
                  item.ImageKey = CommunicationConfigurationGrid.Status.Disabled.ToString();
               }
            }
         }
         InitializeConflictText(inputOutputList.SelectedItem);
      }
      /// <summary>
      /// Maps the subscriber's verdict to OK with an empty message, or to Alarm with the
      /// subscriber's message.
      /// </summary>
      private CommunicationConfigurationGrid.Status CheckInterfaceStatus(SharedProperties sharedPropertiesBaseClass, out string message)
      {
         var interfaceData = new InterfaceValidationRequestEventArgs(sharedPropertiesBaseClass);
         OnInterfaceValidationRequest(interfaceData);
         if (interfaceData.ValidationResult)
         {
            message = string.Empty;
            return CommunicationConfigurationGrid.Status.OK;
         }
         message = interfaceData.ValidationMessage;
         return CommunicationConfigurationGrid.Status.Alarm;
      }
      /// <summary>
      /// Rewrites the type, direction, port and description of the row whose Tag is this object;
      /// the name in column 0 and the undefined flag in column 5 are left alone. A full status pass
      /// follows even when no row matches.
      /// </summary>
      private void RefreshListItem(SharedProperties selectedClass)
      {
         foreach (ListViewItem item in inputOutputList.interfaceList.Items)
         {
            if (item != null && selectedClass != null && ReferenceEquals(item.Tag, selectedClass))
            {
               var eData = new RequestPortSetupTranslationEventArgs(selectedClass, false);
               OnRequestPortSetupTranslation(eData);
               item.SubItems[1].Text = SharedProperties.InterfaceTypeToString(selectedClass.IOType);
               item.SubItems[2].Text = SharedProperties.NetworkDirectionToString(selectedClass.Direction);
               item.SubItems[3].Text = eData.TranslatedPortString;
               item.SubItems[4].Text = selectedClass.Description.Value;
               break;
            }
         }
         CheckInterfacePortStatus();
      }
      /// <summary>
      /// Builds a new port setup from the port editors for ioType. Analog setups depend on the
      /// product: under IsMrc they are built from channel, source Id, option, gain and offset;
      /// under IsVMS or IsHMS from channel, interval, min, max and value type; otherwise as a
      /// Seapath function or min/max setup. The analog dirty flags are reset whichever fields were
      /// used. Any other type returns oldPortSetup unchanged.
      /// </summary>
      private PortSetup CreatePortSetup(PortSetup oldPortSetup, InterfaceType ioType)
      {
         PortSetup returnValue = null;

         switch (ioType)
         {
            case InterfaceType.Serial:
               returnValue = CreateSerialPortSetup(_serialProperties);
               break;
            case InterfaceType.Ethernet:
               returnValue = CreateEthernetPortSetup(_ethernetProperties, oldPortSetup);
               break;
            case InterfaceType.Analog:
               if (TaltezoProductUtils.IsMrc(Product))
               {
                  returnValue = MrcAnalogPortSetup.Create(_analogProperties.Channel.Value, _mrcAnalogControl.Source.Value.Id
                        , _mrcAnalogControl.Option.Value, _analogProperties.Gain.Value, _analogProperties.Offset.Value);
               }
               else if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
               {
                  returnValue = VmsAnalogPortSetup.Create(_analogProperties.Channel.Value, _analogProperties.Interval.Value, _analogProperties.Min.Value, _analogProperties.Max.Value, _analogProperties.ValueType.Value);
               }
               else
               {
                  if (_analogProperties.AnalogType.Value == AnalogPortType.Function)
                  {
                     returnValue = SeapathAnalogPortSetup.CreateFunctionSetup(_analogProperties.Channel.Value, _analogProperties.Gain.Value, _analogProperties.Offset.Value, _analogProperties.ValueType.Value);
                  }
                  else
                  {
                     returnValue = SeapathAnalogPortSetup.CreateMinMaxSetup(_analogProperties.Channel.Value, _analogProperties.Min.Value, _analogProperties.Max.Value, _analogProperties.ValueType.Value);
                  }
               }
               _analogProperties.Channel.ResetDirtyFlag();
               _analogProperties.Interval.ResetDirtyFlag();
               _analogProperties.Gain.ResetDirtyFlag();
               _analogProperties.Min.ResetDirtyFlag();
               _analogProperties.Offset.ResetDirtyFlag();
               _analogProperties.Max.ResetDirtyFlag();
               _analogProperties.ValueType.ResetDirtyFlag();
               break;
            default: // aka InterfaceType.Undefined
               returnValue = oldPortSetup;
               break;
         }
         return returnValue;
      }

      /// <summary>
      /// Builds a serial setup from the editor's text values and resets the six serial dirty flags.
      /// Data and stop bits are parsed with the framework culture they were written in.
      /// </summary>
      private PortSetup CreateSerialPortSetup(SerialProperties control)
      {
         PortSetup returnValue = CreateSerialPortSetup(control.Port.Value, control.BaudRate.Value,
                                                       SerialPortSetup.ParseParity(control.Parity.Value),
                                                       byte.Parse(control.DataBits.Value, ENFormat.FrameworkCulture),
                                                       byte.Parse(control.StopBits.Value, ENFormat.FrameworkCulture),
                                                       control.Electric.Value);
         control.Port.ResetDirtyFlag();
         control.BaudRate.ResetDirtyFlag();
         control.Parity.ResetDirtyFlag();
         control.DataBits.ResetDirtyFlag();
         control.StopBits.ResetDirtyFlag();
         control.Electric.ResetDirtyFlag();
         return returnValue;
      }

      /// <summary>
      /// Under IsMrc the port is taken from the interface name: "COM" plus its text from the ninth
      /// character on, so Interface must be at least eight characters long; the port and electrical
      /// arguments are ignored. Otherwise a port of "none", in any case, gives null, and the
      /// electrical interface is stored as Unknown when the port does not allow choosing it.
      /// </summary>
      private PortSetup CreateSerialPortSetup(string port, SerialPortSetup.EBaudRate baudRate, SerialPortSetup.EParity parity, byte dataBits, byte stopBits, SerialPortSetup.EElectricalInterface electricInterface)
      {
         PortSetup returnValue = null;
         if (TaltezoProductUtils.IsMrc(Product))
         {
            returnValue = MrcSerialPortSetup.Create("COM" + _configurationDetails.Interface.Substring(8),
                  baudRate,
                  parity,
                  dataBits,
                  stopBits);

         }
         else
         {
            if (!string.Equals(port, "none", System.StringComparison.OrdinalIgnoreCase))
            {
               var inputElectricIntf = electricInterface;
               bool changeable;
               // Only the changeable flag is used; the interface value this returns is not used.
               CheckElectricSetting(port, inputElectricIntf, out changeable);
               if (!changeable)
               {
                  inputElectricIntf = SerialPortSetup.EElectricalInterface.Unknown;
               }
               returnValue = SerialPortSetup.Create(port, baudRate, parity, dataBits, stopBits, inputElectricIntf);
            }
         }
         return returnValue;
      }

      private static PortSetup CreateDgps464SerialPortSetup(string port)
      {
         return Dgps464SerialPortSetup.Create(port);
      }

      /// <summary>
      /// Builds a UDP setup from the Ethernet editor and resets its five dirty flags.
      /// </summary>
      private PortSetup CreateEthernetPortSetup(EthernetProperties control, PortSetup oldPortSetup)
      {
         PortSetup returnValue = CreateEthernetPortSetup(oldPortSetup, control.LocalInterface.Value, control.LocalPort.Value, control.RemotePort.Value, control.NetworkTransferType.Value, control.IpAddress.Value);
         control.LocalInterface.ResetDirtyFlag();
         control.LocalPort.ResetDirtyFlag();
         control.RemotePort.ResetDirtyFlag();
         control.NetworkTransferType.ResetDirtyFlag();
         control.IpAddress.ResetDirtyFlag();
         return returnValue;
      }

      /// <summary>
      /// If the setup factory rejects the values with ArgumentException, oldPortSetup is kept in
      /// place.
      /// </summary>
      private PortSetup CreateEthernetPortSetup(PortSetup oldPortSetup, string localInterface, string localPort,
                                                string remotePort, UdpPortSetup.EUdpType transferType, string ipAddress)
      {
         PortSetup returnValue = null;
         if (TaltezoProductUtils.IsMrc(Product))
         {
            try
            {
               var setup = oldPortSetup as MrcUdpPortSetup;
               var key = setup.PortKey as MrcUdpPortKey;
               // Under MRC only the port and IP address come from the controls; protocol,
               // interval, token and variables are carried over from the old setup. An output
               // takes the remote port, any other direction the local port.
               returnValue = MrcUdpPortSetup.Create(key.PortName, setup.Direction == InterfaceDirection.Out ? remotePort : localPort, setup.Protocol, ipAddress, setup.Interval, setup.Token, setup.Variables);
            }
            catch (System.ArgumentException)
            {
               returnValue = oldPortSetup;
            }
         }
         else
         {
            try
            {
               // An editor value of "..." is passed on as "any".
               returnValue = UdpPortSetup.Create(localInterface, localPort, remotePort, transferType, ipAddress == "..." ? "any" : ipAddress);
            }
            catch (System.ArgumentException)
            {
               returnValue = oldPortSetup;
            }
         }
         return returnValue;
      }

      private static PortSetup CreateDgps464EthernetPortSetup(string ipAddress)
      {
         return Dgps464UdpPortSetup.Create(ipAddress);
      }
      #endregion

      /// <summary>
      /// When focus leaves the view while details are loaded, the list returns to full height, and
      /// all editors, including the details control, are removed.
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

      // model wants to enable
      private bool SetEnabledRow(System.Windows.Forms.ListViewItem row)
      {
         // Checks the row, shows the OK image and records its index as checked. Returns true only
         // when the box actually changed, which tells OnConfigurationChanged to reload the
         // details.
         if (!row.Checked)
         {
            row.Checked = true;
            row.ImageKey = CommunicationConfigurationGrid.Status.OK.ToString();
            int index = _interfaceList.IndexOf(row.Tag as SharedProperties);
            if (!_checkedItems.Contains(index))
            {
               _checkedItems.Add(index);
            }
            if (_uncheckedItems.Contains(index))
            {
               _uncheckedItems.Remove(index);
            }
            return true;
         }
         return false;
      }
      // model wants to disable
      private bool SetDisabledRow(System.Windows.Forms.ListViewItem row)
      {
         // Greys the row, unchecks it, shows the Disabled image and records its index as
         // unchecked; returns true only when the row was checked.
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

      // model wants to undefine
      private void SetUndefinedRow(System.Windows.Forms.ListViewItem row)
      {
         // Unchecks and greys the row. The image is Disabled when the setup IsNone and Warning
         // otherwise, and the index is recorded as unchecked.
         row.ForeColor = CaldeviaColours.DisabledControlText;
         row.Checked = false;

         var interfaceBase = row.Tag as ISharedProperties;
         if (interfaceBase.PortSetup.Value.IsNone)
         {
            row.ImageKey = CommunicationConfigurationGrid.Status.Disabled.ToString();
         }
         else
         {
            row.ImageKey = CommunicationConfigurationGrid.Status.Warning.ToString();
         }

         _uncheckedItems.Add(_interfaceList.IndexOf(row.Tag as SharedProperties));
      }
      #endregion
      #region ICommunicationView implementation.
      /// <summary>
      /// Also handled by the view itself (see the constructor); other subscribers learn that the
      /// selected object may have changed.
      /// </summary>
      public event EventHandler ConfigurationChanged;
      /// <summary>
      /// Request events below share one pattern: the view creates an args object, raises the event
      /// through its On method, and reads the answer from the same object. With no subscriber, the
      /// args keep whatever their constructor gave them.
      /// </summary>
      public event EventHandler<InterfaceEnableChangedEventArgs> InterfaceEnableChanged;
      public event EventHandler<FormatCollectionRequestEventArgs> FormatCollectionRequested;
      public event EventHandler<InterfaceCollectionRequestEventArgs> InterfaceCollectionRequest;
      public event EventHandler<MruProtocolCollectionRequestEventArgs> MruProtocolCollectionRequest;
      public event EventHandler<NetworkDirectionCollectionRequestEventArgs> NetworkDirectionCollectionRequest;
      public event EventHandler<AvaliableIOTypesRequestEventArgs> AvaliableIOTypesRequest;
      public event EventHandler<BaudRatesRequestEventArgs> BaudRatesRequest;
      public event EventHandler<DefaultPortSetupRequestEventArgs> DefaultPortSetupRequest;
      public event EventHandler<DataSourceRequestEventArgs> DataSourceRequest;
      public event EventHandler<MonitoringPointCollectionRequestEventArgs> MonitoringPointCollectionRequest;
      public event EventHandler<SharedPropertiesCancelEventArgs> ReadOnlyTelegramOutFormatClick;
      public event EventHandler<RequestPortSetupTranslationEventArgs> RequestPortSetupTranslation;
      public event EventHandler<CascadingUpdateEventArgs> CascadingUpdate;
      public event EventHandler<InterfaceValidationRequestEventArgs> InterfaceValidationRequest;
      public event EventHandler<InterfaceChangedEventArgs> InterfaceChanged;
      public event EventHandler<SharedPropertiesCancelEventArgs> InvalidSerialPortClick;
      public event EventHandler<SharedPropertiesCancelEventArgs> InvalidEthernetInterfaceClick;
      public event EventHandler<SharedPropertiesCancelEventArgs> AdvancedEthernetInterfaceClick;
      public event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress;
      public event EventHandler<DgnssFormatChangedEventArgs> DgnssFormatChanged;
      /// <summary>
      /// Explicit interface member that forwards to the control's own Enabled, which
      /// OnEnabledChanged reacts to.
      /// </summary>
      bool ICommunicationView.Enabled
      {
         get
         {
            return Enabled;
         }
         set
         {
            Enabled = value;
         }
      }
      #endregion
      #region ICollection Properties
      /// <summary>
      /// The list InitializeList builds rows from. A replacement takes effect on the next
      /// InitializeList, and the index bookkeeping assumes the rows were built from the current
      /// list.
      /// </summary>
      public List<SharedProperties> InterfaceList
      {
         get { return _interfaceList; }
         set { _interfaceList = value; }
      }

      public List<SharedProperties> AvaliableInterfaceList
      {
         get { return _avaliableInterfaceList; }
         set { _avaliableInterfaceList = value; }
      }
      /// <summary>
      /// Rebuilds every row from _interfaceList, skipping Exclude objects, after clearing the check
      /// tracking. With preserveSelection, the previously selected object is selected again by
      /// reference if it still has a row. After a status pass, the details group is collapsed.
      /// </summary>
      public void InitializeList(bool preserveSelection)
      {
         SharedProperties old = null;
         if (preserveSelection)
         {
            old = SelectedInterface;
         }


         inputOutputList.interfaceList.Items.Clear();
         _uncheckedItems.Clear();
         _checkedItems.Clear();
         foreach (var item in _interfaceList)
         {
            if (!item.Exclude)
            {
               var newRow = PopulateListRow(item);
               inputOutputList.interfaceList.Items.Add(newRow);
               if (item is DgnssProperties)
               {
                  var dgnss = item as DgnssProperties;
                  // Removed before it is added, so repeated rebuilds leave the DGNSS object with a
                  // single subscription to this handler.
                  dgnss.Dgps464RadioUpdated -= OnDgps464RadioUpdated;
                  dgnss.Dgps464RadioUpdated += OnDgps464RadioUpdated;
               }
            }
         }
         CheckInterfacePortStatus();
         _configurationDetails.grpConfigurationDetails.Expanded = false;

         if (old != null)
         {
            ListViewItem fnd = null;
            int index = 0;
            // Reselection matches by object reference, so an equal but distinct object does not
            // count.
            while (fnd == null && index < inputOutputList.interfaceList.Items.Count)
            {
               ListViewItem item = inputOutputList.interfaceList.Items[index++];
               if (ReferenceEquals(item.Tag, old))
               {
                  fnd = item;
               }
            }

            if (fnd != null)
            {
               fnd.Selected = true;
            }
         }
      }

      /// <summary>
      /// Finds the row whose Tag is this object and refreshes it in place, or builds a new detached
      /// row with six empty columns, which the caller must add to the list. A null object gives
      /// null.
      /// </summary>
      private ListViewItem PopulateListRow(SharedProperties baseList)
      {
         if (baseList != null)
         {
            foreach (ListViewItem item in this.inputOutputList.Items)
            {
               if (ReferenceEquals(item.Tag, baseList))
               {
                  PopulateListRow(baseList, item);
                  return item;
               }
            }

            var interfaceData = new ListViewItem(new string[6]);
            PopulateListRow(baseList, interfaceData);
            return interfaceData;
         }
         return null;
      }

      /// <summary>
      /// Fills a row's six columns and ties it to the object through Tag, then sets its state: an
      /// undefined port setup takes precedence, then disabled or invalid, and otherwise the row is
      /// enabled. Rows with fewer than six columns are left alone.
      /// </summary>
      private void PopulateListRow(SharedProperties baseList, ListViewItem row)
      {
         if (row.SubItems.Count >= 6)
         {
            var eData = new RequestPortSetupTranslationEventArgs(baseList, false);
            OnRequestPortSetupTranslation(eData);
            row.SubItems[0].Text = baseList.DisplayName;
            row.SubItems[1].Text = SharedProperties.InterfaceTypeToString(baseList.IOType);
            row.SubItems[2].Text = SharedProperties.NetworkDirectionToString(baseList.Direction);
            row.SubItems[3].Text = eData.TranslatedPortString;
            row.SubItems[4].Text = baseList.Description.Value;
            row.SubItems[5].Text = baseList.IsUndefinedPortSetup.ToString();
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

      #endregion
      #region Remaining public properties
      /// <summary>
      /// Write-only choice lists set by whoever configures the view; the editors take some of them
      /// as data sources when an interface is loaded.
      /// </summary>
      public IDictionary<SerialPortSetup.EElectricalInterface, string> Electric { set { _electric = value; } }
      public List<string> Parity { set { _parity = value; } }
      public List<string> MP { set { _mp = value; } }
      public IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes { set { _dgnssRollBytes = value; } }
      public IDictionary<DgnssProperties.E6of8, string> DGNSS6of8 { set { _dgnss6of8 = value; } }
      public ICollection<string> DGNSSRtcmSuppliers { set { _dgnssRtcmSuppliers = value; } }
      public ICollection<string> DataBits { set { _dataBits = value; } }
      public ICollection<string> StopBits { set { _stopBits = value; } }
      public IDictionary<int, string> DgnssAntennas { set { _dgnssAntennas = value; } }
      public string[] FlowControl { set { _flowControl = value; } }
      public Dictionary<string, string> Protocol { set { _protocol = value; } }
      public Dictionary<string, string> ProtocolIn { set { _protocolIn = value; } }
      public Dictionary<string, string> ProtocolOut { set { _protocolOut = value; } }
      public Dictionary<string, string> ProtocolInOut { set { _protocolInOut = value; } }
      /// <summary>
      /// Interface name to IP address, read only by ConstructInterfaceList; it may be null.
      /// </summary>
      public Dictionary<string, string> IpAddressMap { private get; set; }

      /// <summary>
      /// True when the last status pass found a checked row that failed validation.
      /// </summary>
      public bool HasConflicts
      {
         get
         {
            return _conflictedInterfaces.Count > 0;
         }
      }
      #endregion
      #region Utility methods
      /// <summary>
      /// Passes each panel specification's name, location and visibility to SetControlProperties.
      /// </summary>
      public void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels)
      {
         foreach (ConfigurationPanelSpecification item in panels.Values)
         {
            SetControlProperties(item.Name, item.Location, item.Visible);
         }
      }
      #endregion

      #region overrides
      /// <summary>
      /// Raisers for the request events; each one does nothing when there are no subscribers.
      /// </summary>
      private void OnFormatCollectionRequested(FormatCollectionRequestEventArgs e)
      {
         if (FormatCollectionRequested != null)
         {
            FormatCollectionRequested(this, e);
         }
      }

      private void OnInterfaceCollectionRequested(InterfaceCollectionRequestEventArgs e)
      {
         if (InterfaceCollectionRequest != null)
         {
            InterfaceCollectionRequest(this, e);
         }
      }
      private void OnMruProtocolCollectionRequest(MruProtocolCollectionRequestEventArgs e)
      {
         if (MruProtocolCollectionRequest != null)
         {
            MruProtocolCollectionRequest(this, e);
         }
      }
      private void OnNetworkDirectionCollectionRequest(NetworkDirectionCollectionRequestEventArgs e)
      {
         if (NetworkDirectionCollectionRequest != null)
         {
            NetworkDirectionCollectionRequest(this, e);
         }
      }
      private void OnAvaliableIOTypesRequest(AvaliableIOTypesRequestEventArgs e)
      {
         if (AvaliableIOTypesRequest != null)
         {
            AvaliableIOTypesRequest(this, e);
         }
      }
      private void OnBaudRatesRequest(BaudRatesRequestEventArgs e)
      {
         if (BaudRatesRequest != null)
         {
            BaudRatesRequest(this, e);
         }
      }
      private void OnDefaultPortSetupRequest(DefaultPortSetupRequestEventArgs e)
      {
         if (DefaultPortSetupRequest != null)
         {
            DefaultPortSetupRequest(this, e);
         }
      }
      private void OnDataSourceRequest(DataSourceRequestEventArgs e)
      {
         if (DataSourceRequest != null)
         {
            DataSourceRequest(this, e);
         }
      }
      private void OnMonitoringPointCollectionRequest(MonitoringPointCollectionRequestEventArgs e)
      {
         if (MonitoringPointCollectionRequest != null)
         {
            MonitoringPointCollectionRequest(this, e);
         }
      }

      private void OnInterfaceEnableChanged(InterfaceEnableChangedEventArgs e)
      {
         if (InterfaceEnableChanged != null)
         {
            InterfaceEnableChanged(this, e);
         }
      }
      /// <summary>
      /// Disabling the view puts a notice in the list's message area.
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
      /// Tells the user that stored variables were remapped, adding a menu hint under IsMrc, and
      /// then commits at once so the remapped values reach the model.
      /// </summary>
      private void VariableRemappingDetected()
      {
         string msg = "A MRU variable mapping was detected:\n\rOne or more variables has changed source identifier. Configuration needs to be saved.";
         if (TaltezoProductUtils.IsMrc(Product))
         {
            msg += "\n\r\n\rSelect \"Send to MRU\" or \"Save\" from the \"Configuration\" menu.";
         }

         CaldeviaMessageBox.Show(msg, "MRU variable mapping", MessageButtons.OK, MessageIcons.None);
         OnConfigurationChanged(this, EventArgs.Empty);
      }
      #endregion

      #region Component Designer generated code
      private System.ComponentModel.IContainer components;
      private CaldeviaGroupBox grpInputOutputList;
      private CommunicationConfigurationGrid inputOutputList;
      private CaldeviaScrollPanel pnlConfiguration;
      private CaldeviaLabel lblStatusLabel;
      public PictureBox pbLed;
      private CaldeviaPanel conflictPanel;

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout: the list group at (10, 3), the editors panel at (10, 275), and the
      /// conflict strip with the LED and label at (10, 649), hidden. Leave is wired to collapse the
      /// view.
      /// </summary>
      private void InitializeComponent()
      {
         grpInputOutputList = new CaldeviaGroupBox();
         inputOutputList = new CommunicationConfigurationGrid();
         pnlConfiguration = new CaldeviaScrollPanel();
         lblStatusLabel = new CaldeviaLabel();
         pbLed = new PictureBox();
         conflictPanel = new CaldeviaPanel();
         grpInputOutputList.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)pbLed).BeginInit();
         conflictPanel.SuspendLayout();
         SuspendLayout();
         // 
         // grpInputOutputList
         // 
         grpInputOutputList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         grpInputOutputList.Controls.Add(inputOutputList);
         grpInputOutputList.Location = new System.Drawing.Point(10, 3);
         grpInputOutputList.Name = "grpInputOutputList";
         grpInputOutputList.Size = new System.Drawing.Size(695, 266);
         grpInputOutputList.TabIndex = 0;
         grpInputOutputList.TabStop = false;
         grpInputOutputList.Text = "Input/Output list";
         // 
         // inputOutputList
         // 
         inputOutputList.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
         inputOutputList.Dock = DockStyle.Fill;
         inputOutputList.Location = new System.Drawing.Point(3, 16);
         inputOutputList.Message = "";
         inputOutputList.Name = "inputOutputList";
         inputOutputList.Size = new System.Drawing.Size(689, 247);
         inputOutputList.TabIndex = 0;
         // 
         // pnlConfiguration
         // 
         pnlConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         pnlConfiguration.AutoPositionControls = true;
         pnlConfiguration.AutoScroll = true;
         pnlConfiguration.Location = new System.Drawing.Point(10, 275);
         pnlConfiguration.Name = "pnlConfiguration";
         pnlConfiguration.Size = new System.Drawing.Size(695, 372);
         pnlConfiguration.TabIndex = 1;
         // 
         // lblStatusLabel
         // 
         lblStatusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         lblStatusLabel.AutoSize = true;
         lblStatusLabel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
         lblStatusLabel.FontColour = CaldeviaColourTypes.Black;
         lblStatusLabel.FontType = CaldeviaFontTypes.Normal;
         lblStatusLabel.ForeColor = System.Drawing.Color.Black;
         lblStatusLabel.Location = new System.Drawing.Point(22, 2);
         lblStatusLabel.Name = "lblStatusLabel";
         lblStatusLabel.Size = new System.Drawing.Size(73, 15);
         lblStatusLabel.TabIndex = 2;
         lblStatusLabel.Text = "Placeholder";
         lblStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // pbLed
         // 
         pbLed.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         pbLed.ImageLocation = "";
         pbLed.Location = new System.Drawing.Point(0, 1);
         pbLed.Name = "pbLed";
         pbLed.Size = new System.Drawing.Size(16, 16);
         pbLed.TabIndex = 13;
         pbLed.TabStop = false;
         // 
         // conflictPanel
         // 
         conflictPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         conflictPanel.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
         conflictPanel.Controls.Add(lblStatusLabel);
         conflictPanel.Controls.Add(pbLed);
         conflictPanel.DrawEdge = false;
         conflictPanel.Location = new System.Drawing.Point(10, 649);
         conflictPanel.Name = "conflictPanel";
         conflictPanel.Size = new System.Drawing.Size(695, 20);
         conflictPanel.TabIndex = 14;
         conflictPanel.Visible = false;
         // 
         // CommunicationView
         // 
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         Controls.Add(conflictPanel);
         Controls.Add(pnlConfiguration);
         Controls.Add(grpInputOutputList);
         Name = "CommunicationView";
         Size = new System.Drawing.Size(716, 672);
         Leave += CommunicationConfigurationView_Leave;
         grpInputOutputList.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)pbLed).EndInit();
         conflictPanel.ResumeLayout(false);
         conflictPanel.PerformLayout();
         ResumeLayout(false);
      }
      #endregion
   }
}
