/*
 * Alarm kinds whose numbers follow from their position. Only the first member has an explicit
 * value, and each later one counts up by one from it.
 */
using System;
namespace Taltezo.HmiLib.DataModel.Alarms
{
    /// <summary>
    /// Alarm Types
    /// Among these the Time out alarm must follow as Actual value (to avoid conflicts during remote control of HMI's).
    /// </summary>
    [Serializable]
    public enum AlarmType
    {
        /// <summary>
        /// Pinned at 0 explicitly, so UnrecognizedMessageAlarm is 1, DiagnosticsAlarm is 2, and so
        /// on down to LowUDREAlarm at 20.
        /// </summary>
        CommunicationTimeOutAlarm=0x0,
        UnrecognizedMessageAlarm,
        DiagnosticsAlarm,
        InsufficientSatellitesAlarm,
        UnmonitoredAlarm,
        UnmonitoredAlarmWrongRSID,
        UnmonitoredAlarmNoIMSFeedBack,
        HighPRCAlarm,
        HighRRCAlarm,
        HighRTCMCorrectionAgeAlarm,
        HighMessageErrorRatioAlarm,
        BeaconSignalNoiseRatioAlarm,
        ZeroBeaconSignalAlarm,
        LowBeaconSignalAlarm,
        ZeroSatellitesUsedAlarm,
        LowNumberOfSatellitesUsed,
        HighHDOPAlarm,
        HorizontalPositionErrorAlarm,
        PseudoRangeResidualAlarm,
        RangeRateResidualAlarm,
        LowUDREAlarm,


        /// <summary>
        /// Numbering carries on past the gap: DRS1TimeoutAlarm is 21 and RIMTimeoutAlarm is 24.
        /// </summary>
        DRS1TimeoutAlarm,
        DRS2TimeoutAlarm,
        IMSTimeoutAlarm,
        RIMTimeoutAlarm,

        /* RIM msgs */
        RIM_VSWRShutdownAlarm,
        RIM_HighPowerShutdownAlarm,
        RIM_LowPowerShutdownAlarm,
        RIM_DCFailureAlarmAlarm,
        RIM_DModOverloadAlarm,
        RIM_PAOverloadAlarm,
        RIM_DModSenseAlarm,
        RIM_PASenseAlarm,
        RIM_BatteryCharger1Alarm,
        RIM_BatteryCharger2Alarm,
        RIM_BatteryCharger3Alarm,
        RIM_APCSupplyAFailureAlarm,
        RIM_APCSupplyBFailureAlarm,
        RIM_DCInputVoltageAlarm,
        RIM_ATU1OutOfPhaseAlarm,
        /// <summary>
        /// The RIM group runs from RIM_VSWRShutdownAlarm at 25 to this member at 40. Inserting a
        /// member anywhere before the end shifts the value of every member after it.
        /// </summary>
        RIM_ATU2OutOfPhaseAlarm,
    } 
}
