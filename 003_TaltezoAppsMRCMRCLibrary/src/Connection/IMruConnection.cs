/*
 * Declares the contract for a connection to an MRU or a local configuration file, which MediumType
 * tells apart. The connection reports readiness, address details and a status message, and it
 * answers info queries by request type. Files move through the IMruFileTransfer that
 * OpenFileTransfer returns. Most operations report success as a bool, and the file operations also
 * give an error message through an out parameter.
 */
using System;
using System.IO;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.Apps.MRC.MRCLibrary.Connection
{
    public enum ConfigurationMedium
    {
        Mru,
        LocalFile
    }

    public interface IMruConnection : IDisposable
    {
        bool Ready { get; }

        ConfigurationMedium MediumType { get; }
        IMUType Type { get; }
        bool ReadOnly { get; }
        bool ContainsAddressInfo { get; }
        string LocalAddress { get; }
        string MruAddress { get; }
        string ConnectionStatusMessage { get; }


        string RequestInfo(MruInfoRequestType type);

        bool SetClock(string time);
        bool Ping(int timeout);

        bool RequestSystemFile();
        bool ResetMru();
        bool Reestablish(int attempts);

        /// <summary>
        /// Gives the transfer object used for the get, put, delete and rename calls below, or an
        /// error message through the out parameter.
        /// </summary>
        IMruFileTransfer OpenFileTransfer(bool silent, out string errorMessage);

        bool InitializeInterfaceMapper();
    }

    public interface IMruFileTransfer
    {
        string ConfigurationFileName { get; }
        string AddressFileName { get; }

        /// <summary>
        /// Returns the file contents as a stream; any failure text comes back through errorMessage.
        /// </summary>
        Stream GetFile(string filePath, string displayMessage, bool silent, out string errorMessage);
        bool PutFile(string filePath, Stream contents, string displayMessage, bool silent, out string errorMessage);
        bool DeleteFile(string filePath, string displayMessage, bool silent, out string errorMessage);
        bool RenameFile(string fromFilePath, string toFilePath, string displayMessage, bool silent, out string errorMessage);

        void Disconnect();
    }

    public enum MruInfoRequestType
    {
        Clock,
        MruType,
        SW_Version,
        Status,
        ExtSpeedSource,
        ExtHdgSource,
        Variant
    }
}
