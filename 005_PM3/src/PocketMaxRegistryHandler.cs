/*
 * Get and Set open one key under HKEY_CURRENT_USER for each single read or write, so the registry
 * is the only state, and derived handlers share it. Typed getters fall back to 0 or empty text
 * when a value is missing. The string index properties feed text-bound controls, and three text
 * properties build query-style lines from the environment and the stored connection values.
 */
using System;
using Microsoft.Win32;

namespace PM3
{
    /// <summary>
    /// Keeps the program's user settings (last good connection, display units, test page flag) in
    /// the current user's registry, one value per property.
    /// </summary>
    public class PocketMaxRegistryHandler
    {
        private static readonly PocketMaxRegistryHandler instance = new PocketMaxRegistryHandler();
        public static PocketMaxRegistryHandler Instance { get { return instance; } }

        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER and protected, so derived handlers store their
        /// values under the same key.
        /// </summary>
        protected const string KeyPath = @"Software\PM3\TalteDor";

        protected object Get(string name, object defaultValue)
        {
            // CreateSubKey opens the key and creates it on first use, so a read on a fresh profile
            // returns defaultValue instead of failing on a missing key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                return key.GetValue(name, defaultValue);
        }

        protected void Set(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                key.SetValue(name, value);
        }

        /// <summary>
        /// A missing value gives 0. A stored string is parsed, so "9600" gives 9600, but text that
        /// is not a number makes Convert.ToInt32 throw FormatException.
        /// </summary>
        protected int GetInt(string name) { return Convert.ToInt32(Get(name, 0)); }
        protected string GetString(string name) { return Convert.ToString(Get(name, "")); }

        public int ConnectionMode { get { return GetInt("ConnectionMode"); } set { Set("ConnectionMode", value); } }
        public int ConnectionType { get { return GetInt("ConnectionType"); } set { Set("ConnectionType", value); } }
        public int LastGoodBaudRate { get { return GetInt("LastGoodBaudRate"); } set { Set("LastGoodBaudRate", value); } }
        public string LastGoodSerialPort { get { return GetString("LastGoodSerialPort"); } set { Set("LastGoodSerialPort", value); } }
        public string SocketAddress { get { return GetString("SocketAddress"); } set { Set("SocketAddress", value); } }
        public string SocketPort { get { return GetString("SocketPort"); } set { Set("SocketPort", value); } }
        public int SpeedTypeIndex { get { return GetInt("SpeedTypeIndex"); } set { Set("SpeedTypeIndex", value); } }
        public int ROTTypeIndex { get { return GetInt("ROTTypeIndex"); } set { Set("ROTTypeIndex", value); } }
        public int ClockTypeIndex { get { return GetInt("ClockTypeIndex"); } set { Set("ClockTypeIndex", value); } }
        public int DMSTypeIndex { get { return GetInt("DMSTypeIndex"); } set { Set("DMSTypeIndex", value); } }
        public int HeightTypeIndex { get { return GetInt("HeightTypeIndex"); } set { Set("HeightTypeIndex", value); } }
        public int PrecisionTypeIndex { get { return GetInt("PrecisionTypeIndex"); } set { Set("PrecisionTypeIndex", value); } }
        /// <summary>
        /// Stored as 1 or 0 in a number value, and any stored value other than 0 reads as true.
        /// </summary>
        public bool miniVTestPage { get { return GetInt("miniVTestPage") != 0; } set { Set("miniVTestPage", value ? 1 : 0); } }

        // The unit choices are bound by name to combo boxes, which read and write them as index text.
        public string sClockTypeIndex { get { return ClockTypeIndex.ToString(); } set { ClockTypeIndex = int.Parse(value); } }
        /// <summary>
        /// int.Parse throws on text that is not a whole number, such as "" or "2a", and in that
        /// case nothing is written.
        /// </summary>
        public string sDMSTypeIndex { get { return DMSTypeIndex.ToString(); } set { DMSTypeIndex = int.Parse(value); } }
        public string sHeightTypeIndex { get { return HeightTypeIndex.ToString(); } set { HeightTypeIndex = int.Parse(value); } }
        public string sPrecisionTypeIndex { get { return PrecisionTypeIndex.ToString(); } set { PrecisionTypeIndex = int.Parse(value); } }
        public string sSpeedTypeIndex { get { return SpeedTypeIndex.ToString(); } set { SpeedTypeIndex = int.Parse(value); } }

        public string SystemInformation
        {
            get { return "OS=" + Environment.OSVersion + "&Machine=" + Environment.MachineName + "\r\n"; }
        }

        public string DotNetVersions
        {
            get { return "CLR=" + Environment.Version + "\r\n"; }
        }

        public string PocketMaxSpecifics
        {
            // Reads three registry values, each through its own open of the key, and formats them
            // as query pairs, for example ConnectionType=1&ConnectionMode=0&LastGoodBaudRate=9600
            // followed by CR LF.
            get { return "ConnectionType=" + ConnectionType + "&ConnectionMode=" + ConnectionMode + "&LastGoodBaudRate=" + LastGoodBaudRate + "\r\n"; }
        }
    }
}
