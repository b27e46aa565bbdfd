using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;
using Taltezo.UI.Views;

namespace Taltezo.Services.Configuration
{
    /// <summary>
    /// ConfigDb provides a set of framework value to be stored in the configuration database.
    /// </summary>
    public class ConfigDb : IConfigDb
    {
        #region private constants
        /// <summary>
        /// ConfigurationFile to use for frameworkparameters
        /// </summary>
        private const string CDB_FRAMEWORK_FILE_NAME = "Application Framework";

        /// <summary>
        /// Parameter for Product
        /// </summary>
        private const string CDB_PARAM_PRODUCT = "Product";

        /// <summary>
        /// Parameter for MainView
        /// </summary>
        private const string CDB_PARAM_MAIN_VIEW = "Main View";

        /// <summary>
        /// Parameter for TopRightView
        /// </summary>
        private const string CDB_PARAM_TOP_RIGHT_VIEW = "Top Right View";

        /// <summary>
        /// Parameter for BottomRightView
        /// </summary>
        private const string CDB_PARAM_BOTTOM_RIGHT_VIEW = "Bottom Right View";

        /// <summary>
        /// Parameter for MainViewMaximised
        /// </summary>
        private const string CDB_PARAM_MAIN_VIEW_MAXIMISED = "MainView Maximised";

        /// <summary>
        /// Parameter for Alarm History Period
        /// </summary>
        private const string CDB_PARAM_ALARM_HISTORY_PERIOD = "Alarm History Period";

        /// <summary>
        /// Parameter for Alarm History Length
        /// </summary>
        private const string CDB_PARAM_ALARM_HISTORY_LENGTH = "Max Alarm History Length";

        /// <summary>
        /// Parameter for Top Bar Alarm Severity
        /// </summary>
        private const string CDB_PARAM_TOP_BAR_ALARM_SEVERITY = "Top Bar Alarm Severity";

        /// <summary>
        /// Parameter for AlarmDataProtocol
        /// </summary>
        private const string CDB_PARAM_ALARM_DATAPROTOCOL = "Alarm DataProtocol";

        /// <summary>
        /// Parameter for AlarmDataHost
        /// </summary>
        private const string CDB_PARAM_ALARM_DATAHOST = "Alarm DataHost";

        /// <summary>
        /// Parameter for AlarmDataPort
        /// </summary>
        private const string CDB_PARAM_ALARM_DATAPORT = "Alarm DataPort";

        /// <summary>
        /// Parameter for ClockOffset
        /// </summary>
        private const string CDB_PARAM_CLOCK_OFFSET = "ClockOffset";

        /// <summary>
        /// Parameter for ScreenWidth
        /// </summary>
        private const string CDB_PARAM_SCREEN_WIDTH = "ScreenWidthMM";

        /// <summary>
        /// Parameter for ScreenHeight
        /// </summary>
        private const string CDB_PARAM_SCREEN_HEIGHT = "ScreenHeightMM";

        /// <summary>
        /// Parameter for FalseNorthing
        /// </summary>
        private const string CDB_PARAM_FALSE_NORTHING = "FalseNorthing";

        /// <summary>
        /// Parameter for FalseEasting
        /// </summary>
        private const string CDB_PARAM_FALSE_EASTING = "FalseEasting";

        /// <summary>
        /// Parameter for UTMZoneMode
        /// </summary>
        private const string CDB_PARAM_UTM_ZONE_MODE = "UTMZoneMode";

        /// <summary>
        /// Parameter for UTMZoneSuffix
        /// </summary>
        private const string CDB_PARAM_UTM_ZONE_SUFFIX = "UTMZoneSuffix";

        /// <summary>
        /// Parameter for UTMZone
        /// </summary>
        private const string CDB_PARAM_UTM_ZONE = "UTMZone";

        /// <summary>
        /// Parameter for UTMZoneOffset
        /// </summary>
        private const string CDB_PARAM_UTM_ZONE_OFFSET = "UTMZoneOffset";

        /// <summary>
        /// Parameter for UTMLockedCM
        /// </summary>
        private const string CDB_PARAM_UTM_LOCKED_CM = "UTMLockedCM";

        /// <summary>
        /// Processor Affinity
        /// </summary>
        private const string CDB_PARAM_PROCESSOR_AFFINITY = "ProcessorAffinity";

        /// <summary>
        /// Reduced Process Priority
        /// </summary>
        private const string CDB_PARAM_REDUCED_PRIORITY = "ReducedPriority";

        /// <summary>
        /// ColorMode
        /// </summary>
        private const string CDB_PARAM_COLOR_MODE = "View Mode";

        /// <summary>
        /// UseSlantDistance
        /// </summary>
        private const string CDB_PARAM_USE_SLANT_DISTANCE = "Use Slant Distance";

        /// <summary>
        /// GeogAltitudeRequired
        /// </summary>
        private const string CDB_PARAM_GEOG_ALTITUDE_REQUIRED = "Geog.Altitude Required";

        /// <summary>
        /// DateFormat
        /// </summary>
        private const string CDB_PARAM_DATE_FORMAT = "Date Format";

        /// <summary>
        /// Hide Date
        /// </summary>
        private const string CDB_PARAM_HIDE_DATE = "Hide Date";

        /// <summary>
        /// TimeFormat
        /// </summary>
        private const string CDB_PARAM_TIME_FORMAT = "Time Format";

        /// <summary>
        /// PositionFormat
        /// </summary>
        private const string CDB_PARAM_POSITION_FORMAT = "Position Format";

        /// <summary>
        /// Datum
        /// </summary>
        private const string CDB_PARAM_DATUM_TYPE = "Datum";

        /// <summary>
        /// ETEZoneRadius
        /// </summary>
        private const string CDB_PARAM_ETE_ZONE_RADIUS = "ETE zone radius";

        /// <summary>
        /// SOGLimitForCOG
        /// </summary>
        private const string CDB_PARAM_SOG_LIMIT_FOR_COG = "SOG limit for COG";

        /// <summary>
        /// SOGLimitForETE
        /// </summary>
        private const string CDB_PARAM_SOG_LIMIT_FOR_ETE = "SOG limit for ETE";

        /// <summary>
        /// SLAgeLimit
        /// </summary>
        private const string CDB_PARAM_SL_AGE_LIMIT = "SL age limit";

        /// <summary>
        /// STAgeLimit
        /// </summary>
        private const string CDB_PARAM_ST_AGE_LIMIT = "ST age limit";

        /// <summary>
        /// SOGAgeLimit
        /// </summary>
        private const string CDB_PARAM_SOG_AGE_LIMIT = "SOG age limit";

        /// <summary>
        /// UseCOGForHeading
        /// </summary>
        private const string CDB_PARAM_USE_COG_FOR_HEADING = "Use COG for heading";

        /// <summary>
        /// SystemUnits
        /// </summary>
        private const string CDB_PARAM_SYSTEM_UNITS = "System units";

        /// <summary>
        /// NetworkInterface
        /// </summary>
        private const string CDB_PARAM_NETWORK_INTERFACE = "Network Interface";

        /// <summary>
        /// UDPAddress
        /// </summary>
        private const string CDB_PARAM_UDP_ADDRESS = "UDP Address";

        /// <summary>
        /// UDPPort
        /// </summary>
        private const string CDB_PARAM_UDP_PORT = "UDP Port";

        /// <summary>
        /// ConfigurationPort
        /// </summary>
        private const string CDB_PARAM_CONFIGURATION_PORT = "Configuration Port";

        /// <summary>
        /// PortMonitorPort
        /// </summary>
        private const string CDB_PARAM_PORT_MONITOR_PORT = "Port Monitor Port";

        /// <summary>
        /// EngineAlarmPort
        /// </summary>
        private const string CDB_PARAM_ENGINE_ALARM_PORT = "Engine Alarm Port";

        /// <summary>
        /// KSReport Port
        /// </summary>
        private const string CDB_PARAM_KSREPORT_PORT = "KSReport Port";

        /// <summary>
        /// AIS Forward Port
        /// </summary>
        private const string CDB_PARAM_AIS_FORWARD_PORT = "AIS Forward Port";

        /// <summary>
        /// Engine App Control Port
        /// </summary>
        private const string CDB_PARAM_ENGINE_APP_CTRL_PORT = "Engine AppCtl Port";

        /// <summary>
        /// SelectedSourceId
        /// </summary>
        private const string CDB_PARAM_SELECTED_SOURCE_ID = "Selected Source Id";

        /// <summary>
        /// SelectedSourceName
        /// </summary>
        private const string CDB_PARAM_SELECTED_SOURCE_NAME = "Selected Source Name";

        /// <summary>
        /// SeabedMaps
        /// </summary>
        private const string CDB_PARAM_SEABED_MAPS = "SeabedMaps";

        /// <summary>
        /// VisibleSeabedMaps
        /// </summary>
        private const string CDB_PARAM_VISIBLE_SEABEDMAP = "VisibleSeabedMaps";

        /// <summary>
        /// SeabedMapsDrawingQuality
        /// </summary>
        private const string CDB_PARAM_SEABED_MAPS_DRAWING_QUALITY = "SeabedMapsDrawingQuality";

        /// <summary>
        /// SeabedMapsAntiAliasing
        /// </summary>
        private const string CDB_PARAM_SEABED_MAPS_ANTI_ALIASING = "SeabedMapsAntiAliasing";

        /// <summary>
        /// ShowSeatrackLayer
        /// </summary>
        private const string CDB_PARAM_SHOW_SEATRACK_LAYER = "Enable Seatrack Layer";

        /// <summary>
        /// ShowSeatracks
        /// </summary>
        private const string CDB_PARAM_SHOW_SEATRACKS = "Show Seatracks";

        /// <summary>
        /// CMapStyle
        /// </summary>
        private const string CDB_PARAM_CMAP_STYLE = "MapStyle";

        /// <summary>
        /// CMapType
        /// </summary>
        private const string CDB_PARAM_CMAP_TYPE = "MapType";

        /// <summary>
        /// CMapShowText
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_TEXT = "DisplayText";

        /// <summary>
        /// CMapShowSafetyContours
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_SAFETY_CONTOURS = "SafetyContours";

        /// <summary>
        /// CMapShowDepthContours
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_DEPTH_CONTOURS = "DepthContours";

        /// <summary>
        /// CMapShowDepth
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_DEPTH = "DisplayDepth";

        /// <summary>
        /// CMapShowSimpleDepth
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_SIMPLE_DEPTH = "SimpleDepth";

        /// <summary>
        /// CMapShowBoundaries
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_CHART_BOUNDARIES = "DisplayChartBoundaries";

        /// <summary>
        /// CMapShowTerrain
        /// </summary>
        private const string CDB_PARAM_CMAP_SHOW_TERRAIN = "DisplayTerrain";

        /// <summary>
        /// ShowDCWCities
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_CITIES = "DcwCities";

        /// <summary>
        /// ShowDCWRoads
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_ROADS = "DcwRoads";

        /// <summary>
        /// ShowDCWRailroads
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_RAILROADS = "DcwRailroads";

        /// <summary>
        /// ShowDCWRivers
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_RIVERS = "DcwRivers";

        /// <summary>
        /// ShowDCWWater
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_WATER = "DcwWater";

        /// <summary>
        /// ShowDCWText
        /// </summary>
        private const string CDB_PARAM_SHOW_DCW_TEXT = "DcwText";

        /// <summary>
        /// ShadowSectorFormat
        /// </summary>
        private const string CDB_PARAM_SHADOW_SECTOR_FORMAT = "SkyVehicleVisibilityShadow{0:00}";

        /// <summary>
        /// CanChangeConfiguration
        /// </summary>
        private const string CDB_PARAM_CAN_CHANGE_CONFIGURATION = "Can Change Configuration";

        /// <summary>
        /// ViewSetupALocked
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_A_LOCKED = "ViewSetupALock";

        /// <summary>
        /// ViewSetupBLocked
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_B_LOCKED = "ViewSetupBLock";

        /// <summary>
        /// ViewSetupCLocked
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_C_LOCKED = "ViewSetupCLock";

        /// <summary>
        /// ViewSetupMaximized
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_MAXIMIZED = "ViewSetupMaximize";

        /// <summary>
        /// ViewSetupBToggled
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_B_TOGGLED = "ViewSetupBToggle";

        /// <summary>
        /// ViewSetupCToggled
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_C_TOGGLED = "ViewSetupCToggle";

        /// <summary>
        /// ShowViewSetupLockCheckbox
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_LOCK_CHECK = "ShowViewSetupLockCheckbox";

        /// <summary>
        /// ShowViewSetupMaximizeCheckbox
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_MAXIMIZE_CHECK = "ShowViewSetupMaximizeCheckbox";

        /// <summary>
        /// ShowViewSetupToggleCheckbox
        /// </summary>
        private const string CDB_PARAM_VIEWSETUP_TOGGLE_CHECK = "ShowViewSetupToggleCheckbox";

        /// <summary>
        /// Event Severity Info
        /// </summary>
        private const string CDB_EVT_SEVERITY_INFO = "Info";

        /// <summary>
        /// Event Severity Warning
        /// </summary>
        private const string CDB_EVT_SEVERITY_WARNING = "Warning";

        /// <summary>
        /// Event Severity Alarm
        /// </summary>
        private const string CDB_EVT_SEVERITY_ALARM = "Alarm";

        /// <summary>
        /// Event Severity Emergency
        /// </summary>
        private const string CDB_EVT_SEVERITY_EMERGENCY = "Emergency";

        /// <summary>
        /// Data protocol string for TCP
        /// </summary>
        private const string CDB_DATAPROTOCOL_TCP = "TCP";

        /// <summary>
        /// Data protocol string for UDP
        /// </summary>
        private const string CDB_DATAPROTOCOL_UDP = "UDP";

        /// <summary>
        /// Zone mode string for Automatic
        /// </summary>
        private const string CDB_UTM_ZONE_MODE_AUTO = "Auto";

        /// <summary>
        /// Zone mode string for Manual
        /// </summary>
        private const string CDB_UTM_ZONE_MODE_MANUAL = "Manual";

        /// <summary>
        /// Extended Automatic Zone mode
        /// </summary>
        private const string CDB_UTM_ZONE_MODE_EXTENDED = "Extended";

        /// <summary>
        /// Zone suffix string for None
        /// </summary>
        private const string CDB_UTM_ZONE_SUFFIX_NONE = "None";

        /// <summary>
        /// Zone suffix string for Hemisphere
        /// </summary>
        private const string CDB_UTM_ZONE_SUFFIX_HEM = "Hemisphere";

        /// <summary>
        /// Zone suffix string for Belt
        /// </summary>
        private const string CDB_UTM_ZONE_SUFFIX_BELT = "Belt";

        /// <summary>
        /// Color mode string for day white
        /// </summary>
        private const string CDB_COLOR_MODE_DAY_WHITE = "Day White";

        /// <summary>
        /// Color mode string for day bright
        /// </summary>
        private const string CDB_COLOR_MODE_DAY_BRIGHT = "Day Bright";

        /// <summary>
        /// Color mode string for day black
        /// </summary>
        private const string CDB_COLOR_MODE_DAY_BLACK = "Day Black";

        /// <summary>
        /// Color mode for dusk
        /// </summary>
        private const string CDB_COLOR_MODE_DUSK = "Dusk";

        /// <summary>
        /// Color mode string for night
        /// </summary>
        private const string CDB_COLOR_MODE_NIGHT = "Night";

        /// <summary>
        /// Date format "System"
        /// </summary>
        private const string CDB_DATE_FORMAT_SYSTEM = "System";

        /// <summary>
        /// Date format "ISO8601"
        /// </summary>
        private const string CDB_DATE_FORMAT_ISO = "ISO";

        /// <summary>
        /// Date format "US"
        /// </summary>
        private const string CDB_DATE_FORMAT_US = "US";

        /// <summary>
        /// Date format "US Short"
        /// </summary>
        private const string CDB_DATE_FORMAT_US_SHORT = "USShort";

        /// <summary>
        /// Date format "DD/MM/YYYY"
        /// </summary>
        private const string CDB_DATE_FORMAT_LITTLE_ENDIAN = "LittleEndian";

        /// <summary>
        /// Date format "DD/MM/YY"
        /// </summary>
        private const string CDB_DATE_FORMAT_LITTLE_ENDIAN_SHORT = "LittleEndianShort";

        /// <summary>
        /// Time format "System"
        /// </summary>
        private const string CDB_TIME_FORMAT_SYSTEM = "System";

        /// <summary>
        /// Time format "ISO8601"
        /// </summary>
        private const string CDB_TIME_FORMAT_ISO = "ISO";

        /// <summary>
        /// Time format "US"
        /// </summary>
        private const string CDB_TIME_FORMAT_US = "US";

        /// <summary>
        /// Position format "Decimal Seconds"
        /// </summary>
        private const string CDB_POSITION_FORMAT_DS = "DS";

        /// <summary>
        /// Position format "Decimal Minutes"
        /// </summary>
        private const string CDB_POSITION_FORMAT_DM = "DM";

        /// <summary>
        /// Position format "UTM"
        /// </summary>
        private const string CDB_POSITION_FORMAT_UTM = "UTM";
        #endregion

        #region constructors

        /// <summary>
        /// Private constructor.
        /// </summary>
        private ConfigDb()
        {
            // This constructor creates no application configuration. Any member that touches
            // AppConfig on such an instance throws.
            _cfgAppFrmwk = new ApplicationFileConfiguration(CDB_FRAMEWORK_FILE_NAME);
        }

        /// <summary>
        /// Public constructor to be inherited.
        /// </summary>
        public ConfigDb(string appName)
        {
            if (!String.IsNullOrEmpty(appName))
                _appName = appName;
            else
                throw new ArgumentException("ConfigDb: appName invalid");

            _cfgAppFrmwk = new ApplicationFileConfiguration(CDB_FRAMEWORK_FILE_NAME);
            // CreateAppConfig is virtual and runs from this base constructor. An override
            // therefore executes before the derived constructor body has run.
            CreateAppConfig(_appName);
        }

        /// <summary>
        /// Public constructor to be inherited.
        /// </summary>
        public ConfigDb(string appName, string directory)
        {
            if (!String.IsNullOrEmpty(appName))
                _appName = appName;
            else
                throw new ArgumentException("ConfigDb: appName invalid");

            // An empty or null directory keeps the configuration file in its default location.
            if( string.IsNullOrEmpty(directory) )
                _cfgAppFrmwk = new ApplicationFileConfiguration(CDB_FRAMEWORK_FILE_NAME);
            else
                _cfgAppFrmwk = new ApplicationFileConfiguration(CDB_FRAMEWORK_FILE_NAME, directory);
            
            CreateAppConfig(_appName);
        }
        #endregion

        #region protected members
        /// <summary>
        /// Application name
        /// </summary>
        private string _appName;

        /// <summary>
        /// Framework configuration
        /// </summary>
        private IConfiguration _cfgAppFrmwk;

        /// <summary>
        /// Application configuration
        /// </summary>
        private IConfiguration _cfgAppl = null;

        /// <summary>
        /// Configuration Database singleton instance
        /// </summary>
        private static IConfigDb _configDb;

        /// <summary>
        /// Parameter Value Cache
        /// </summary>
        private Dictionary<String, Object> _paramCache = new Dictionary<string, object>();

        /// <summary>
        /// Protected property for access to Framework configuration
        /// </summary>
        protected IConfiguration FrameworkConfig
        {
            get
            {
                return _cfgAppFrmwk;
            }
        }

        /// <summary>
        /// Protected property for access to Application configuration
        /// </summary>
        /// <returns>The application configuration. Throws a
        /// NullReferenceException if the application configuration has
        /// not been created</returns>
        protected virtual IConfiguration AppConfig
        {
            get
            {
                // This throws instead of returning null, so callers never receive a null
                // application configuration.
                if (_cfgAppl == null)
                    throw new NullReferenceException("ConfigDb: Application config is not defined. Please create a valid object instance");

                return _cfgAppl;
            }
        }

        /// <summary>
        /// Create the application specific configuration
        /// </summary>
        protected virtual void CreateAppConfig(string appName)
        {
            _cfgAppl = new ApplicationFileConfiguration(appName);
        }

        /// <summary>
        /// Convert the Event-severity into a string
        /// </summary>
        private string EventSeverityToString(EventSeverity es)
        {
            switch (es)
            {
                case EventSeverity.Info:
                    return CDB_EVT_SEVERITY_INFO;
                case EventSeverity.Warning:
                    return CDB_EVT_SEVERITY_WARNING;
                case EventSeverity.Alarm:
                    return CDB_EVT_SEVERITY_ALARM;
                case EventSeverity.Emergency:
                    return CDB_EVT_SEVERITY_EMERGENCY;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the event-severity string.
        /// </summary>
        /// <returns>EventSeverity.Unknown if es is unknown</returns>
        private EventSeverity ParseEventSeverity(string es)
        {
            switch (es)
            {
                case CDB_EVT_SEVERITY_INFO:
                    return EventSeverity.Info;
                case CDB_EVT_SEVERITY_WARNING:
                    return EventSeverity.Warning;
                case CDB_EVT_SEVERITY_ALARM:
                    return EventSeverity.Alarm;
                case CDB_EVT_SEVERITY_EMERGENCY:
                    return EventSeverity.Emergency;
                default:
                    break;
            }

            // An unknown severity is written as an empty string by EventSeverityToString and reads
            // back as Unknown.
            return EventSeverity.Unknown;
        }

        /// <summary>
        /// Convert the data protocol into a string.
        /// </summary>
        private string DataProtocolToString(ProtocolType protocol)
        {
            switch (protocol)
            {
                case ProtocolType.Udp:
                    return CDB_DATAPROTOCOL_UDP;
                case ProtocolType.Tcp:
                    return CDB_DATAPROTOCOL_TCP;
                default:
                    break;
            }

            return String.Empty;
        }

        /// <summary>
        /// Parse the data protocol string.
        /// </summary>
        private ProtocolType ParseDataProtocol(string protocol)
        {
            // Matching ignores case, so "tcp" and "Tcp" parse as TCP. The other parsers in this
            // class compare case-sensitively. A null string throws here.
            switch (protocol.ToUpperInvariant())
            {
                case CDB_DATAPROTOCOL_TCP:
                    return ProtocolType.Tcp;
                case CDB_DATAPROTOCOL_UDP:
                    return ProtocolType.Udp;
                default:
                    break;
            }

            return ProtocolType.Unknown;
        }

        /// <summary>
        /// Convert the zone-mode into a string
        /// </summary>
        /// <param name="zm">UTM zone mode</param>
        /// <returns>String representation</returns>
        private string UtmZoneModeToString(UtmZoneMode zm)
        {
            switch (zm)
            {
                case UtmZoneMode.Manual:
                    return CDB_UTM_ZONE_MODE_MANUAL;
                case UtmZoneMode.Auto:
                    return CDB_UTM_ZONE_MODE_AUTO;
                case UtmZoneMode.AutoExtended:
                    return CDB_UTM_ZONE_MODE_EXTENDED;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the utm zone mode string.
        /// </summary>
        private UtmZoneMode ParseUtmZoneMode(string zm)
        {
            switch (zm)
            {
                case CDB_UTM_ZONE_MODE_MANUAL:
                    return UtmZoneMode.Manual;
                case CDB_UTM_ZONE_MODE_AUTO:
                    return UtmZoneMode.Auto;
                case CDB_UTM_ZONE_MODE_EXTENDED:
                    return UtmZoneMode.AutoExtended;
                default:
                    break;
            }

            // An unrecognised or empty stored value does not fall back to the caller's default. It
            // yields CONSISTENCY_CHECK.
            return UtmZoneMode.CONSISTENCY_CHECK;
        }

        /// <summary>
        /// Convert the utm zone suffix into a string
        /// </summary>
        private string UtmZoneSuffixToString(UTMZoneSuffix s)
        {
            switch (s)
            {
                case UTMZoneSuffix.Belt:
                    return CDB_UTM_ZONE_SUFFIX_BELT;
                case UTMZoneSuffix.Hemisphere:
                    return CDB_UTM_ZONE_SUFFIX_HEM;
                case UTMZoneSuffix.None:
                    return CDB_UTM_ZONE_SUFFIX_NONE;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the utm zone suffix string.
        /// </summary>
        private UTMZoneSuffix ParseUtmZoneSuffix(string s)
        {
            switch (s)
            {
                case CDB_UTM_ZONE_SUFFIX_NONE:
                    return UTMZoneSuffix.None;
                case CDB_UTM_ZONE_SUFFIX_HEM:
                    return UTMZoneSuffix.Hemisphere;
                case CDB_UTM_ZONE_SUFFIX_BELT:
                    return UTMZoneSuffix.Belt;
                default:
                    break;
            }

            // Unrecognised text maps to Hemisphere, whatever default the caller passed.
            return UTMZoneSuffix.Hemisphere;
        }

        /// <summary>
        /// Convert the color mode into a string
        /// </summary>
        private string ColorModeToString(ColourMode cm)
        {
            switch (cm)
            {
                case ColourMode.Night:
                    return CDB_COLOR_MODE_NIGHT;
                case ColourMode.Dusk:
                    return CDB_COLOR_MODE_DUSK;
                case ColourMode.DayBlack:
                    return CDB_COLOR_MODE_DAY_BLACK;
                case ColourMode.DayBright:
                    return CDB_COLOR_MODE_DAY_BRIGHT;
                case ColourMode.DayWhite:
                    return CDB_COLOR_MODE_DAY_WHITE;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the color mode string.
        /// </summary>
        private ColourMode ParseColorMode(string cm)
        {
            switch (cm)
            {
                case CDB_COLOR_MODE_DAY_WHITE:
                    return ColourMode.DayWhite;
                case CDB_COLOR_MODE_DAY_BRIGHT:
                    return ColourMode.DayBright;
                case CDB_COLOR_MODE_DAY_BLACK:
                    return ColourMode.DayBlack;
                case CDB_COLOR_MODE_DUSK:
                    return ColourMode.Dusk;
                case CDB_COLOR_MODE_NIGHT:
                    return ColourMode.Night;
                default:
                    break;
            }

            // Unrecognised text maps to DayWhite, whatever default the caller passed.
            return ColourMode.DayWhite;
        }

        /// <summary>
        /// Convert the date format into a string
        /// </summary>
        private string DateFormatToString(DateFormat df)
        {
            switch (df)
            {
                case DateFormat.LittleEndianShort:
                    return CDB_DATE_FORMAT_LITTLE_ENDIAN_SHORT;
                case DateFormat.LittleEndian:
                    return CDB_DATE_FORMAT_LITTLE_ENDIAN;
                case DateFormat.USShortDate:
                    return CDB_DATE_FORMAT_US_SHORT;
                case DateFormat.USDate:
                    return CDB_DATE_FORMAT_US;
                case DateFormat.ISODate:
                    return CDB_DATE_FORMAT_ISO;
                case DateFormat.SystemDate:
                    return CDB_DATE_FORMAT_SYSTEM;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the date format string.
        /// </summary>
        private DateFormat ParseDateFormat(string df)
        {
            switch (df)
            {
                case CDB_DATE_FORMAT_SYSTEM:
                    return DateFormat.SystemDate;
                case CDB_DATE_FORMAT_ISO:
                    return DateFormat.ISODate;
                case CDB_DATE_FORMAT_US:
                    return DateFormat.USDate;
                case CDB_DATE_FORMAT_US_SHORT:
                    return DateFormat.USShortDate;
                case CDB_DATE_FORMAT_LITTLE_ENDIAN:
                    return DateFormat.LittleEndian;
                case CDB_DATE_FORMAT_LITTLE_ENDIAN_SHORT:
                    return DateFormat.LittleEndianShort;
                default:
                    break;
            }

            // Unrecognised text maps to SystemDate.
            return DateFormat.SystemDate;
        }

        /// <summary>
        /// Convert the time format into a string
        /// </summary>
        private string TimeFormatToString(TimeFormat tf)
        {
            switch (tf)
            {
                case TimeFormat.USTimeFormat:
                    return CDB_TIME_FORMAT_US;
                case TimeFormat.ISOTimeFormat:
                    return CDB_TIME_FORMAT_ISO;
                case TimeFormat.SystemTimeFormat:
                    return CDB_TIME_FORMAT_SYSTEM;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the time format string.
        /// </summary>
        private TimeFormat ParseTimeFormat(string tf)
        {
            switch (tf)
            {
                case CDB_TIME_FORMAT_SYSTEM:
                    return TimeFormat.SystemTimeFormat;
                case CDB_TIME_FORMAT_ISO:
                    return TimeFormat.ISOTimeFormat;
                case CDB_TIME_FORMAT_US:
                    return TimeFormat.USTimeFormat;
                default:
                    break;
            }

            // Unrecognised text maps to SystemTimeFormat.
            return TimeFormat.SystemTimeFormat;
        }

        /// <summary>
        /// Convert the position format into a string
        /// </summary>
        private string PositionFormatToString(PositionFormat pf)
        {
            switch (pf)
            {
                case PositionFormat.UTM:
                    return CDB_POSITION_FORMAT_UTM;
                case PositionFormat.DecimalMinutes:
                    return CDB_POSITION_FORMAT_DM;
                case PositionFormat.DecimalSeconds:
                    return CDB_POSITION_FORMAT_DS;
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Parse the position format string.
        /// </summary>
        private PositionFormat ParsePositionFormat(string pf)
        {
            switch (pf)
            {
                case CDB_POSITION_FORMAT_DS:
                    return PositionFormat.DecimalSeconds;
                case CDB_POSITION_FORMAT_DM:
                    return PositionFormat.DecimalMinutes;
                case CDB_POSITION_FORMAT_UTM:
                    return PositionFormat.UTM;
                default:
                    break;
            }

            // Unrecognised text maps to DecimalMinutes.
            return PositionFormat.DecimalMinutes;
        }

        /// <summary>
        /// Create a parameter name from a format and an index.
        /// </summary>
        /// <param name="format">Parameter format</param>
        /// <param name="index">Parameter index</param>
        /// <returns>The parameter constructed from the format containing the
        /// index</returns>
        protected string BuildParamName(string format, int index)
        {
            // With the shadow sector format, index 3 gives "SkyVehicleVisibilityShadow03". Index
            // 123 gives "SkyVehicleVisibilityShadow123", because "00" only pads, it does not
            // truncate.
            return String.Format(format, index);
        }

        /// <summary>
        /// Convert an UserLock enum to a string:UserLock
        /// </summary>
        private string UserLockToString(UserLock value)
        {
            string result = String.Empty;

            UserLock lockValue = value;
            // Bits are removed one at a time, Operator first and then System, so both set gives
            // "Operator|System". A zero or negative value skips the loop and yields "None".
            while (lockValue > 0)
            {
                if ((lockValue & UserLock.Operator) == UserLock.Operator)
                {
                    lockValue &= ~UserLock.Operator;
                    result += "|" + UserLock.Operator.ToString();
                }
                else if ((lockValue & UserLock.System) == UserLock.System)
                {
                    lockValue &= ~UserLock.System;
                    result += "|" + UserLock.System.ToString();
                }
                else
                {
                    // Any bit other than Operator or System discards everything collected so far.
                    // The loop ends and the result becomes "None".
                    lockValue = UserLock.None;
                    result = "|" + UserLock.None.ToString();
                }
            }

            if (result == String.Empty)
            {
                result = UserLock.None.ToString();
            }
            else if (result.StartsWith("|"))
            {
                result = result.Remove(0, 1); // Remove '|'
            }
            return result;
        }

        /// <summary>
        /// Convert a string:UserLock to an UserLock enum
        /// </summary>
        private UserLock ParseUserLock(string userLock)
        {
            UserLock result = UserLock.None;
            // A null string throws here, outside the try block. Each '|'-separated token must name
            // a UserLock member, or be a number, as Enum.Parse accepts numbers.
            string[] userLocks = userLock.Split('|');

            try
            {
                foreach (string alock in userLocks)
                {
                    result |= (UserLock)Enum.Parse(typeof(UserLock), alock);
                }
            }
            catch (Exception)
            {
                // A single unknown or empty token makes the whole value None, not just that token.
                return UserLock.None;
            }

            return result;
        }

        /// <summary>
        /// Convert an View enum to a string:View
        /// </summary>
        private string ViewToString(View value)
        {
            string result = String.Empty;

            View views = value;
            // Views are written in the fixed order A, B, C, each followed by '|'. For example, A|C
            // gives "A|C". None gives an empty string, and bits other than A, B or C are dropped
            // silently.
            while (views > 0)
            {
                if ((views & View.A) == View.A)
                {
                    views &= ~View.A;
                    result = result + "A" + "|";
                }
                else if ((views & View.B) == View.B)
                {
                    views &= ~View.B;
                    result = result + "B" + "|";
                }
                else if ((views & View.C) == View.C)
                {
                    views &= ~View.C;
                    result = result + "C" + "|";
                }
                else
                {
                    views = View.None;
                }
            }

            if (result.EndsWith("|"))
                result = result.Remove(result.LastIndexOf("|"));

            return result;
        }

        /// <summary>
        /// Convert a string:View to an View enum
        /// </summary>
        private View ParseView(string view)
        {
            View result = View.None;
            // An empty stored string, which is what ViewToString writes for None, reaches
            // Enum.Parse as an empty token. That throws and so comes back as None, which keeps the
            // round trip intact.
            string[] views = view.Split('|');

            try
            {
                foreach (string item in views)
                {
                    // Note: Enum.Parse throws an error if the string does not represent a value in the View enum
                    result |= (View)Enum.Parse(typeof(View), item);
                }
            }
            catch (Exception)
            {
                // Any unknown token resets the whole result to None.
                return View.None;
            }

            return result;
        }

        #endregion

        #region public members

        /// <summary>
        /// Reads an integer parameter from the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// If the parameter is present in the configuration file, the
        /// actual value is returned, else the default value.
        /// </returns>
        protected int GetParamInt(IConfiguration config, string name, int defaultValue)
        {
            // The cast succeeds because GetParam returns an int whenever the default is an int.
            return ((int)GetParam(config, name, defaultValue));
        }

        /// <summary>
        /// Reads a float parameter from the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// If the parameter is present in the configuration file, the
        /// actual value is returned, else the default value.
        /// </returns>
        protected float GetParamFloat(IConfiguration config, string name, float defaultValue)
        {
            return ((float)GetParam(config, name, defaultValue));
        }

        /// <summary>
        /// Reads a double parameter from the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// If the parameter is present in the configuration file, the
        /// actual value is returned, else the default value.
        /// </returns>
        protected double GetParamDouble(IConfiguration config, string name, double defaultValue)
        {
            return ((double)GetParam(config, name, defaultValue));
        }

        /// <summary>
        /// Reads a bool parameter from the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// If the parameter is present in the configuration file, the
        /// actual value is returned, else the default value.
        /// </returns>
        protected bool GetParamBool(IConfiguration config, string name, bool defaultValue)
        {
            return ((bool)GetParam(config, name, defaultValue));
        }

        /// <summary>
        /// Reads a string parameter from the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// If the parameter is present in the configuration file, the
        /// actual value is returned, else the default value.
        /// </returns>
        protected string GetParamString(IConfiguration config, string name, string defaultValue)
        {
            return ((string)GetParam(config, name, defaultValue));
        }


        /// <summary>
        /// Writes an integer parameter to the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        protected void SetParamInt(IConfiguration config, string name, int value)
        {
            SetParam(config, name, value);
        }

        /// <summary>
        /// Writes an float parameter to the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        protected void SetParamFloat(IConfiguration config, string name, float value)
        {
            SetParam(config, name, value);
        }

        /// <summary>
        /// Writes an double parameter to the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        protected void SetParamDouble(IConfiguration config, string name, double value)
        {
            SetParam(config, name, value);
        }

        /// <summary>
        /// Writes an bool parameter to the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        protected void SetParamBool(IConfiguration config, string name, bool value)
        {
            SetParam(config, name, value);
        }

        /// <summary>
        /// Writes an string parameter to the configuration file.
        /// </summary>
        /// <param name="config">The configuration to use as source.</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        protected void SetParamString(IConfiguration config, string name, string value)
        {
            SetParam(config, name, value);
        }

        /// <summary>
        /// Generic configuration accessor
        /// </summary>
        private object GetParam(IConfiguration config, string name, object defaultValue)
        {
            // Check in internal cache first
            object value = GetValueFromParamCache(name);
            // The cache is keyed by parameter name alone, not by configuration, so a name read
            // from the framework file and from the application file shares one cache entry. A
            // cached value is used only when its type matches the type of the default. Otherwise
            // the file is read again and the cache entry is overwritten. With a null default, this
            // line throws NullReferenceException whenever the name is already cached.
            if (value != null && value.GetType() == defaultValue.GetType())
                return value;

            // Only int, float, double, bool and string are supported. Any other default type,
            // including a null default that is not cached, ends in an ArgumentException.
            if (defaultValue is int || defaultValue is float || defaultValue is double || 
                defaultValue is bool || defaultValue is string)
            {
                value = defaultValue is int ? (object)config.GetInt(name, (int)defaultValue, true) :
                        defaultValue is float ? (object)config.GetFloat(name, (float)defaultValue, true) :
                        defaultValue is double ? (object)config.GetDouble(name, (double)defaultValue, true) :
                        defaultValue is bool ? (object)config.GetBoolean(name, (bool)defaultValue, true) :
                        defaultValue is string ? (object)config.GetString(name, (string)defaultValue, true) : defaultValue;

                // The value returned by the configuration, whether stored or default, becomes the
                // cached value. Later reads of the same name never reach the file again until
                // SetParam replaces the entry.
                UpdateParamCache(name, value);
                return value;
            }
            else
                throw new ArgumentException("Invalid ConfigDb parameter type");
        }

        /// <summary>
        /// Generic configuration store
        /// </summary>
        private bool SetParam(IConfiguration config, string name, object value)
        {
            bool ok = false;

            // First check if the parameter exists with different value
            // If the config doesn't exists, 'value' will be written
            // otherwise it will return the current value
            object currentValue = GetParam(config, name, value);

            // Now compare the values
            if (!currentValue.Equals(value))
            {
                // A write happens only when the stored value differs. The cache is updated only
                // when the configuration reports success, so a failed write leaves the previous
                // cached value in place.
                ok = (value is int) ? config.SetInt(name, (int)value) :
                     (value is float) ? config.SetFloat(name, (float)value) :
                     (value is double) ? config.SetDouble(name, (double)value) :
                     (value is bool) ? config.SetBoolean(name, (bool)value) :
                     (value is string) ? config.SetString(name, (string)value) : false;

                if (ok)
                {
                    UpdateParamCache(name, value);
                }
            }
            else
                ok = true;

            return ok;
        }

        /// <summary>
        /// Update Parameter value cache
        /// </summary>
        private void UpdateParamCache(String paramName, Object value)
        {
            // The entry is added on first use and overwritten afterwards.
            if (!_paramCache.ContainsKey(paramName))
                _paramCache.Add(paramName, value);
            else
                _paramCache[paramName] = value;
        }

        /// <summary>
        /// Get Parameter value from cache, or null if parameter does not exists
        /// </summary>
        private Object GetValueFromParamCache(String paramName)
        {
            if (!_paramCache.ContainsKey(paramName))
                return null;

            return _paramCache[paramName];
        }

        /// <summary>
        /// Application name. Read-only property
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // This throws when no application configuration exists.
                return AppConfig.ApplicationName;
            }
        }

        /// <summary>
        /// Configuration Database singleton instance property
        /// Default is no application name is used i.e. the
        /// the framework configuration database is used
        /// </summary>
        public static IConfigDb Instance
        {
            get
            {
                // The lazily built default instance has only the framework file. Call SetConfigDb
                // first when application settings are needed.
                if (_configDb == null)
                {
                    _configDb = new ConfigDb();
                }

                return _configDb;
            }
        }

        /// <summary>
        /// Set config singleton
        /// </summary>
        /// <param name="config">The configuration database to use as singleton</param>
        public static void SetConfigDb(IConfigDb config)
        {
            _configDb = config;
        }

        /// <summary>
        /// Flush db contents to permanent storage.
        /// </summary>
        public void Flush()
        {
            _cfgAppFrmwk.Flush();

            // For an instance without an application configuration, AppConfig throws here, and
            // only the framework file is flushed.
            IConfiguration appCfg = null;
            try
            {
                appCfg = AppConfig;
            }
            catch (NullReferenceException)
            {
            }
            if (appCfg != null)
            {
                appCfg.Flush();
            }
        }

        #endregion

        #region Application
        /// <summary>
        /// Product code
        /// </summary>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Actual value</returns>
        public string GetProduct(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_PRODUCT, defaultValue);
        }

        /// <summary>
        /// Write Product
        /// </summary>
        /// <param name="value">New value</param>
        public void SetProduct(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_PRODUCT, value);
        }

        /// <summary>
        /// Get Main View configuration
        /// </summary>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Actual value</returns>
        public string GetMainView(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_MAIN_VIEW, defaultValue);
        }

        /// <summary>
        /// Set Main View configuration
        /// </summary>
        /// <param name="value">New value</param>
        public void SetMainView(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_MAIN_VIEW, value);
        }

        /// <summary>
        /// Get Top Right View configuration
        /// </summary>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Actual value</returns>
        public string GetTopRightView(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_TOP_RIGHT_VIEW, defaultValue);
        }

        /// <summary>
        /// Set Top Right View configuration
        /// </summary>
        /// <param name="value">New value</param>
        public void SetTopRightView(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_TOP_RIGHT_VIEW, value);
        }

        /// <summary>
        /// Get Bottom Right View configuration
        /// </summary>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Actual value</returns>
        public string GetBottomRightView(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_BOTTOM_RIGHT_VIEW, defaultValue);
        }

        /// <summary>
        /// Set Bottom Right View configuration
        /// </summary>
        /// <param name="value">New value</param>
        public void SetBottomRightView(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_BOTTOM_RIGHT_VIEW, value);
        }


        /// <summary>
        /// Get Main View maximised configuration
        /// </summary>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Actual value</returns>
        public bool GetMainViewMaximised(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_MAIN_VIEW_MAXIMISED, defaultValue);
        }

        /// <summary>
        /// Set Main View maximised configuration
        /// </summary>
        /// <param name="value">New value</param>
        public void SetMainViewMaximised(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_MAIN_VIEW_MAXIMISED, value);
        }
        #endregion

        #region Security/Event handling

        /// <summary>
        /// Alarm History Period
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default value otherwise.</returns>
        public TimeSpan GetAlarmHistoryPeriod(TimeSpan defaultValue)
        {
            // The period is stored as fractional hours, so 90 minutes is kept as 1.5.
            return TimeSpan.FromHours(GetParamDouble(FrameworkConfig, CDB_PARAM_ALARM_HISTORY_PERIOD, defaultValue.TotalHours));
        }

        /// <summary>
        /// Writes the Alarm History Period.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAlarmHistoryPeriod(TimeSpan value)
        {
            SetParamDouble(FrameworkConfig, CDB_PARAM_ALARM_HISTORY_PERIOD, value.TotalHours);
        }

        /// <summary>
        /// Alarm History Length
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default value otherwise.</returns>
        public int GetAlarmHistoryLength(int defaultValue)
        {
            return GetParamInt(FrameworkConfig, CDB_PARAM_ALARM_HISTORY_LENGTH, defaultValue);
        }

        /// <summary>
        /// Writes the Alarm History Length.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAlarmHistoryLength(int value)
        {
            SetParamInt(FrameworkConfig, CDB_PARAM_ALARM_HISTORY_LENGTH, value);
        }

        /// <summary>
        /// Top bar alarm list severity
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default value otherwise.</returns>
        public EventSeverity GetTopBarAlarmSeverity(EventSeverity defaultValue)
        {
            // An unrecognised stored severity returns Unknown, not the default.
            return ParseEventSeverity(GetParamString(FrameworkConfig, CDB_PARAM_TOP_BAR_ALARM_SEVERITY, EventSeverityToString(defaultValue)));
        }

        /// <summary>
        /// Writes the top bar alarm list severity.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetTopBarAlarmSeverity(EventSeverity value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_TOP_BAR_ALARM_SEVERITY, EventSeverityToString(value));
        }

        /// <summary>
        /// Alarm Data Protocol
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public ProtocolType GetAlarmDataProtocol(ProtocolType defaultValue)
        {
            // A stored protocol other than TCP or UDP returns ProtocolType.Unknown, not the
            // default.
            string val = GetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAPROTOCOL, DataProtocolToString(defaultValue));
            return ParseDataProtocol(val);
        }

        /// <summary>
        /// Writes the Alarm Data Protocol.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAlarmDataProtocol(ProtocolType value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAPROTOCOL, DataProtocolToString(value));
        }

        /// <summary>
        /// Alarm Data Host IP address
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public IPAddress GetAlarmDataHost(IPAddress defaultValue)
        {
            // A null default throws here. An unparsable stored string falls back to the default.
            string val = defaultValue.ToString();
            IPAddress result;
            if (IPAddress.TryParse(GetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAHOST, val), out result))
                return result;

            return defaultValue;
        }

        /// <summary>
        /// Writes the Alarm Data Host IP address.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAlarmDataHost(IPAddress value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAHOST, value.ToString());
        }

        /// <summary>
        /// Alarm Data Port
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetAlarmDataPort(UInt16 defaultValue)
        {
            // The port is stored as text formatted with the framework culture. Text that does not
            // parse as 0 to 65535 returns the default.
            string val = defaultValue.ToString(ENFormat.FrameworkCulture);
            UInt16 result;
            result = UInt16.TryParse(GetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAPORT, val), out result) ? result : defaultValue;
            return result;
        }

        /// <summary>
        /// Writes the Alarm Data Port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAlarmDataPort(UInt16 value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_ALARM_DATAPORT, value.ToString(ENFormat.FrameworkCulture));
        }
        #endregion

        #region Clock
        /// <summary>
        /// Clock offset.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetClockOffset(double defaultValue)
        {
            return GetParamDouble(FrameworkConfig, CDB_PARAM_CLOCK_OFFSET, defaultValue);
        }

        /// <summary>
        /// Writes the clock offset.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetClockOffset(double value)
        {
            SetParamDouble(FrameworkConfig, CDB_PARAM_CLOCK_OFFSET, value);
        }
        #endregion

        #region ApplicationStarter
        /// <summary>
        /// Screen Width in mm.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        public double GetScreenWidth( double defaultValue )
        {
            return GetParamDouble(FrameworkConfig, CDB_PARAM_SCREEN_WIDTH, defaultValue);
        }

        /// <summary>
        /// Writes the Screen Width in mm.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetScreenWidth(double value)
        {
            SetParamDouble(FrameworkConfig, CDB_PARAM_SCREEN_WIDTH, value);
        }

        /// <summary>
        /// Screen Height in mm.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        public double GetScreenHeight(double defaultValue)
        {
            return GetParamDouble(FrameworkConfig, CDB_PARAM_SCREEN_HEIGHT, defaultValue);
        }

        /// <summary>
        /// Writes the Screen Height in mm.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetScreenHeight(double value)
        {
            SetParamDouble(FrameworkConfig, CDB_PARAM_SCREEN_HEIGHT, value);
        }
        #endregion

        #region MapView
        /// <summary>
        /// False Northing
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetFalseNorthing(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_FALSE_NORTHING, defaultValue);
        }

        /// <summary>
        /// Writes the false northing.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetFalseNorthing(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_FALSE_NORTHING, value);
        }

        /// <summary>
        /// False Easing
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetFalseEasting(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_FALSE_EASTING, defaultValue);
        }

        /// <summary>
        /// Writes the false easting.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetFalseEasting(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_FALSE_EASTING, value);
        }

        #endregion

        #region Geographic Model
        /// <summary>
        /// UTM zone mode
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UtmZoneMode GetUtmZoneMode(UtmZoneMode defaultValue)
        {
            return ParseUtmZoneMode(
                GetParamString(FrameworkConfig, CDB_PARAM_UTM_ZONE_MODE, UtmZoneModeToString(defaultValue)));
        }

        /// <summary>
        /// Writes the UTM zone mode.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUtmZoneMode(UtmZoneMode value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_UTM_ZONE_MODE, UtmZoneModeToString(value));
        }

        /// <summary>
        /// UTM zone suffix
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UTMZoneSuffix GetUtmZoneSuffix(UTMZoneSuffix defaultValue)
        {
            return ParseUtmZoneSuffix(
                GetParamString(FrameworkConfig, CDB_PARAM_UTM_ZONE_SUFFIX, UtmZoneSuffixToString(defaultValue)));
        }

        /// <summary>
        /// Writes the UTM zone suffix.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUtmZoneSuffix(UTMZoneSuffix value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_UTM_ZONE_SUFFIX, UtmZoneSuffixToString(value));
        }

        /// <summary>
        /// UTM zone.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public int GetUtmZone(int defaultValue)
        {
            return GetParamInt(FrameworkConfig, CDB_PARAM_UTM_ZONE, defaultValue);
        }

        /// <summary>
        /// Writes the UTM zone.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUtmZone(int value)
        {
            SetParamInt(FrameworkConfig, CDB_PARAM_UTM_ZONE, value);
        }

        /// <summary>
        /// Reads the UTM Zone offset from configuration.
        /// The returned value is given in radians.
        /// </summary>
        public double GetUtmZoneOffset(double defaultValue)
        {
            // The stored value and the default are both in degrees. Only the result is converted,
            // so 3 becomes about 0.05236 radians. Callers must pass the default in degrees, even
            // though the setter takes radians.
            return Units.DegToRad(GetParamDouble(AppConfig, CDB_PARAM_UTM_ZONE_OFFSET, defaultValue));
        }

        /// <summary>
        /// Writes the UTM Zone offset to configuration.
        /// </summary>
        /// <param name="value">Angle in radians.</param>
        public void SetUtmZoneOffset(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_UTM_ZONE_OFFSET, Units.RadToDeg(value));
        }

        /// <summary>
        /// Reads the locked central meridian from configuration.
        /// The returned value is given in radians.
        /// </summary>
        public double GetUtmLockedCm(double defaultValue)
        {
            // As with the zone offset, the default is in degrees and is converted together with
            // the stored value.
            return Units.DegToRad(GetParamDouble(AppConfig, CDB_PARAM_UTM_LOCKED_CM, defaultValue));
        }

        /// <summary>
        /// Writes the locked central meridian to the settings.
        /// </summary>
        /// <param name="value">Angle in radians.</param>
        public void SetUtmLockedCm(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_UTM_LOCKED_CM, Units.RadToDeg(value));
        }

        /// <summary>
        /// Processor affinity.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public int GetProcessorAffinity(int defaultValue)
        {
            return GetParamInt(FrameworkConfig, CDB_PARAM_PROCESSOR_AFFINITY, defaultValue);
        }

        /// <summary>
        /// Writes the processor affinity.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetProcessorAffinity(int value)
        {
            SetParamInt(FrameworkConfig, CDB_PARAM_PROCESSOR_AFFINITY, value);
        }

        /// <summary>
        /// Reduced process priority flag.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetReducedPriority(bool defaultValue)
        {
            return GetParamBool(FrameworkConfig, CDB_PARAM_REDUCED_PRIORITY, defaultValue);
        }

        /// <summary>
        /// Writes the reduced process priority flag.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetReducedPriority(bool value)
        {
            SetParamBool(FrameworkConfig, CDB_PARAM_REDUCED_PRIORITY, value);
        }

        /// <summary>
        /// Color mode
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public ColourMode GetColorMode(ColourMode defaultValue)
        {
            return ParseColorMode(GetParamString(FrameworkConfig, CDB_PARAM_COLOR_MODE,
                                                 ColorModeToString(defaultValue)));
        }

        /// <summary>
        /// Writes the color mode.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetColorMode(ColourMode value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_COLOR_MODE, ColorModeToString(value));
        }

        /// <summary>
        /// Use slant distance flag.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetUseSlantDistance(bool defaultValue)
        {
            return GetParamBool(FrameworkConfig, CDB_PARAM_USE_SLANT_DISTANCE, defaultValue);
        }

        /// <summary>
        /// Writes the Use slant distance flag.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUseSlantDistance(bool value)
        {
            SetParamBool(FrameworkConfig, CDB_PARAM_USE_SLANT_DISTANCE, value);
        }

        /// <summary>
        /// Geographic altitude required flag.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetGeogAltitudeRequired(bool defaultValue)
        {
            return GetParamBool(FrameworkConfig, CDB_PARAM_GEOG_ALTITUDE_REQUIRED, defaultValue);
        }

        /// <summary>
        /// Writes the Geographic altitude required flag.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetGeogAltitudeRequired(bool value)
        {
            SetParamBool(FrameworkConfig, CDB_PARAM_GEOG_ALTITUDE_REQUIRED, value);
        }
        #endregion

        #region LanguageModel
        /// <summary>
        /// Date format
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public DateFormat GetDateFormat(DateFormat defaultValue)
        {
            return ParseDateFormat(GetParamString(FrameworkConfig, CDB_PARAM_DATE_FORMAT,
                                                  DateFormatToString(defaultValue)));
        }

        /// <summary>
        /// Writes the date format.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetDateFormat(DateFormat value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_DATE_FORMAT, DateFormatToString(value));
        }

        /// <summary>
        /// Hide Date
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetHideDate(bool defaultValue)
        {
            return GetParamBool(FrameworkConfig, CDB_PARAM_HIDE_DATE, defaultValue);
        }

        /// <summary>
        /// Writes the Hide Date.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetHideDate(bool value)
        {
            SetParamBool(FrameworkConfig, CDB_PARAM_HIDE_DATE, value);
        }

        /// <summary>
        /// Time format
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public TimeFormat GetTimeFormat(TimeFormat defaultValue)
        {
            return ParseTimeFormat(GetParamString(FrameworkConfig, CDB_PARAM_TIME_FORMAT,
                                                  TimeFormatToString(defaultValue)));
        }

        /// <summary>
        /// Writes the time format.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetTimeFormat(TimeFormat value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_TIME_FORMAT, TimeFormatToString(value));
        }

        /// <summary>
        /// Position format
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public PositionFormat GetPositionFormat(PositionFormat defaultValue)
        {
            return ParsePositionFormat(GetParamString(FrameworkConfig, CDB_PARAM_POSITION_FORMAT,
                                                      PositionFormatToString(defaultValue)));
        }

        /// <summary>
        /// Writes the position format.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetPositionFormat(PositionFormat value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_POSITION_FORMAT, PositionFormatToString(value));
        }

        /// <summary>
        /// Datum
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public DatumType GetDatumType(DatumType defaultValue)
        {
            // Parsing and formatting of the datum text are left to Datum. This class stores only
            // the resulting string.
            return Datum.Parse(GetParamString(FrameworkConfig, CDB_PARAM_DATUM_TYPE, Datum.ToString(defaultValue)));
        }

        /// <summary>
        /// Writes the datum.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetDatumType(DatumType value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_DATUM_TYPE, Datum.ToString(value));
        }
        #endregion

        #region MapViewManager
        /// <summary>
        /// ETE zone radius
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetETEZoneRadius(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_ETE_ZONE_RADIUS, defaultValue);
        }

        /// <summary>
        /// Writes the ETE zone radius.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetETEZoneRadius(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_ETE_ZONE_RADIUS, value);
        }

        /// <summary>
        /// SOG limit for COG
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetSOGLimitForCOG(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_SOG_LIMIT_FOR_COG, defaultValue);
        }

        /// <summary>
        /// Writes the SOG limit for COG.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSOGLimitForCOG(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_SOG_LIMIT_FOR_COG, value);
        }

        /// <summary>
        /// SOG limit for ETE
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetSOGLimitForETE(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_SOG_LIMIT_FOR_ETE, defaultValue);
        }

        /// <summary>
        /// Writes the SOG limit for ETE.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSOGLimitForETE(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_SOG_LIMIT_FOR_ETE, value);
        }

        /// <summary>
        /// SL age limit
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetSLAgeLimit(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_SL_AGE_LIMIT, defaultValue);
        }

        /// <summary>
        /// Writes the SL age limit.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSLAgeLimit(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_SL_AGE_LIMIT, value);
        }

        /// <summary>
        /// ST age limit
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetSTAgeLimit(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_ST_AGE_LIMIT, defaultValue);
        }

        /// <summary>
        /// Writes the ST age limit.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSTAgeLimit(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_ST_AGE_LIMIT, value);
        }

        /// <summary>
        /// SOG age limit
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public double GetSOGAgeLimit(double defaultValue)
        {
            return GetParamDouble(AppConfig, CDB_PARAM_SOG_AGE_LIMIT, defaultValue);
        }

        /// <summary>
        /// Writes the SOG age limit.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSOGAgeLimit(double value)
        {
            SetParamDouble(AppConfig, CDB_PARAM_SOG_AGE_LIMIT, value);
        }

        /// <summary>
        /// Use COG for heading flag.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public bool GetUseCOGForHeading(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_USE_COG_FOR_HEADING, defaultValue);
        }

        /// <summary>
        /// Writes the Use COG for heading flag.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUseCOGForHeading(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_USE_COG_FOR_HEADING, value);
        }

        /// <summary>
        /// Read System units from configuration.
        /// </summary>
        /// <param name="defaultValue">Value to return if the
        /// parameter is not present</param>
        /// <returns>
        /// The UnitSystem stoed in the configuration.
        /// <code>defaultValue</code> if the parameter is not present.
        /// </returns>
        public UnitSystem GetSystemUnits(UnitSystem defaultValue)
        {
            // Parsing and formatting of the unit system text are left to UnitsDefinition.
            return UnitsDefinition.ParseUnitSystem(
                GetParamString(FrameworkConfig, CDB_PARAM_SYSTEM_UNITS, UnitsDefinition.UnitSystemToString(defaultValue)));
        }

        /// <summary>
        /// Write System units to configuration.
        /// </summary>
        /// <param name="value">
        /// Value to store in configuration. If <code>value</code>
        /// differs from the stored value, the present value will
        /// be overwritten.
        /// </param>
        public void SetSystemUnits(UnitSystem value)
        {
            SetParamString(FrameworkConfig, CDB_PARAM_SYSTEM_UNITS, UnitsDefinition.UnitSystemToString(value));
        }
        #endregion

        #region MnsMap
        /// <summary>
        /// Network interface.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public string GetNetworkInterface(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_NETWORK_INTERFACE, defaultValue);
        }

        /// <summary>
        /// Writes the network interface.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetNetworkInterface(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_NETWORK_INTERFACE, value);
        }

        /// <summary>
        /// UDP address
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public string GetUDPAddress(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_UDP_ADDRESS, defaultValue);
        }

        /// <summary>
        /// Writes the UDP address.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUDPAddress(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_UDP_ADDRESS, value);
        }

        /// <summary>
        /// UDP port
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetUDPPort(UInt16 defaultValue)
        {
            // The value is stored as an int and narrowed here. In an unchecked context, a stored
            // 70000 becomes 4464 and a negative value wraps as well. The same applies to the other
            // port getters below.
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_UDP_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the UDP port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetUDPPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_UDP_PORT, value);
        }

        /// <summary>
        /// Configuration port
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetConfigurationPort(UInt16 defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_CONFIGURATION_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the configuration port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetConfigurationPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_CONFIGURATION_PORT, value);
        }

        /// <summary>
        /// Port monitor port
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetPortMonitorPort(UInt16 defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_PORT_MONITOR_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the port monitor port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetPortMonitorPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_PORT_MONITOR_PORT, value);
        }

        /// <summary>
        /// Engine alarm port.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetEngineAlarmPort(UInt16 defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_ENGINE_ALARM_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the engine alarm port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetEngineAlarmPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_ENGINE_ALARM_PORT, value);
        }

        /// <summary>
        /// KSReport port.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetKSReportPort(UInt16 defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_KSREPORT_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the KSReport port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetKSReportPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_KSREPORT_PORT, value);
        }

        /// <summary>
        /// AIS forward port.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetAISForwardPort(UInt16 defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_AIS_FORWARD_PORT, defaultValue);
        }

        /// <summary>
        /// Writes the AIS forward port.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetAISForwardPort(UInt16 value)
        {
            SetParamInt(AppConfig, CDB_PARAM_AIS_FORWARD_PORT, value);
        }

        /// <summary>
        /// Get the EngineAppCTRL port.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public UInt16 GetEngineAppCtrlPort(ushort defaultValue)
        {
            return (UInt16)GetParamInt(AppConfig, CDB_PARAM_ENGINE_APP_CTRL_PORT, (int)defaultValue);
        }


        /// <summary>
        /// Set the EngineAppCTRL port.
        /// </summary>
        /// <param name="value">The value to save.</param>
        public void SetEngineAppCtrlPort(ushort value)
        {
            SetParamInt(AppConfig, CDB_PARAM_ENGINE_APP_CTRL_PORT, value);
        }

        #endregion

        #region MnsMapAdapter
        /// <summary>
        /// Selected source id.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public string GetSelectedSourceId(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_SELECTED_SOURCE_ID, defaultValue);
        }

        /// <summary>
        /// Writes the selected source id.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSelectedSourceId(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_SELECTED_SOURCE_ID, value);
        }

        /// <summary>
        /// Selected source name.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Value from the configuration db if present, default
        /// value otherwise.</returns>
        public string GetSelectedSourceName(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_SELECTED_SOURCE_NAME, defaultValue);
        }

        /// <summary>
        /// Writes the selected source name.
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetSelectedSourceName(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_SELECTED_SOURCE_NAME, value);
        }
        /// <summary>
        /// Gets Seabed Maps Product Array
        /// </summary>
        public string GetSeabedMaps(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_SEABED_MAPS, defaultValue);
        }

        /// <summary>
        /// Sets Seabed Maps Product Array
        /// </summary>
        public void SetSeabedMaps(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_SEABED_MAPS, value); 
        }

        /// <summary>
        /// Gets the visible SeabedMaps
        /// </summary>
        public  string GetVisibleSeabedMaps(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_VISIBLE_SEABEDMAP, defaultValue); 
        }

        /// <summary>
        /// Sets Visibility for a SeabedMap
        /// </summary>
        public void SetVisibleSeabedMaps(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_VISIBLE_SEABEDMAP, value); 
        }

        /// <summary>
        /// Gets the Drawing Quality setting for MNS Map
        /// </summary>
        public  string GetSeabedMapsDrawingQuality(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_SEABED_MAPS_DRAWING_QUALITY, defaultValue); 
        }

        /// <summary>
        /// Sets the Drawing Quality setting for MNS Map
        /// </summary>
        public void SetSeabedMapsDrawingQuality(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_SEABED_MAPS_DRAWING_QUALITY, value); 
        }

        /// <summary>
        /// Gets Anti Aliasing for MNS Map
        /// </summary>
        public bool GetSeabedMapsAntiAliasing(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SEABED_MAPS_ANTI_ALIASING, defaultValue); 
        }

        public void SetSeabedMapsAntiAliasing(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SEABED_MAPS_ANTI_ALIASING, value); 
        }

        /// <summary>
        /// Gets ShowSeatrackLayer in MNS Map
        /// </summary>
        public bool GetShowSeatrackLayer(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_SEATRACK_LAYER, defaultValue); 
        }

        /// <summary>
        /// Sets ShowSeatrackLayer in MNS Map
        /// </summary>
        public void SetShowSeatrackLayer(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_SEATRACK_LAYER, value); 
        }

        /// <summary>
        /// Gets ShowSeatracks in MNS Map
        /// </summary>
        public bool GetShowSeatracks(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_SEATRACKS, defaultValue); 
        }

        /// <summary>
        /// Sets ShowSeatracks in MNS Map
        /// </summary>
        public void SetShowSeatracks(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_SEATRACKS, value); 
        }

        /// <summary>
        ///  Gets CMap related configuration
        /// </summary>
        public string GetCMapStyle(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_CMAP_STYLE, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapStyle(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_CMAP_STYLE, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public string GetCMapType(string defaultValue)
        {
            return GetParamString(AppConfig, CDB_PARAM_CMAP_TYPE, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapType(string value)
        {
            SetParamString(AppConfig, CDB_PARAM_CMAP_TYPE, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowText(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_TEXT, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowText(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_TEXT, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowSafetyContours(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_SAFETY_CONTOURS, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowSafetyContours(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_SAFETY_CONTOURS, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowDepthContours(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_DEPTH_CONTOURS, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowDepthContours(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_DEPTH_CONTOURS, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowDepth(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_DEPTH, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowDepth(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_DEPTH, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowSimpleDepth(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_SIMPLE_DEPTH, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowSimpleDepth(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_SIMPLE_DEPTH, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowBoundaries(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_CHART_BOUNDARIES, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowBoundaries(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_CHART_BOUNDARIES, value); 
        }

        /// <summary>
        /// Gets CMap related configuration
        /// </summary>
        public bool GetCMapShowTerrain(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_TERRAIN, defaultValue); 
        }

        /// <summary>
        /// Sets CMap related configuration
        /// </summary>
        public void SetCMapShowTerrain(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_CMAP_SHOW_TERRAIN, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWCities(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_CITIES, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWCities(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_CITIES, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWRoads(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_ROADS, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWRoads(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_ROADS, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWRailroads(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_RAILROADS, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWRailroads(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_RAILROADS, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWRivers(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_RIVERS, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWRivers(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_RIVERS, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWWater(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_WATER, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWWater(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_WATER, value); 
        }

        /// <summary>
        /// Gets DCW related configuration
        /// </summary>
        public bool GetShowDCWText(bool defaultValue)
        {
            return GetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_TEXT, defaultValue); 
        }

        /// <summary>
        /// Sets DCW related configuration
        /// </summary>
        public void SetShowDCWText(bool value)
        {
            SetParamBool(AppConfig, CDB_PARAM_SHOW_DCW_TEXT, value); 
        }

        /// <summary>
        /// Gets Shadow Sector configuration of given index
        /// </summary>
        public string GetShadowSector(string defaultValue, int index)
        {
            // Each index is a separate parameter, for example index 0 is stored under
            // "SkyVehicleVisibilityShadow00".
            return GetParamString(AppConfig, BuildParamName(CDB_PARAM_SHADOW_SECTOR_FORMAT, index), defaultValue); 
        }

        /// <summary>
        /// Sets Shadow Sector configuration of given index
        /// </summary>
        public void SetShadowSector(string value, int index)
        {
            SetParamString(AppConfig, BuildParamName(CDB_PARAM_SHADOW_SECTOR_FORMAT, index), value); 
        }
        #endregion

        #region ViewSetupField
        /// <summary>
        /// Flag to indicate if a user is allowed to change the configuration on the system
        /// (system wide)
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public bool GetCanChangeConfiguration(bool defaultValue)
        {
            return GetParamBool(FrameworkConfig, CDB_PARAM_CAN_CHANGE_CONFIGURATION, defaultValue);
        }

        /// <summary>
        /// Flag to indicate whether a user is allowed to change the configuration on the system
        /// (system wide) Writes the value
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetCanChangeConfiguration(bool value)
        {
            SetParamBool(FrameworkConfig, CDB_PARAM_CAN_CHANGE_CONFIGURATION, value);
        }

        /// <summary>
        /// Get Availability for A3 Locking
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupALocked(UserLock defaultValue)
        {
            // A stored lock string with any unknown name reads back as None.
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_A_LOCKED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for A3 Locking
        /// </summary>
        /// <param name="value">The value to be written.</param>		
        public void SetViewSetupALocked(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_A_LOCKED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for B3 Locking
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupBLocked(UserLock defaultValue)
        {
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_B_LOCKED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for B3 Locking
        /// </summary>
        /// <param name="value">The value to be written.</param>		
        public void SetViewSetupBLocked(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_B_LOCKED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for C3 Locking
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupCLocked(UserLock defaultValue)
        {
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_C_LOCKED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for C3 Locking
        /// </summary>
        /// <param name="value">The value to be written.</param>		
        public void SetViewSetupCLocked(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_C_LOCKED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for Maximizing A3
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupMaximized(UserLock defaultValue)
        {
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_MAXIMIZED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Maximizing A3
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetViewSetupMaximized(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_MAXIMIZED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for Toggling B3
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupBToggled(UserLock defaultValue)
        {
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_B_TOGGLED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Toggling B3
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetViewSetupBToggled(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_B_TOGGLED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for Toggling C3
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public UserLock GetViewSetupCToggled(UserLock defaultValue)
        {
            return ParseUserLock(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_C_TOGGLED, UserLockToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Toggling C3
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetViewSetupCToggled(UserLock value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_C_TOGGLED, UserLockToString(value));
        }

        /// <summary>
        /// Get Availability for Visibility of A3 Lock Checkbox
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public View GetShowViewSetupLockCheckbox(View defaultValue)
        {
            // A stored view list with any unknown name reads back as None.
            return ParseView(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_LOCK_CHECK, ViewToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Visibility of A3 Lock Checkbox
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetShowViewSetupLockCheckbox(View value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_LOCK_CHECK, ViewToString(value));
        }

        /// <summary>
        /// Get Availability for Visibility of A3 Maximize Checkbox
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public View GetShowViewSetupMaximizeCheckbox(View defaultValue)
        {
            return ParseView(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_MAXIMIZE_CHECK, ViewToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Visibility of A3 Maximize Checkbox
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetShowViewSetupMaximizeCheckbox(View value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_MAXIMIZE_CHECK, ViewToString(value));
        }

        /// <summary>
        /// Get Availability for Visibility of B3 and C3 Toggle Checkboxes
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Value from the configuration db if present, default value otherwise.
        /// </returns>
        public View GetShowViewSetupToggleCheckbox(View defaultValue)
        {
            return ParseView(GetParamString(AppConfig, CDB_PARAM_VIEWSETUP_TOGGLE_CHECK, ViewToString(defaultValue)));
        }

        /// <summary>
        /// Set Availability for Visibility of B3 and C3 Toggle Checkboxes
        /// </summary>
        /// <param name="value">The value to be written.</param>
        public void SetShowViewSetupToggleCheckbox(View value)
        {
            SetParamString(AppConfig, CDB_PARAM_VIEWSETUP_TOGGLE_CHECK, ViewToString(value));
        }
        #endregion
    }
}
