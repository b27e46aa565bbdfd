/*
 * Supplies the event wiring, construction and format-unlock handling for a communication view that
 * shows an input/output list above a configuration panel. The default constructor builds the
 * controls and subscribes to the list, the detail panel and three property controls. The other
 * constructor chains to it and then shows or hides the MRC filter table. When a telegram-out
 * format changes, the view asks for the option data source for the selected interface and enables
 * only the options that source offers. The DGNSS, telegram-out and telegram-in format buttons each
 * raise a cancelable request carrying the selected interface. Unless a subscriber cancels it, the
 * matching control's advanced settings are released and ms is invoked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Common;
using Taltezo.ClientConfiguration.Windowed.Configuration.Subconfiguration.Implementation;
using Taltezo.ClientConfiguration.Windowed.Extensibility;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Utils;
using Taltezo.UI.List;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class CommunicationView : BaseView, ICommunicationView
    {
        #region Event Declarations

        /// <summary>
        /// Subscriptions are combined into nf instead of a field-like event, and the other events
        /// do the same with ng through nm. Raising an event therefore means invoking that member
        /// directly, as OnRequestDefaultIpAddress does with nj.
        /// </summary>
        public event EventHandler<InterfaceChangedEventArgs> InterfaceChanged
        {
            add { nf += value; }
            remove { nf -= value; }
        }

        public event EventHandler<SharedPropertiesCancelEventArgs> InvalidSerialPortClick
        {
            add { ng += value; }
            remove { ng -= value; }
        }

        public event EventHandler<SharedPropertiesCancelEventArgs> InvalidEthernetInterfaceClick
        {
            add { nh += value; }
            remove { nh -= value; }
        }

        public event EventHandler<SharedPropertiesCancelEventArgs> AdvancedEthernetInterfaceClick
        {
            add { ni += value; }
            remove { ni -= value; }
        }

        public event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress
        {
            add { nj += value; }
            remove { nj -= value; }
        }

        public event EventHandler<DgnssInterfaceChangedEventArgs> DgnssInterfaceChanged
        {
            add { nk += value; }
            remove { nk -= value; }
        }

        public event EventHandler<DgnssFormatChangedEventArgs> DgnssFormatChanged
        {
            add { nl += value; }
            remove { nl -= value; }
        }

        public event EventHandler<MrcListFilterOptionChangedEventArgs> MrcListFilterChanged
        {
            add { nm += value; }
            remove { nm -= value; }
        }

        #endregion

        #region Member Variables

        private List<SharedProperties> _interfaceList = new List<SharedProperties>();
        private List<SharedProperties> _avaliableInterfaceList = new List<SharedProperties>();
        private readonly Dictionary<ListViewItem, string> _conflictedInterfaces = new Dictionary<ListViewItem, string>();
        private readonly List<int> _checkedItems = new List<int>();
        private readonly List<int> _uncheckedItems = new List<int>();
        /// <summary>
        /// Each detail control is created once with the view and reused for every selection;
        /// readonly fixes the reference but not the control's contents.
        /// </summary>
        private readonly ConfigurationDetails _configurationDetails = new ConfigurationDetails();
        private readonly SerialProperties _serialProperties = new SerialProperties();
        private readonly EthernetProperties _ethernetProperties = new EthernetProperties();
        private readonly AnalogPropertiesControl _analogProperties = new AnalogPropertiesControl();
        private readonly TelegramInPropertiesControl _telegramInControl = new TelegramInPropertiesControl();
        private readonly TelegramOutPropertiesControl _telegramOutControl = new TelegramOutPropertiesControl();
        private readonly DgnssPropertiesControl _dgnssControl = new DgnssPropertiesControl();
        private readonly SeapathAnalogPropertiesControl _seapathAnalogControl = new SeapathAnalogPropertiesControl();
        private readonly VmsAnalogPropertiesControl _vmsAnalogControl = new VmsAnalogPropertiesControl();
        private readonly NmeaPropertiesControl _nmeaControl = new NmeaPropertiesControl();
        private readonly MotionInPropertiesControl _motionControl = new MotionInPropertiesControl();
        private readonly SeapathPropertiesControl _seapathControl = new SeapathPropertiesControl();
        private readonly RadioLinkPropertiesControl _radioLinkControl = new RadioLinkPropertiesControl();
        private readonly Dgps464RadioPropertiesControl _dgps464Control = new Dgps464RadioPropertiesControl();
        private readonly PropSensorPropertiesControl _propSensorControl = new PropSensorPropertiesControl();

        /// <summary>
        /// Starts true, so the list is treated as expanded until the code records otherwise.
        /// </summary>
        private bool _ioListCurrExpanded = true;

        #endregion

        /// <summary>
        /// Chaining to the parameterless constructor runs InitializeComponent first, so
        /// tblMrcFilterPlaceHolder exists before its Visible flag is set. When the table is hidden,
        /// the method returns early and skips the filtering setup.
        /// </summary>
        public CommunicationView(bool showMrcFilterTable)
            : this()
        {
            tblMrcFilterPlaceHolder.Visible = showMrcFilterTable;
            if (!showMrcFilterTable)
            {
                return;
            }
            ConfigureMrcFilteringBehaviour();
        }

        public CommunicationView()
        {
            // All subscriptions below use controls that InitializeComponent creates, so it must
            // come first.
            InitializeComponent();

            inputOutputList.InterfaceSelected += inputOutputList_InterfaceSelected;
            inputOutputList.ItemCheck += inputOutputList_ItemCheck;
            inputOutputList.ItemChecked += inputOutputList_ItemChecked;
            // Forces the three status pictures in the list to 16 by 16 pixels, whatever size the
            // designer gave them.
            inputOutputList.pictureOk.ClientSize = new Size(16, 16);
            inputOutputList.pictureDisabled.ClientSize = new Size(16, 16);
            inputOutputList.pictureError.ClientSize = new Size(16, 16);

            _configurationDetails.InterfaceTypeChanged += configurationDetails_SelectedTypeChanged;
            _configurationDetails.ConfigurationDetailsCollapsed += OnConfigurationDetailsCollapsed;
            _configurationDetails.ConfigurationDetailsExpanded += configurationDetails_ConfigurationDetailsExpanded;

            // Puts the configuration panel 10 pixels below the input/output group box. For
            // example, a group at Y 20 with height 200 puts the panel at Y 230. The panel takes
            // its size from the list.
            pnlConfiguration.Location = new Point(Location.X, grpInputOutputList.Location.Y + grpInputOutputList.Height + 10);
            pnlConfiguration.Size = inputOutputList.Size;

            _dgnssControl.ReadOnlyFormatClick += dgnssControl_ReadOnlyFormatClick;
            _telegramOutControl.ReadOnlyFormatClick += telegramOutControl_ReadOnlyFormatClick;
            _telegramInControl.AdvancedFormatClick += telegramInControl_AdvancedFormatClick;

            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // The view listens to its own ConfigurationChanged event.
            ConfigurationChanged += OnConfigurationChanged;
        }

        private void ConfigureMrcFilteringBehaviour()
        {
        }

        private void OnTelegramOutFormatChanged(object sender, EventArgs e)
        {
            // The request is filled in by whoever handles OnDataSourceRequest during that call,
            // because DataSourceType and DataSource are read straight after it returns. The
            // returned type then picks the NavEngine branch, the HMS branch or disabling.
            ISharedProperties iface = SelectedInterface;
            var requestEventArgs = new DataSourceRequestEventArgs(iface, DataSourceType.TelegramOption);
            OnDataSourceRequest(requestEventArgs);

            if (requestEventArgs.DataSourceType == typeof(TelegramOutProperties.TelegramOutOptionsNavEngine))
            {
                var telegramOut = iface as TelegramOutProperties;

                // The data source is set before the stored flags are applied. The flags are first
                // masked so that no option outside the offered list stays selected.
                _telegramOutControl.OptionsDataSource = requestEventArgs.DataSource;
                _telegramOutControl.UpdateOptionsNavEngine(CleanOptionsNavEngine(telegramOut.OptionsNavEngine.Value, requestEventArgs.DataSource));
                
                _telegramOutControl.OptionsEnabled = true;

                // For Radius products, the telegram type is forced to Timer and made editable each
                // time this branch runs.
                if (TaltezoProductUtils.IsRadius(Product))
                {
                    _telegramOutControl.RadiusTelegramType.Value = TelegramOutPropertiesControl.ERadiusTelegramType.Timer;
                    _telegramOutControl.RadiusTelegramTypeEnabled = true;
                }
            }
            else if (requestEventArgs.DataSourceType == typeof (TelegramOutProperties.TelegramOutOptionsHms))
            {
                var telegramOut = iface as TelegramOutProperties;
                // In the HMS branch, a selected interface that is not telegram-out leaves the
                // control unchanged.
                if (telegramOut == null)
                    return;

                _telegramOutControl.OptionsDataSource = requestEventArgs.DataSource;
                _telegramOutControl.UpdateOptionsHms(CleanOptionsHms(telegramOut.OptionsHms.Value, requestEventArgs.DataSource));

                _telegramOutControl.OptionsEnabled = true;
            }
            else
            {
                // Any other data source type, including one no handler set, turns the options off.
                _telegramOutControl.OptionsEnabled = false;
            }
        }

        /// <summary>
        /// Builds a mask by ORing every key of cleanList, then keeps only the stored flags inside
        /// that mask. For example, options A|B|C with keys {A, C} gives A|C, and an empty
        /// dictionary gives None. Each key is cast to the enum, so a key of an unrelated type makes
        /// the loop throw.
        /// </summary>
        private static TelegramOutProperties.TelegramOutOptionsNavEngine CleanOptionsNavEngine(TelegramOutProperties.TelegramOutOptionsNavEngine options, IDictionary<object, string> cleanList)
        {
            var options1 = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
            foreach (TelegramOutProperties.TelegramOutOptionsNavEngine value in cleanList.Keys)
            {
                options1 |= value;
            }
            return options & options1;
        }

        /// <summary>
        /// Same masking as CleanOptionsNavEngine, for the HMS option flags.
        /// </summary>
        private static TelegramOutProperties.TelegramOutOptionsHms CleanOptionsHms(TelegramOutProperties.TelegramOutOptionsHms options, IDictionary<object, string> cleanList)
        {
            var options1 = TelegramOutProperties.TelegramOutOptionsHms.None;
            foreach (TelegramOutProperties.TelegramOutOptionsHms value in cleanList.Keys)
            {
                options1 |= value;
            }
            return options & options1;
        }

        /// <summary>
        /// Does nothing unless nc has subscribers. A subscriber can set Cancel to keep the format
        /// read-only.
        /// </summary>
        private void dgnssControl_ReadOnlyFormatClick(object sender, EventArgs e)
        {
            if (nc != null)
            {
                ISharedProperties iface = SelectedInterface;
                var ea = new SharedPropertiesCancelEventArgs(iface);
                nc(this, ea);
                if (!ea.Cancel)
                {
                    // The type test reads ea.Interface after the handlers have run. Any other
                    // interface type skips the release, but ms is still invoked whenever the
                    // request was not canceled.
                    if (ea.Interface is DgnssProperties)
                    {
                        var item = ea.Interface as DgnssProperties;
                        _dgnssControl.ReleaseAdvancedSettings(item.Source.Value);
                    }

                    ms(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Same request and cancel flow as the DGNSS handler, for telegram-out formats.
        /// </summary>
        private void telegramOutControl_ReadOnlyFormatClick(object sender, EventArgs e)
        {
            if (nc != null)
            {
                ISharedProperties iface = SelectedInterface;
                var ea = new SharedPropertiesCancelEventArgs(iface);
                nc(this, ea);
                if (!ea.Cancel)
                {
                    if (ea.Interface is TelegramOutProperties)
                    {
                        var item = ea.Interface as TelegramOutProperties;
                        // HMS products release with the HMS option flags, and every other product
                        // with the NavEngine flags. Both calls also pass AllowUserEdit, Output and
                        // NmeaMessage.
                        if (TaltezoProductUtils.IsHMS(Product))
                        {
                            _telegramOutControl.ReleaseAdvancedSettingsHms(item.AllowUserEdit, item.Output.Value, item.NmeaMessage.Value, item.OptionsHms.Value);
                        }
                        else
                        {
                            _telegramOutControl.ReleaseAdvancedSettingsNavEngine(item.AllowUserEdit, item.Output.Value, item.NmeaMessage.Value, item.OptionsNavEngine.Value);
                        }
                    }

                    ms(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Same request and cancel flow, for telegram-in formats.
        /// </summary>
        private void telegramInControl_AdvancedFormatClick(object sender, EventArgs e)
        {
            if (nc != null)
            {
                ISharedProperties iface = SelectedInterface;
                var ea = new SharedPropertiesCancelEventArgs(iface);
                nc(this, ea);
                if (!ea.Cancel)
                {
                    // Gyro and DP interfaces turn their format into the string the control
                    // expects. Other types release nothing, yet ms is still invoked.
                    if (ea.Interface is GyroProperties)
                    {
                        var item = ea.Interface as GyroProperties;
                        _telegramInControl.ReleaseAdvancedSettings(GyroProperties.GyroFormatToString(item.Format.Value));
                    }
                    else if (ea.Interface is DpProperties)
                    {
                        var item = ea.Interface as DpProperties;
                        _telegramInControl.ReleaseAdvancedSettings(DpProperties.DpFormatToString(item.Format));
                    }

                    ms(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Passes the arguments on unchanged with this view as sender. Without subscribers the call
        /// does nothing.
        /// </summary>
        private void OnRequestDefaultIpAddress(object sender, RequestDefaultIpAddressEventArgs ea)
        {
            if (nj != null)
            {
                nj(this, ea);
            }
        }
    }
}
