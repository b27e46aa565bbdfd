/*
 * Declares the status values a receiver connection moves through and the interface code uses to
 * find a receiver and control it. The interface covers identity and version queries, timeout
 * counting, raw transmission, the start, abort and progress of an upgrade, auto-search and loader
 * switches, and queries for a UHF radio's version, serial number, frequency and mode. Each status
 * is reported both as an enum value and as a string through separate getters.
 */
using System;
using System.Collections.Generic;

namespace PribeTro.ReceiverInterface
{
    /// <summary>
    /// Values are implicit and sequential from 0, so _Done is 8 and _CheckingRadioVersion is 9.
    /// Inserting a member renumbers every member after it, which changes any status stored or
    /// compared as an int.
    /// </summary>
    public enum eReceiverPort_Status : int
    {
        _Idle = 0,
        _Searching,
        _CheckingReceiverType,
        _CheckingApplicationType,
        _CheckingApplicationVersion,
        _CheckingSysver,
        _CheckingSubscriptions,
        _CheckingController,
        _Done,
        _CheckingRadioVersion,
        _CheckingRadioSerialNumber,
        _CheckingRadioFrequency,
        _CheckingRadioMode,
        _LinkingControllerBootloader,
        _ActivateControllerUpgrade,
        _UpgradeControllerSW,
        _ControllerFileUpgrading,
        _ControllerTransferComplete,
        _ControllerVerifyAppStart,
        _CloseControllerBootLink,
        _ActivateControllerBoot1,
        _ActivateControllerBoot2,
        _RightARMactive,
        _RadioPreparingToLoad,
        _RadioTransferingFile,
        _RadioPerformingUpgrade,
        _Error,
        _TransmittingConfigurationFile,
        _ReceiverNotFound

    }

    /// <summary>
    /// Has the same shape as System.EventHandler but is a separate delegate type, so one method can
    /// handle either, yet an instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void TimeoutEventHandler(object sender, EventArgs e);
    
    public interface RxInterface
    {

        int iGetCurrentBaudRate();
        bool Disconnect();

        eReceiverPort_Status GetReceiverStatus();
        string GetReceiverStatusString();
        void FindReceiver(string sPortName, string sPortDescription, bool bAutoBaud, string sBaudRate);
        List<string> GetValidAutoSearchRates();
        string GetControllerName();
        string GetControllerVersion();
        string GetControllerBootVersion();
        string GetReceiverAppName_InUse();
        string GetReceiverSlot_InUse();
        string GetReceiverAppName_Other();
        string GetReceiverSlot_Other();
        string GetReceiverVersion();
        string GetReceiverVersion_Other();
        string GetReceiverSysver();
   		string GetReceiverSubscriptions();
        string GetReceiverType();
        string GetReceiverDescription();
        
        event TimeoutEventHandler Timeout;
        double GetRxTimeoutCount();
        void ResetRxTimeoutCount();
        string GetReceiverUpgradeVersion();
        string GetReceiverOtherUpgradeVersion();
        string GetReceiverSysverUpgradeVersion();
        string GetControllerUpgradeVersion();
        string GetRadioUpgradeVersion();
        string GetErrorString();
        string GetDebugString();


        int GetCurrentUpgradeTransmitPacket();
        int GetTotalUpgradeTransmitPackets();
        string GetPercentComplete();
        int GetRxBaudRate();
        void SetRxBaudRate(int iBaudRate);

        /// <summary>
        /// Two overloads, so a caller can send either prepared bytes or a string.
        /// </summary>
        void TransmitRawBytes(byte[] abData);
        void TransmitRawBytes(string sData);
        void StartUpgrade(byte[] abUpgradeFile, int iAppLocation, bool bActivateLoader, bool bAllowAutobaud);
        void AbortUpgrade();

        
        Boolean AutoSearchAvailable();
        Boolean GetAutoSearchStatus();
        void SetAutoSearchStatus(bool bEnabled);

        Boolean ActivateLoaderAvailable();
        Boolean GetActivateLoaderStatus();
        void SetActivateLoaderStatus(bool bEnabled);

        void SendBootMessage();

        void CompletedRxUpgrade();

		string GetUHFradioVersion();
	    string GetUHFradioSerialNumber();
		double GetUHFradioFrequency();
		int GetUHFradioMode();
		string GetUHFradioModeString();


    }
}
