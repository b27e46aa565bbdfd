/*
 * Controls a Windows service named NavEngine and the application-control endpoint that TaltezoICD
 * reaches. Service facts such as installed state, image path and startup type come from
 * TaltezoServiceUtils, keyed by that service name. Each engine or processing-unit command first
 * resolves the data pool source's IP address. It then opens an ICD transaction, pings with
 * TimeoutLimit, sends one command, shows an error box on failure and ends the transaction, while
 * an EngineRestartMessage window is shown. Successful stop, shutdown and reboot then raise
 * NavEngineStopRequested. The file also derives the engine's install folder and its user-data
 * location.
 */
using System;
using System.Management;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

using Taltezo.Services.Utils;
using Taltezo.Services.Network;
using Taltezo.UI.Forms;
using Taltezo.HmiLib.ICD.Commands;

namespace Taltezo.HmiLib.Utils
{
    public static class NavEngineSvcControl
    {
        #region OnNavEngineStopRequested
        public delegate void NavEngineStopDelegate();

        private const string NAV_ENGINE_SERVICE_NAME = "NavEngine";
        /// <summary>
        /// Backing delegate for the event. A null value means there are no subscribers.
        /// </summary>
        static NavEngineStopDelegate _navEngineStopRequested;
        // May be subscribed to by the library client application
        // to save NavEngine data as seen fit before the NavEngine is stopped
        public static event NavEngineStopDelegate NavEngineStopRequested
        {
            // On static accessors, Synchronized locks the class's Type object, so concurrent
            // subscribe and unsubscribe calls cannot lose a delegate while the multicast list is
            // being combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _navEngineStopRequested += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _navEngineStopRequested -= value;
            }
        }

        /// <summary>
        /// Compares bare file names, ignoring directories and case. For example,
        /// "D:\x\NAVENGINE.EXE" matches a service image "C:\NavEngine\NavEngine.exe". When the
        /// service is not installed, the result is false without looking at path.
        /// </summary>
        public static bool ExecutableMatch(string path)
        {
            if (ServiceInstalled)
            {
                string serviceExe = System.IO.Path.GetFileName(ImagePath);
                string exe = System.IO.Path.GetFileName(path);

                return serviceExe.Equals(exe, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        #endregion OnNavEngineStopRequested

        #region Service properties

        static Win32SvcStartupType StartType
        {
            get
            {
                return TaltezoServiceUtils.StartupType(NAV_ENGINE_SERVICE_NAME);
            }
        }

        public static string ImagePath
        {
            get
            {
                return TaltezoServiceUtils.ImagePath(NAV_ENGINE_SERVICE_NAME);
            }
        }

        public static bool ServiceInstalled
        {
            get
            {
                return TaltezoServiceUtils.ServiceInstalled(NAV_ENGINE_SERVICE_NAME);
            }
        }

        /// <summary>
        /// True only when the application control answers a ping within TimeoutLimit. An empty IP
        /// lookup or a null transaction gives false. The transaction is ended only when one was
        /// actually opened.
        /// </summary>
        public static bool IsRunning
        {
            get
            {
                bool isRunning = false;

                string sourceIPAddress = IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);

                if (!string.IsNullOrEmpty(sourceIPAddress))
                {
                    var connection = TaltezoICD.BeginTransaction(sourceIPAddress, NavEngineConnection.ApplicationControl);

                    if (connection != null)
                    {
                        isRunning = TaltezoICD.SendPing(connection, _time_limit);

                        TaltezoICD.EndTransaction(connection);
                    }
                }

                return isRunning;
            }
        }

        /// <summary>
        /// Timeout passed to every ping and to the start command. Stop, shutdown and reboot pass a
        /// fixed 20000 instead. The setter accepts any value.
        /// </summary>
        static int _time_limit = 5000;
        public static int TimeoutLimit
        {
            get
            {
                return _time_limit;
            }
            set
            {
                _time_limit = value;
            }
        }

        #endregion Service properties

        #region Service controls

        public static bool StartEngine()
        {
            return StartEngine(true);
        }

        /// <summary>
        /// Returns false without any dialog when no IP address resolves. Otherwise the result is
        /// true only if both the ping and the start command succeed. show_message controls only the
        /// progress window; error boxes still appear.
        /// </summary>
        public static bool StartEngine(bool show_message)
        {
            bool res = false;
            EngineRestartMessage msg = new EngineRestartMessage();
            string localIPAddress = IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);

            if (!string.IsNullOrEmpty(localIPAddress))
            {
                if (show_message)
                {
                    msg.ShowStart();
                }

                res = false;
                ICDConnectState state = TaltezoICD.BeginTransaction(localIPAddress, NavEngineConnection.ApplicationControl);

                if (TaltezoICD.SendPing(state, _time_limit))
                {
                    res = TaltezoICD.SendStart(state, _time_limit);
                    // The progress window is closed before the error box opens, so the two are
                    // never shown together.
                    msg.Close();

                    if (!res)
                    {
                        CaldeviaMessageBox.Show("NavEngine could not be started.\r\nResponse: " + TaltezoICD.FailResponse + "\r\nPlease contact customer support.",
                            "Could not start NavEngine", MessageButtons.OK, MessageIcons.Error);
                    }
                }
                else
                {
                    msg.Close();
                    CaldeviaMessageBox.Show("NavEngine could not be started.\r\nNo answer from the application control.\r\nPlease contact customer support.",
                        "Could not start NavEngine", MessageButtons.OK, MessageIcons.Error);
                }

                TaltezoICD.EndTransaction(state);
            }

            // Make sure MsgBox is closed. 
            if (msg != null)
            {
                msg.Close();
            }

            return res;
        }

        public static bool StopEngine()
        {
            return StopEngine(true);
        }

        /// <summary>
        /// Works like StartEngine, but the window is disposed by the using block. The stop command
        /// gets 20000 rather than TimeoutLimit, while the ping still uses TimeoutLimit.
        /// </summary>
        public static bool StopEngine(bool show_message)
        {
            bool res = false;
            using (EngineRestartMessage msg = new EngineRestartMessage())
            {
                string localIPAddress = IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);

                if (!string.IsNullOrEmpty(localIPAddress))
                {
                    if (show_message)
                    {
                        msg.ShowStop();
                    }

                    res = false;
                    ICDConnectState state = TaltezoICD.BeginTransaction(localIPAddress, NavEngineConnection.ApplicationControl);

                    if (TaltezoICD.SendPing(state, _time_limit))
                    {
                        res = TaltezoICD.SendStop(state, 20000);

                        if (!res)
                        {
                            msg.Close();
                            CaldeviaMessageBox.Show("NAV Engine could not be stopped.\r\nResponse: " + TaltezoICD.FailResponse + "\r\nPlease contact customer support.",
                                "Could not stop NAV Engine", MessageButtons.OK, MessageIcons.Error);
                        }
                    }
                    else
                    {
                        msg.Close();
                        CaldeviaMessageBox.Show("NAV Engine could not be stopped.\r\nNo answer from the application control.\r\nPlease contact customer support.",
                            "Could not stop NAV Engine", MessageButtons.OK, MessageIcons.Error);
                    }

                    TaltezoICD.EndTransaction(state);
                }

                // Make sure MsgBox is closed. 
                if (msg != null)
                {
                    msg.Close();
                }
            }

            // Raised outside the using block, so the progress window is already disposed when
            // subscribers run. It is raised only after a confirmed stop.
            if (res)
            {
                OnNavEngineStopRequested();
            }

            return res;
        }

        /// <summary>
        /// The stop result is ignored and start is always attempted, so the return value reflects
        /// only the start. Both inner calls pass false, so only the restart window appears,
        /// although their error boxes can still show.
        /// </summary>
        public static bool RestartEngine()
        {
            bool res = false;

            using (EngineRestartMessage msg = new EngineRestartMessage())
            {
                msg.ShowRestart();
                StopEngine(false);
                res = StartEngine(false);
                msg.Close();
            }

            return res;
        }

        /// <summary>
        /// Same ping-then-command pattern as StopEngine. Here InvalidOperationException and
        /// Win32Exception raised inside the try, including from event subscribers, are turned into
        /// an error box instead of propagating.
        /// </summary>
        public static bool ShutdownProcessingUnit()
        {
            bool res = false;
            using (EngineRestartMessage msg = new EngineRestartMessage())
            {
                try
                {
                    string localIPAddress = IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);

                    if (!string.IsNullOrEmpty(localIPAddress))
                    {
                        msg.ShowPUShutdown();
                        res = false;
                        ICDConnectState state = TaltezoICD.BeginTransaction(localIPAddress, NavEngineConnection.ApplicationControl);

                        if (TaltezoICD.SendPing(state, _time_limit))
                        {
                            res = TaltezoICD.SendShutdown(state, 20000);
                            msg.Close();

                            if (!res)
                            {
                                CaldeviaMessageBox.Show("NAV Engine could not be shut down.\r\nResponse: " + TaltezoICD.FailResponse + "\r\nPlease contact customer support.",
                                    "Could not shut down NAV Engine", MessageButtons.OK, MessageIcons.Error);
                            }
                            else
                            {
                                // This runs inside the try, so a subscriber throwing one of the
                                // caught exception types is reported as a shutdown failure while
                                // res stays true.
                                OnNavEngineStopRequested();
                            }

                        }
                        else
                        {
                            msg.Close();
                            CaldeviaMessageBox.Show("NAV Engine could not be shut down.\r\nNo answer from the application control.\r\nPlease contact customer support.",
                                "Could not shut down NAV Engine", MessageButtons.OK, MessageIcons.Error);
                        }

                        TaltezoICD.EndTransaction(state);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    CaldeviaMessageBox.Show("NAV Engine could not be shut down due to an invalid operation:\r\n" + ex.Message + "\r\nPlease contact customer support.",
                        "Could not shut down NAV Engine", MessageButtons.OK, MessageIcons.Error);
                }
                catch (Win32Exception ex)
                {
                    CaldeviaMessageBox.Show("NAV Engine could not be shut down due to a Win32 exception:\r\n" + ex.Message + "\r\nPlease contact customer support.",
                        "Could not shut down NAV Engine", MessageButtons.OK, MessageIcons.Error);
                }
                finally
                {
                    // The finally block closes the window on every path before the using block
                    // disposes it.
                    if (msg != null)
                    {
                        msg.Close();
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Mirrors ShutdownProcessingUnit with the reboot command, the restart window and
        /// reboot-specific messages.
        /// </summary>
        public static bool RebootProcessingUnit()
        {
            bool res = false;
            using (EngineRestartMessage msg = new EngineRestartMessage())
            {
                try
                {
                    string localIPAddress = IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);

                    if (!string.IsNullOrEmpty(localIPAddress))
                    {
                        msg.ShowPURestart();
                        res = false;
                        ICDConnectState state = TaltezoICD.BeginTransaction(localIPAddress, NavEngineConnection.ApplicationControl);

                        if (TaltezoICD.SendPing(state, _time_limit))
                        {
                            res = TaltezoICD.SendReboot(state, 20000);
                            msg.Close();

                            if (!res)
                            {
                                CaldeviaMessageBox.Show("NAV Engine could not be rebooted.\r\nResponse: " + TaltezoICD.FailResponse + "\r\nPlease contact customer support.",
                                    "Could not reboot NAV Engine", MessageButtons.OK, MessageIcons.Error);
                            }
                            else
                            {
                                // Subscribers run here, inside the try, so their caught exception
                                // types turn into a reboot error box.
                                OnNavEngineStopRequested();
                            }

                        }
                        else
                        {
                            msg.Close();
                            CaldeviaMessageBox.Show("NAV Engine could not be rebooted.\r\nNo answer from the application control.\r\nPlease contact customer support.",
                                "Could not reboot NAV Engine", MessageButtons.OK, MessageIcons.Error);
                        }

                        TaltezoICD.EndTransaction(state);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    CaldeviaMessageBox.Show("NAV Engine could not be rebooted due to an invalid operation:\r\n" + ex.Message + "\r\nPlease contact customer support.",
                        "Could not reboot NAV Engine", MessageButtons.OK, MessageIcons.Error);
                }
                catch (Win32Exception ex)
                {
                    CaldeviaMessageBox.Show("NAV Engine could not be rebooted due to a Win32 exception:\r\n" + ex.Message + "\r\nPlease contact customer support.",
                        "Could not reboot NAV Engine", MessageButtons.OK, MessageIcons.Error);
                }
                finally
                {
                    if (msg != null)
                    {
                        msg.Close();
                    }
                }
            }
            return res;
        }

        #endregion Service controls

        #region Event calls

        /// <summary>
        /// Invokes subscribers in order on the calling thread. An exception from one skips the rest
        /// and reaches the command method that raised it.
        /// </summary>
        static void OnNavEngineStopRequested()
        {
            if (_navEngineStopRequested != null)
            {
                _navEngineStopRequested();
            }
        }

        #endregion Event calls

        #region Properties

        /// <summary>
        /// Overwritten on every read of NavEngineUserPath. Nothing else reads it.
        /// </summary>
        static string _user_path = null;

        /// <summary>
        /// An installed service gives the directory of its image path. Otherwise the getter looks
        /// for a NavEngine folder beside the entry assembly's folder: C:\Hmi\bin\Hmi.exe gives
        /// C:\Hmi\NavEngine. That folder counts only if it holds a file matching *Engine.exe, and
        /// null means neither location applies.
        /// </summary>
        public static string LocalNavEnginePath
        {
            get
            {
                if (ServiceInstalled)
                    return Path.GetDirectoryName(ImagePath);

                string localPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                localPath = Path.GetFullPath(Path.Combine(localPath, "..\\NavEngine"));

                if (Directory.Exists(localPath) && Directory.GetFiles(localPath, "*Engine.exe").Length > 0)
                    return localPath;

                return null;
            }
        }

        /// <summary>
        /// Recomputed on each read. A local connection picks the first fixed drive found among E,
        /// then D, and falls back to C. A remote connection yields an FTP URI whose host is the
        /// data pool source's IP address.
        /// </summary>
        public static string NavEngineUserPath
        {
            get
            {
                if (NavEngineConnection.Local)
                {
                    if (TaltezoPathUtil.IsFixedDriveAvailable("E"))
                        _user_path = "E:\\user";
                    else if (TaltezoPathUtil.IsFixedDriveAvailable("D"))
                        _user_path = "D:\\user";
                    else
                        _user_path = "C:\\user";
                }
                else
                {
                    _user_path = "ftp://FTP_USER:FTP_PASSWORD@" + IPAddressUtil.ToIP(NavEngineConnection.DataPoolSourceID);
                }

                return _user_path;
            }
        }

        #endregion Properties
    }
}
