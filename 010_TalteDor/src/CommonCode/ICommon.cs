using System;
using System.IO;
using System.IO.Ports;                         //To allow us to access to system port's information
using System.Management;                       //To allow us to access to system port's information (with WMI)
using Peak.Can.Basic;


namespace CommonCode
{
    #region Event Types
    // used when new binary data has been received
    public delegate void BinaryDataEventArgs(object sender, byte[] bNewData); // event handler to read in new binary data

    // used when new ASCII data has been recieved
    public delegate void NMEADataEventArgs(object sender, string sNewData);		// event handler to read in new NMEA string data

    // used when new RTCM data has been recieved
    public delegate void CorrectionDataEventArgs(object sender, byte[] bNewData, MessageType msgType);		// event handler to read in new RTCM correction data


    // used when new data has arrived on the seial port
    public delegate void NewSerialDataEventArgs(object sender, byte[] data, int size);

    public delegate void BaudRateChangeRequestEventArgs(object sender, int baudrate);

    public delegate void CANportQueryConfigEventArgs(object sender);

    /// <summary>
    /// Stop is passed by reference. With several handlers, each sees the value the previous one
    /// left, and the raiser reads the final value.
    /// </summary>
    public delegate void QuerySettingsEventArgs(object sender, ref bool Stop);

    // used to tell any change of visibility, string based row names use this.
    public delegate void StringChangedEventArgs(object sender, string Property, string Value);

    // delegate for new data arrived to write to the serial port
    public delegate void NewSerialDataToWriteEventArgs(object sender, string str);
    
    // used to send new data to the terminal
    public delegate void NewTerminalDataEventArgs(object sender, string str);

    #endregion

    #region interfaces
    // Serial Configurator interface, used to turn on and off different receiver messages
    public interface ISerialConfigurator
    {
        void SetupRequiredMessages(bool bStopQueryFlag);
        void TurnOffRequiredMessages();
        void ReQueryReceiverSettings();
        void SwapRxApplications();
        void SaveReceiverSettings();
        void WriteOutReceiverConfig();
        void RestoreReceiverConfig();
        void WriteOutChangedS320Settings();
        void QueryS320Settings(bool WriteOutAllCommands, bool ResetVariables);
        void WriteOutLoggingMessages(bool bDelay);
        void TurnOffLoggingMessages();
    } // end of ISerialConfigurator interface

    // Processor interface, used to read serial port data and write it back to user
    public interface IProcessor
    {
        event NMEADataEventArgs NewASCIIData;
        event BinaryDataEventArgs NewBinaryData;
        event CorrectionDataEventArgs NewCorrectionsData;
        void ClearSerialBuffer();
    } // end of IProcessor interface

    // Serial memory map interface, used to store values as limited types
    public interface IMemoryMap
    {
        bool ContainsItem(string Key);
        void Clear();
        void SetItem(string Key, string Value);
        void SetItem(string Key, int Value);
        void SetItem(string Key, double Value);
        void SetItem(string Key, float Value);
        void SetItem(string Key, bool Value);
        void SetItem(string Key, DateTime Value);
        void AddItem(string Key, string Value);
        void AddItem(string Key, int Value);
        void AddItem(string Key, double Value);
        void AddItem(string Key, float Value);
        void AddItem(string Key, bool Value);
        void AddItem(string Key, DateTime Value);
        string GetItemString(string Key);
        Int32 GetItemInt(string Key);
        Boolean GetItemBool(string Key);
        Double GetItemDouble(string Key);
        float GetItemFloat(string Key);
        DateTime GetItemDateTime(string Key);
    } // end of IMemoryMap interface


    // stream interface, used to read and write receiver data over the active connection
    public interface ISerialStream
    {
        void WriteLine(string str);
        void WriteBytes(byte[] inbytes, int size);
        void Open();
        void Close();
        void ResetConnectionTimer();
        bool IsOpen { get; }
        bool IgnoreTimeout { get; set; }
        event StringChangedEventArgs PropertyChanged;
        event NewSerialDataEventArgs NewSerialDataReceived;
        event EventHandler SearchCancelled;
        event EventHandler SearchStarted;
        event EventHandler Connected;
        event QuerySettingsEventArgs QuerySettings;
        System.TimeSpan TimeSinceDataReceived { get; }
    }


    /// <summary>
    /// Declares the same write methods and the same three events as ISerialStream, without the
    /// open, close or timer members.
    /// </summary>
    public interface ISerialPort
    {
        void WriteLine(string str);
        void WriteBytes(byte[] inBytes, int size);
        event NewSerialDataEventArgs NewSerialDataReceived;
        event EventHandler SearchCancelled;
        event EventHandler SearchStarted;
    }
    #endregion

    #region enums

    /// <summary>
    /// Values are explicit, so reordering members does not change the numbers cast to or from int.
    /// </summary>
    public enum ConnectionType : int
    {
        SerialPort = 0,
        File = 1,
        Socket = 2,
        CANport = 3
    }


    // possible NMEA string types
    public enum MessageType : int
    {
        BIN = 0,
        ASCII,
        RXRESPONSE,
        PTSS1,
        CMR,
        RTCM3,
        DATETIME,
        ROX,
        DFX,
        NOTFOUND
    }
    #endregion
}
