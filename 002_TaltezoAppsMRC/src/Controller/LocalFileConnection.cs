/*
 * Implements the sensor connection over a local folder. Readiness is just whether the folder
 * exists, and the clock, ping, status-file, reset and reconnect commands succeed exactly when it
 * does. Subclasses supply the info answers and the file transfer. The sensor type is derived from
 * the subclass's own answer to the MruType info request.
 */
using System;
using System.IO;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;

namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// A configuration kept in a local folder instead of an MRU; ready while the folder exists.
    /// </summary>
    internal abstract class LocalFileConnection : IMruConnection
    {
        protected LocalFileConnection(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }

        /// <summary>
        /// Checked on every call, so a folder removed after connecting turns every command below
        /// false.
        /// </summary>
        public bool Ready { get { return Directory.Exists(FilePath); } }

        public ConfigurationMedium MediumType { get { return ConfigurationMedium.LocalFile; } }

        public IMUType Type
        {
            // Derives the type from the subclass's MruType answer, passed through
            // MruConnection.InfoValue; each read of this property asks RequestInfo again.
            get { return MruTypeTester.FromInfo(MruConnection.InfoValue(RequestInfo(MruInfoRequestType.MruType))); }
        }

        public virtual bool ReadOnly { get { return false; } }

        public virtual bool ContainsAddressInfo { get { return false; } }

        public string LocalAddress { get { return string.Empty; } }

        /// <summary>
        /// Gives the folder path where a network connection gives the sensor's address, so callers
        /// that show or parse the address get the path.
        /// </summary>
        public string MruAddress { get { return FilePath; } }

        public string ConnectionStatusMessage
        {
            get { return Ready ? "Folder " + Path.GetFullPath(FilePath) : "No folder " + FilePath; }
        }

        public abstract string RequestInfo(MruInfoRequestType type);

        public abstract IMruFileTransfer OpenFileTransfer(bool silent, out string errorMessage);

        /// <summary>A folder has no clock to set.</summary>
        public bool SetClock(string time)
        {
            return Ready;
        }

        public bool Ping(int timeout)
        {
            return Ready;
        }

        /// <summary>The status file lies in the folder already.</summary>
        public bool RequestSystemFile()
        {
            return Ready;
        }

        public bool ResetMru()
        {
            return Ready;
        }

        public bool Reestablish(int attempts)
        {
            return Ready;
        }

        public bool InitializeInterfaceMapper()
        {
            // Sets up the interface mapper offline for the Advanced operating system, with no
            // sensor to query, and reports success whether or not the folder exists.
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Advanced);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
