/*
 * Builds command-line argument fragments for launching external tools against a NavEngine, each
 * method returning one flag with its value, such as -d, -c, -os, -logpath or -necfg, for the
 * caller to join. Many values come from shared static state in NavEngineConnection,
 * NavEngineSvcControl and TaltezoPathUtil, so results depend on that state at call time. Several
 * methods turn a sourceID of 0 into the loopback address and otherwise render sourceID as an IP
 * through IPAddressUtil. Access and log locations become either a quoted local path or an ftp URL,
 * passed through DecoratePath.
 */
using System;
using System.IO;
using System.Text;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.Services.i18n;
using Taltezo.Services.Network;
using Taltezo.Services.Utils;

namespace Taltezo.HmiLib.Utils
{
    public static class CommandLineUtils
    {
        #region NavEngineAccess

        /// <summary>
        /// Matching is exact and case-sensitive; any other name, including null or "Root", maps to
        /// Unknown.
        /// </summary>
        public static FtpUserType GetFtpUserTypeByUserName(string userName)
        {
                switch (userName)
                {
                    case "root":
                        return FtpUserType.Root;
                    case "support":
                        return FtpUserType.Support;
                    case "navigator":
                        return FtpUserType.Navigator;
                    default:
                        return FtpUserType.Unknown;
                }
        }

        /// <summary>
        /// Root and Support share one password and Navigator has its own. Unknown gives null, which
        /// ConstructNavEngineAccess treats as a cue to use the Navigator password.
        /// </summary>
        public static string GetFtpPasswordByUserType(FtpUserType userType)
        {
            switch (userType)
            {
                case FtpUserType.Root:
                case FtpUserType.Support:
                    return "FTP_PASSWORD_PLACEHOLDER";
                case FtpUserType.Navigator:
                    return "navigator";
                default:
                    return null;
            }           
        }       
        #endregion

        #region ConstructVesselParameters
        public static string ConstructVesselParameters(ToolsAppType applicationType, String ownVesselName)
        {
            // Returns an empty fragment when no vessel name is known: null, empty, or exactly "Not
            // defined" with matching case. A name such as Blue Star becomes -vessel "Blue Star",
            // and quotes inside the name are not escaped.
            if (!string.IsNullOrEmpty(ownVesselName) && !ownVesselName.Equals("Not defined"))
            {
                return String.Format("-vessel \"{0}\"", ownVesselName);
            }
            return "";
        }
        #endregion

        #region ConstructDataPoolParameters
        public static string ConstructDataPoolParameters(ToolsAppType applicationType, uint sourceID, ushort senderID)
        {
            // The sender ID is written before the source ID, although the parameters come in the
            // other order; senderID 7 and sourceID 42 give -d address:port 7 42.
            return string.Format(ENFormat.FrameworkCulture, "-d {0}:{1} {2} {3}", NavEngineConnection.DataPoolAddress, NavEngineConnection.DataPoolPort, senderID, sourceID);
        }
        #endregion

        #region ConstructConfigurationToolParameters
        public static string ConstructConfigurationToolParameters(ToolsAppType applicationType, uint sourceID, TaltezoProduct product, string engineOS)
        {
            var ownNetworkAddress = (sourceID == 0) ? IPAddressUtil.FromIP("127.0.0.1") : sourceID;

            // A null or empty engineOS defaults to Linux, so the fragment always carries an -os
            // value.
            return string.Format(ENFormat.FrameworkCulture, "-c {0}:{1} -p {2} -os {3}", IPAddressUtil.ToIP(ownNetworkAddress), NavEngineConnection.CommandIF, TaltezoProductUtils.ToString(product, true), string.IsNullOrEmpty(engineOS) ? "Linux" : engineOS);
        }
        #endregion

        #region ConstructPuAddress
        public static string ConstructPuAddress(ToolsAppType applicationType, uint sourceID)
        {
            return string.Format(ENFormat.FrameworkCulture, "-c {0}", ConstructNavEngineAddress(applicationType, sourceID));
        }
        #endregion

        #region ConstructNavEngineAddress

        public static string ConstructNavEngineAddress(ToolsAppType applicationType, uint sourceID)
        {
            var ownNetworkAddress = (sourceID == 0) ? IPAddressUtil.FromIP("127.0.0.1") : sourceID;

         
            return IPAddressUtil.ToIP(ownNetworkAddress);
        }
        #endregion

        #region ConstructPuttyArguments
        public static string ConstructPuttyArguments(ToolsAppType applicationType, uint sourceID, string engineOS)
        {
            // Only a case-insensitive match on Linux selects ssh. Null, empty or any other OS
            // gives telnet, unlike the -os builders, which treat null or empty as Linux.
            bool isTargetOSLinux = string.Equals(engineOS, "Linux", StringComparison.OrdinalIgnoreCase);
            string ipAddress = ConstructNavEngineAddress(applicationType, sourceID);
            return isTargetOSLinux ? "-ssh " + ipAddress : "-telnet " + ipAddress;
        }
        #endregion

        #region ConstructNavEngineLogPath
        /// <summary>
        /// Wraps a path in double quotes so that it stays one argument, adding only the quote marks
        /// that are missing: C:\Logs becomes "C:\Logs", and "C:\Logs also becomes "C:\Logs". Any
        /// string containing ftp anywhere is returned untouched, which keeps URLs unquoted. A null
        /// path throws.
        /// </summary>
        public static string DecoratePath(string path)
        {
            string retVal = "";

            if (path.Contains("ftp"))
            {
                return path;
            }

            if (path.StartsWith("\"") && path.EndsWith("\""))
            {
                return path;
            }

            if (!path.StartsWith("\""))
            {
                retVal = "\"";
            }
            retVal += path;
            
            if (!path.EndsWith("\""))
            {
                retVal += "\"";
            }
            return retVal;
        }

        public static string ConstructNavEngineLogPath(ToolsAppType applicationType, uint sourceID)
        {
            string logPath;

            // The branch uses the connection's own DataPoolSourceID, not the sourceID argument.
            // Only when that is 0 is the local user path used; otherwise sourceID picks the ftp
            // host.
            if (NavEngineConnection.DataPoolSourceID == 0)
            {
                logPath = DecoratePath(NavEngineSvcControl.NavEngineUserPath);
            }
            else
            {
                var ownNetworkAddress = (sourceID == 0) ? IPAddressUtil.FromIP("127.0.0.1") : sourceID;
                    

                logPath = string.Format("ftp://navigator:navigator@{0}", IPAddressUtil.ToIP(ownNetworkAddress));
            }

            // Log path is the only parameter not to be prepended with a "-" in the Emulation tool. Making it prepended with a "-" in the
            // Navigator will break the log path parameter.
            return (applicationType == ToolsAppType.Emulation) ? logPath : logPath.Insert(0, "-logpath ");
        }
        #endregion

        #region ConstructNavEngineAccess
        /// <summary>
        /// The three public -necfg builders differ only in the FTP user they pass on; each prefixes
        /// the fragment from ConstructNavEngineAccess(FtpUserType, uint) with -necfg.
        /// </summary>
        public static string ConstructNavEngineAccess(ToolsAppType applicationType, uint sourceID)
        {
            string navEngineAccess = ConstructNavEngineAccess(FtpUserType.Navigator, sourceID);
            return navEngineAccess.Insert(0, "-necfg ");
        }

        public static string ConstructRootNavEngineAccess(ToolsAppType applicationType, uint sourceID)
        {
            String navEngineAccess = ConstructNavEngineAccess(FtpUserType.Root, sourceID);
            return navEngineAccess.Insert(0, "-necfg ");
        }

        public static string ConstructSupportNavEngineAccess(ToolsAppType applicationType, uint sourceID)
        {
            String navEngineAccess = ConstructNavEngineAccess(FtpUserType.Support, sourceID);
            return navEngineAccess.Insert(0, "-necfg ");
        }

        /// <summary>
        /// When NavEngineConnection.Local is set, the result is a local folder and userType plays
        /// no part; otherwise it is an ftp URL for the given user at the sourceID address. The
        /// final DecoratePath quotes the local folder and leaves the URL as it is.
        /// </summary>
        public static string ConstructNavEngineAccess(FtpUserType userType, uint sourceID)
        {
            string navEngineAccess = "";

            if (NavEngineConnection.Local)
            {
                if (!string.IsNullOrEmpty(NavEngineSvcControl.LocalNavEnginePath))
                {
                    navEngineAccess = DecoratePath(NavEngineSvcControl.LocalNavEnginePath);                    
                }
                else
                {
                    // Set it to NavEngine root path, if there was no LocalNavEnginePath set.
                    navEngineAccess = Path.Combine(TaltezoPathUtil.DataDrive, "user");
                }
            }
            else
            {
                var ownNetworkAddress = (sourceID == 0) ? IPAddressUtil.FromIP("127.0.0.1") : sourceID;

                string password = GetFtpPasswordByUserType(userType);

                switch (userType)
                {
                    case  FtpUserType.Root:
                        navEngineAccess = string.Format("ftp://root:{0}@{1}", password, IPAddressUtil.ToIP(ownNetworkAddress));
                        break;

                    case FtpUserType.Support:
                        navEngineAccess = string.Format("ftp://support:{0}@{1}", password, IPAddressUtil.ToIP(ownNetworkAddress));
                        break;

                    // Reached for Navigator and Unknown. The password is null only for Unknown,
                    // and then the Navigator password is used, so the URL always carries a
                    // password.
                    default: // Unspecified or Navigator
                        // Fallback to Navigator if for some reason the password could not be determined.
                        if (password == null)
                        {
                            password = GetFtpPasswordByUserType(FtpUserType.Navigator);                          
                        }

                        navEngineAccess = string.Format("ftp://navigator:{0}@{1}", password, IPAddressUtil.ToIP(ownNetworkAddress));
                        break;
                }
            }

            return DecoratePath(navEngineAccess);
        }
        #endregion

        #region ConstructProductParameters
        public static string ConstructProductParameters(ToolsAppType applicationType, TaltezoProduct product)
        {
            return string.Format("-p {0}", TaltezoProductUtils.ToString(product, true));
        }
        #endregion

        #region ConstructDirectoryParameters

        public static string ConstructDirectoryParameters(ToolsAppType applicationType)
        {
            return string.Format("-dir \"{0}\"", TaltezoPathUtil.ApplicationPath);
        }
        #endregion

        #region ConstructPuOperatingSystemParameters
        public static string ConstructPuOperatingSystemParameters(ToolsAppType applicationType, string engineOS)
        {
            return string.Format(ENFormat.FrameworkCulture, "-os {0}", string.IsNullOrEmpty(engineOS) ? "Linux" : engineOS);
        }
        #endregion

        #region ConstructVersionParameters
        public static string ConstructVersionParameters(ToolsAppType applicationType, string navEngineVersion, string appVersion, string productVersion)
        {
            return string.Format(ENFormat.FrameworkCulture, "-version {0} {1} {2}", navEngineVersion, appVersion, productVersion);
        }
        #endregion

        #region ConstructBuildTime
        public static string ConstructBuildTimeParameters(ToolsAppType applicationType, DateTime buildTime)
        {
            // Writes the time before the date, each in the ISO form produced by DateAndTime.
            return string.Format(ENFormat.FrameworkCulture, "-buildTime {0} {1}", Services.Conversion.DateAndTime.ISOTimeFormat(buildTime), Services.Conversion.DateAndTime.ISODateFormat(buildTime));
        }
        #endregion

        #region ConstructFirmwareParameters
        /// <summary>
        /// A null engineInfo gives the bare -gnssFw flag and an empty receiver array gives an empty
        /// string. Otherwise each receiver's firmware is appended as its own quoted value, for
        /// example -gnssFw "A" "B" for two receivers. GnssReceivers must not be null.
        /// </summary>
        public static string ConstructGnssFirmwareParameters(ToolsAppType applicationType, EngineInfo engineInfo)
        {
            var parameters = new StringBuilder();
            parameters.Append("-gnssFw");
            if (engineInfo != null)
            {
                var gnssReceivers = engineInfo.GnssReceivers;

                if (gnssReceivers.Length > 0)
                {
                    foreach (var gnssReceiver in gnssReceivers)
                    {
                        parameters.Append(" \"");
                        parameters.Append(gnssReceiver.Firmware);
                        parameters.Append("\"");
                    }
                }
                else
                {
                    // Clearing the builder drops the flag too, so no -gnssFw appears when there
                    // are no receivers.
                    parameters.Remove(0, parameters.Length);
                }
            }
            return parameters.ToString();
        }

        /// <summary>
        /// Follows the GNSS builder: a null engineInfo gives the bare -imuFw flag, a missing IMU
        /// gives an empty string, and otherwise one quoted firmware value follows.
        /// </summary>
        public static string ConstructImuFirmwareParameters(ToolsAppType applicationType, EngineInfo engineInfo)
        {
            string parameters = "-imuFw";
            if (engineInfo != null)
            {
                var imu = engineInfo.Imu;
                if (imu != null)
                {
                    parameters = parameters + " \"" + imu.Firmware + "\"";
                }
                else
                {
                    parameters = String.Empty;
                }
            }
            return parameters;
        }
        #endregion

        #region ConstructNetInterfaceParameters
        public static string ConstructNetworkInterfaceParameters(ToolsAppType applicationType)
        {
            return "-netif \"" + NavEngineConnection.DataPoolNetworkInterface + "\"";
        }
        #endregion

        #region ConstructUnitSystemParameters
        public static string ConstructUnitSystemParameters(ToolsAppType applicationType)
        {
            return "-units " + UnitsDefinition.UnitSystemToString(ENFormat.FrameworkCulture.Units.CurrentUnitSystem);
        }
        #endregion

        #region ConstructPUSerialNumberParameters
        public static string ConstructPuSerialNumberParameters(ToolsAppType applicationType, ProcessingUnitInfo puInfo)
        {
            // puInfo must not be null; a SerialNumber not yet set by ProcessingUnitInfo.Update is
            // null and yields -serialPU "".
            return "-serialPU \"" + puInfo.SerialNumber + "\"";
        }
        #endregion

        #region ConstructApplicationPathParameters
        public static string ConstructApplicationDataPathParameters(ToolsAppType applicationType)
        {
            return "-dataPath \"" + TaltezoPathUtil.ApplicationDataPath + "\"";
        }
        #endregion
    }
}
