/*
 * Declares a typed settings store in which each setting is a Get/Set pair. The getter takes a
 * defaultValue of the setting's own type, and the setter takes the new value of that same type.
 * The settings cover screen and view layout, alarm history and the alarm data connection, UTM and
 * datum options, display formats, speed-calculation limits, network ports, map layers and
 * view-setup locks. ApplicationName and Flush have the same names and signatures as the members on
 * IConfiguration.
 */
using System;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Drawing;
using Taltezo.UI.Views;
using System.Net.Sockets;
using System.Net;

namespace Taltezo.Services.Configuration
{
  // Added to reduce the number of application configuration (those are all the ConfgiDb wrappers for the moment)
  // Eventually we will be using only one ConfgiDb wrapper (and remove this IConfigDb inteface) 
  public interface IConfigDb
  {
    string ApplicationName { get; }
    void Flush();
    
    /// <summary>
    /// The product is kept as a plain string, whereas IProductProvider exposes a TaltezoProduct, so
    /// any conversion between the two takes place outside this interface.
    /// </summary>
    string GetProduct(string defaultValue);
    void SetProduct(string value);

    double GetClockOffset(double defaultValue);
    void SetClockOffset(double value);

    /// <summary>
    /// Screen width and height are stored as doubles, not ints.
    /// </summary>
    double GetScreenWidth(double defaultValue);
    void SetScreenWidth(double value);

    double GetScreenHeight(double defaultValue);
    void SetScreenHeight(double value);

    /// <summary>
    /// The three view slots (main, top right and bottom right) are stored by string name, and the
    /// maximised state of the main view is a separate bool.
    /// </summary>
    string GetMainView(string defaultValue);
    void SetMainView(string value);

    string GetTopRightView(string defaultValue);
    void SetTopRightView(string value);

    string GetBottomRightView(string defaultValue);
    void SetBottomRightView(string value);

    bool GetMainViewMaximised(bool defaultValue);
    void SetMainViewMaximised(bool value);

    /// <summary>
    /// The alarm history period is a TimeSpan and the length is an int. On IAlarmController the
    /// TimeSpan property is named HistoryLength and the int one is MaxNumberOfEvents, so if they
    /// are paired, pair them by type, not by name.
    /// </summary>
    TimeSpan GetAlarmHistoryPeriod(TimeSpan defaultValue);
    void SetAlarmHistoryPeriod(TimeSpan value);

    int GetAlarmHistoryLength(int defaultValue);
    void SetAlarmHistoryLength(int value);

    /// <summary>
    /// Has the same type as IAlarmController.TopBarAlarmLevel, with EventSeverity running from
    /// Unknown 0 to Emergency 4.
    /// </summary>
    EventSeverity GetTopBarAlarmSeverity(EventSeverity defaultValue);
    void SetTopBarAlarmSeverity(EventSeverity value);

    /// <summary>
    /// Protocol, host and port have the same types as the parameters of IAlarmController.Connect.
    /// The port is a ushort (0 to 65535) and the host is an IPAddress, not a string.
    /// </summary>
    ProtocolType GetAlarmDataProtocol(ProtocolType defaultValue);
    void SetAlarmDataProtocol(ProtocolType value);

    IPAddress GetAlarmDataHost(IPAddress defaultValue);
    void SetAlarmDataHost(IPAddress value);

    ushort GetAlarmDataPort(ushort defaultValue);
    void SetAlarmDataPort(ushort value);

    bool GetFalseNorthing(bool defaultValue);
    void SetFalseNorthing(bool value);

    bool GetFalseEasting(bool defaultValue);
    void SetFalseEasting(bool value);

    /// <summary>
    /// UtmZoneMode includes AutoExtended 0, Auto 1, Manual 2, CONSISTENCY_CHECK 3, CM 4 and UPS 5.
    /// The zone number is an int, while the zone offset and UtmLockedCm are doubles, each stored
    /// separately.
    /// </summary>
    UtmZoneMode GetUtmZoneMode(UtmZoneMode defaultValue);
    void SetUtmZoneMode(UtmZoneMode value);

    int GetUtmZone(int defaultValue);
    void SetUtmZone(int value);

    double GetUtmZoneOffset(double defaultValue);
    void SetUtmZoneOffset(double value);

    double GetUtmLockedCm(double defaultValue);
    void SetUtmLockedCm(double value);

    /// <summary>
    /// UTMZoneSuffix is one of None, Hemisphere or Belt.
    /// </summary>
    void SetUtmZoneSuffix(UTMZoneSuffix value);
    UTMZoneSuffix GetUtmZoneSuffix(UTMZoneSuffix defaultValue);

    int GetProcessorAffinity(int defaultValue);
    void SetProcessorAffinity(int value);

    bool GetReducedPriority(bool defaultValue);
    void SetReducedPriority(bool value);

    ColourMode GetColorMode(ColourMode defaultValue);
    void SetColorMode(ColourMode value);

    /// <summary>
    /// The IGeoCalc AzElDist and MovePoint overloads take a bool slant argument of the same kind.
    /// </summary>
    bool GetUseSlantDistance(bool defaultValue);
    void SetUseSlantDistance(bool value);

    bool GetGeogAltitudeRequired(bool defaultValue);
    void SetGeogAltitudeRequired(bool value);

    /// <summary>
    /// Display formats are held as the DateFormat, TimeFormat and PositionFormat enums, and
    /// HideDate is a separate bool.
    /// </summary>
    DateFormat GetDateFormat(DateFormat defaultValue);
    void SetDateFormat(DateFormat value);

    bool GetHideDate(bool defaultValue);
    void SetHideDate(bool value);

    TimeFormat GetTimeFormat(TimeFormat defaultValue);
    void SetTimeFormat(TimeFormat value);

    PositionFormat GetPositionFormat(PositionFormat defaultValue);
    void SetPositionFormat(PositionFormat value);

    /// <summary>
    /// DatumType has Unknown as -1 and also includes CONSISTENCY_CHECK, so a stored value may be
    /// either of these.
    /// </summary>
    DatumType GetDatumType(DatumType defaultValue);
    void SetDatumType(DatumType value);

    /// <summary>
    /// ISpeedCalc.ApplyConfiguration takes an IConfigDb. ISpeedCalc's ETEZone, SOGLowLimitCOG,
    /// SOGLowLimitETE and UseCOG properties have the same types as these three limits and
    /// UseCOGForHeading.
    /// </summary>
    double GetETEZoneRadius(double defaultValue);
    void SetETEZoneRadius(double value);

    double GetSOGLimitForCOG(double defaultValue);
    void SetSOGLimitForCOG(double value);
        
    double GetSOGLimitForETE(double defaultValue);
    void SetSOGLimitForETE(double value);

    /// <summary>
    /// Age limits for SL, ST and SOG, each a double.
    /// </summary>
    double GetSLAgeLimit(double defaultValue);
    void SetSLAgeLimit(double value);

    double GetSTAgeLimit(double defaultValue);
    void SetSTAgeLimit(double value);

    double GetSOGAgeLimit(double defaultValue);
    void SetSOGAgeLimit(double value);

    bool GetUseCOGForHeading(bool defaultValue);
    void SetUseCOGForHeading(bool value);

    UnitSystem GetSystemUnits(UnitSystem defaultValue);
    void SetSystemUnits(UnitSystem value);

    /// <summary>
    /// The interface and the UDP address are returned as strings, not IPAddress, so callers receive
    /// the text as stored.
    /// </summary>
    string GetNetworkInterface(string defaultValue);
    void SetNetworkInterface(string value);

    string GetUDPAddress(string defaultValue);
    void SetUDPAddress(string value);

    /// <summary>
    /// Every port setting from here on is a ushort (0 to 65535), with its own Get/Set pair for each
    /// service.
    /// </summary>
    ushort GetUDPPort(ushort defaultValue);
    void SetUDPPort(ushort value);

    ushort GetConfigurationPort(ushort defaultValue);
    void SetConfigurationPort(ushort value);

    ushort GetPortMonitorPort(ushort defaultValue);
    void SetPortMonitorPort(ushort value);

    ushort GetEngineAlarmPort(ushort defaultValue);
    void SetEngineAlarmPort(ushort value);

    ushort GetKSReportPort(ushort defaultValue);
    void SetKSReportPort(ushort value);

    ushort GetAISForwardPort(ushort defaultValue);
    void SetAISForwardPort(ushort value);

    ushort GetEngineAppCtrlPort(ushort defaultValue);
    void SetEngineAppCtrlPort(ushort value);

    /// <summary>
    /// The selected source is kept both as an id and as a name, each a string.
    /// </summary>
    string GetSelectedSourceId(string defaultValue);
    void SetSelectedSourceId(string value);

    string GetSelectedSourceName(string defaultValue);
    void SetSelectedSourceName(string value);

    /// <summary>
    /// Seabed map lists and drawing quality are strings, and anti-aliasing is a bool.
    /// </summary>
    string GetSeabedMaps(string defaultValue);
    void SetSeabedMaps(string value);

    string GetVisibleSeabedMaps(string defaultValue);
    void SetVisibleSeabedMaps(string maps);

    string GetSeabedMapsDrawingQuality(string defaultValue);
    void SetSeabedMapsDrawingQuality(string value);

    bool GetSeabedMapsAntiAliasing(bool defaultValue);
    void SetSeabedMapsAntiAliasing(bool value);

    /// <summary>
    /// The seatrack layer and the seatracks themselves are separate flags.
    /// </summary>
    bool GetShowSeatrackLayer(bool defaultValue);
    void SetShowSeatrackLayer(bool value);

    bool GetShowSeatracks(bool defaultValue);
    void SetShowSeatracks(bool value);

    /// <summary>
    /// CMap style and type are strings. Each CMap Show setting that follows is a separate bool for
    /// one chart feature.
    /// </summary>
    string GetCMapStyle(string defaultValue);
    void SetCMapStyle(string value);

    string GetCMapType(string defaultValue);
    void SetCMapType(string value);

    bool GetCMapShowText(bool defaultValue);
    void SetCMapShowText(bool value);

    bool GetCMapShowSafetyContours(bool defaultValue);
    void SetCMapShowSafetyContours(bool value);

    bool GetCMapShowDepthContours(bool defaultValue);
    void SetCMapShowDepthContours(bool value);

    bool GetCMapShowDepth(bool defaultValue);
    void SetCMapShowDepth(bool value);

    bool GetCMapShowSimpleDepth(bool defaultValue);
    void SetCMapShowSimpleDepth(bool value);

    bool GetCMapShowBoundaries(bool defaultValue);
    void SetCMapShowBoundaries(bool value);

    bool GetCMapShowTerrain(bool defaultValue);
    void SetCMapShowTerrain(bool value);

    /// <summary>
    /// DCW layers are switched by separate bools for cities, roads, railroads, rivers, water and
    /// text.
    /// </summary>
    bool GetShowDCWCities(bool defaultValue);
    void SetShowDCWCities(bool value);

    bool GetShowDCWRoads(bool defaultValue);
    void SetShowDCWRoads(bool value);

    bool GetShowDCWRailroads(bool defaultValue);
    void SetShowDCWRailroads(bool value);

    bool GetShowDCWRivers(bool defaultValue);
    void SetShowDCWRivers(bool value);

    bool GetShowDCWWater(bool defaultValue);
    void SetShowDCWWater(bool value);

    bool GetShowDCWText(bool defaultValue);
    void SetShowDCWText(bool value);

    /// <summary>
    /// Shadow sectors are indexed. In both Get and Set the string comes first and the int index
    /// second.
    /// </summary>
    string GetShadowSector(string defaultValue, int index);
    void SetShadowSector(string value, int index);

    /// <summary>
    /// Determins whether it is possible to change the configuration at the moment, this can be set by a service technician during engineering mode (calibrations and so forth)
    /// </summary>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    bool GetCanChangeConfiguration(bool defaultValue);

    /// <summary>
    /// Determins whether it is possible to change the configuration at the moment, this can be set by a service technician during engineering mode (calibrations and so forth)
    /// </summary>
    /// <param name="value"></param>
    void SetCanChangeConfiguration(bool value);

    /// <summary>
    /// View setup locks for A, B and C, and the maximized and toggled states, are stored as
    /// UserLock values.
    /// </summary>
    UserLock GetViewSetupALocked(UserLock defaultValue);
    void SetViewSetupALocked(UserLock value);

    UserLock GetViewSetupBLocked(UserLock defaultValue);
    void SetViewSetupBLocked(UserLock value);

    UserLock GetViewSetupCLocked(UserLock defaultValue);
    void SetViewSetupCLocked(UserLock value);

    UserLock GetViewSetupMaximized(UserLock defaultValue);
    void SetViewSetupMaximized(UserLock value);

    UserLock GetViewSetupBToggled(UserLock defaultValue);
    void SetViewSetupBToggled(UserLock value);

    UserLock GetViewSetupCToggled(UserLock defaultValue);
    void SetViewSetupCToggled(UserLock value);

    /// <summary>
    /// The ShowViewSetup checkbox settings are typed as View, not bool.
    /// </summary>
    View GetShowViewSetupLockCheckbox(View defaultValue);
    void SetShowViewSetupLockCheckbox(View value);

    View GetShowViewSetupMaximizeCheckbox(View defaultValue);
    void SetShowViewSetupMaximizeCheckbox(View value);

    View GetShowViewSetupToggleCheckbox(View defaultValue);
    void SetShowViewSetupToggleCheckbox(View value);
  }
}
