/*
 * Launches an external executable on a background thread, or brings the window of an already
 * running instance to the front instead. Each public ExecuteApplication overload fills in defaults
 * and ends in the seven-argument form, which packs the values into a ProcessStartArguments and
 * hands them to a new thread. That thread looks for a running instance, checks that the file
 * exists, optionally stops a local NAV engine, starts the process, waits briefly for its main
 * window and positions it. Exit handlers raise ApplicationExited, dispose the process and, for
 * launches that stopped the engine, count down a shared counter so the engine is started again
 * once the last such process has ended.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Threading;

using Taltezo.Services.AppFramework;
using Taltezo.Services.Win32;
using Taltezo.UI.Forms;
using Taltezo.Services;

namespace Taltezo.HmiLib.Utils
{
	public class ExternalApplicationExecuter
	{
		private const string STOP_MESSAGE = "NAV Engine has been stopped due to external application execution.";
		private const string STOP_ERROR_MESSAGE = "NAV Engine could not be stopped. External application cannot be launched.";
		private const string RESTART_ERROR_MESSAGE = "NAV Engine could not be restarted.";
		
		/// <summary>
		/// Number of launched processes that stopped the engine and have not yet exited. It goes up
		/// on the launch thread and down in the Exited handler, and the engine is restarted only
		/// when it reaches zero.
		/// </summary>
		private int _processCounter;
		/// <summary>
		/// Carries the launch settings across to the worker thread, because Thread.Start accepts a
		/// single object parameter.
		/// </summary>
		private class ProcessStartArguments
		{
			public string AppName { get; set; }
			public string CommandLineArgs { get; set; }
			public string StartupDirectory { get; set; }
			public bool TopMost { get; set; }
			public Point Position { get; set; }
			public bool RestartEngine { get; set; }
			public bool CreateNewInstance { get; set; }
		}
		Taltezo.Services.AppFramework.ApplicationContext _appContext;

		public event EventHandler ApplicationStarted;
		public event EventHandler ApplicationExited;

		public ExternalApplicationExecuter(Taltezo.Services.AppFramework.ApplicationContext context)
		{
			this._appContext = context;
		}


		public void ExecuteApplication(string appname, string args, string startupDirectory, bool restart_engine)
		{
			ExecuteApplication(appname, args, startupDirectory, restart_engine, false);
		}

		public void ExecuteApplication(string appname, string args, string startupDirectory, bool restart_engine, bool createNewInstance)
		{
			ExecuteApplication(appname, args, startupDirectory, false, restart_engine, createNewInstance);
		}

		public void ExecuteApplication(string appname, string args, string startupDirectory, bool topMost, bool restart_engine, bool createNewInstance)
		{
			// Point.Empty means the window keeps the position it opened at, because
			// BringWindowToFront only moves it when the point is not empty.
			ExecuteApplication(appname, args, startupDirectory, topMost, Point.Empty, restart_engine, createNewInstance);
		}

		public void ExecuteApplication(string appname, string args, string startupDirectory, bool topMost, Point position, bool restart_engine, bool createNewInstance)
		{
			ProcessStartArguments parameter = new ProcessStartArguments();
			parameter.AppName = appname;
			parameter.CommandLineArgs = args;
			parameter.StartupDirectory = startupDirectory;
			parameter.TopMost = topMost;
			parameter.Position = position;
			parameter.RestartEngine = restart_engine;
			parameter.CreateNewInstance = createNewInstance;

			// The caller returns at once. The lookup, the existence check, the engine stop and the
			// wait for the window all run on this new thread, so any message boxes also appear
			// from it.
			Thread thread = new Thread(ExecuteApplicationThreadMain);
			thread.Start(parameter);
		}

		private void ExecuteApplicationThreadMain(Object parameter)
		{
			ProcessStartArguments commandLineArguments = parameter as ProcessStartArguments;
			if (commandLineArguments != null)
			{
				// First check weither the application is already running. If so, use 
				// BringToFront instead of creating a new process.
				Process[] processes = new Process[0];

				// Some applications (e.g. TerrainReferenceModelService) may need to be started 
				// multiple instances, so we have to disable detection of running instances for those apps
				if (commandLineArguments.CreateNewInstance == false)
				{
					// The ".exe" suffix is removed because process names carry no extension. For
					// example, "Viewer.exe" is searched as "Viewer".
					processes = Process.GetProcessesByName(commandLineArguments.AppName.Replace(".exe", ""));
				}
				// Make sure we don't start several instances of the same application in this way, as 
				// checking processes by name is not a secure method.
				if (processes.Length == 0 || NavEngineSvcControl.ExecutableMatch(commandLineArguments.AppName))
				{
					// We did not find any processes. Start app as new process.
					String _appName = commandLineArguments.AppName;
					
					if (!String.IsNullOrEmpty(commandLineArguments.StartupDirectory))
					{
						// The existence check uses the startup directory joined to the name. For
						// example, "Tools" and "Viewer.exe" give "Tools\Viewer.exe".
						_appName = String.Format(CultureInfo.InvariantCulture, @"{0}\{1}", commandLineArguments.StartupDirectory,
							commandLineArguments.AppName);
					}

					if (File.Exists(_appName))
					{
						// The engine is stopped only when a restart was requested and the engine
						// connection is local. In every other case no stop is attempted and the
						// counter is left alone.
						bool restartEngine = (commandLineArguments.RestartEngine == true) && NavEngineConnection.Local;
						bool stopProcessSucceeded = true;

						if (restartEngine)
						{
							stopProcessSucceeded = NavEngineSvcControl.StopEngine();
						}

						// If StopEngine reports failure, nothing is launched and no message is
						// shown.
						if (stopProcessSucceeded)
						{
							// Working directory must be relative to Environment.CurrentDirectory or absolute
							bool startupDirContainsColon = !String.IsNullOrEmpty(commandLineArguments.StartupDirectory) && commandLineArguments.StartupDirectory.Contains(":");
							// A directory containing a colon or starting with a backslash is used
							// unchanged. Anything else is prefixed with the current directory. For
							// example, "Tools" under C:\App becomes C:\App\Tools, and an empty
							// value becomes C:\App\.
							bool startupDirIsAbsolutePath = !String.IsNullOrEmpty(commandLineArguments.StartupDirectory) && commandLineArguments.StartupDirectory.StartsWith("\\");
							string workingdir = String.Format(CultureInfo.InvariantCulture, "{0}{1}",
							                                   startupDirContainsColon || startupDirIsAbsolutePath ? "" : Environment.CurrentDirectory + "\\",
							                                   commandLineArguments.StartupDirectory);

							Process process = StartProcess(commandLineArguments.AppName, commandLineArguments.CommandLineArgs, workingdir,
							                               commandLineArguments.TopMost, commandLineArguments.Position);
							if (process != null)
							{
								// Handlers are attached before EnableRaisingEvents is set, so that
								// an early exit is not missed. They run in the order they were
								// attached, which means the process is already disposed when the
								// engine handler runs. That handler does not use the sender.
								process.Exited += this.OnApplicationExited;

								if (restartEngine && process != null)
								{
									_processCounter++;
									process.Exited += this.OnNavEngineDependentApplicationExited;
								}
								process.EnableRaisingEvents = true;
							}
							else if (restartEngine)
							{
								// When the launch fails after the engine was stopped, the counter
								// is raised and then lowered again straight away. This keeps it
								// balanced and restarts the engine if no other dependent process
								// is still running.
								_processCounter++;
								OnNavEngineDependentApplicationExited(null, EventArgs.Empty);
							}
						}
					}
					else
					{
						CaldeviaMessageBox.Show(
							String.Format("Unable to launch {0} - File not found.\r\nSearch path: {1}\r\n\nCheck installation.",
							Path.GetFileName(_appName), Path.GetDirectoryName(_appName)),
							"Application launch", MessageButtons.OK, MessageIcons.Information);
					}
	
				}
				else
				{
					BringWindowToFront(processes[0].MainWindowHandle, commandLineArguments.TopMost, commandLineArguments.Position);
				}
			}
		}

		private void OnNavEngineDependentApplicationExited(object sender, EventArgs e)
		{
			// Only restart the engine if all of the processes that requested a stop have exited.
			_processCounter--;
			// For example, two dependent launches bring the counter to 2. The first exit lowers it
			// to 1 and nothing happens. The second exit lowers it to 0 and calls StartEngine.
			if (_processCounter == 0)
			{
				try
				{
					// A false result shows an error box. An InvalidOperationException thrown by
					// StartEngine is caught and ignored.
					if (!NavEngineSvcControl.StartEngine())
					{
						CaldeviaMessageBox.Show(RESTART_ERROR_MESSAGE, "Error", MessageButtons.OK, MessageIcons.Information);
					}
				}
				catch (InvalidOperationException)
				{
				}
			}
		}

		private void OnApplicationStarted(EventArgs e)
		{
			if (ApplicationStarted != null)
				ApplicationStarted(this, e);
		}

		private void OnApplicationExited(object sender, EventArgs e)
		{
			// Subscribers receive this executer as the sender, not the process. The process is
			// disposed after they return, so they cannot inspect it.
			if (ApplicationExited != null)
				ApplicationExited(this, e);

			Process process = sender as Process;
			if (process != null)
			{
				process.Dispose();
			}
		}

		private class FindModulePredicate
		{
			string _moduleName;

			public FindModulePredicate(string moduleName)
			{
				_moduleName = moduleName;
			}

			/// <summary>
			/// Returns true only for an exact ordinal match on the main module name. A process that
			/// has ended, is inaccessible, or raises a Win32 error counts as no match.
			/// </summary>
			public bool Find(Process process)
			{
				try
				{
					if (process != null && process.MainModule != null)
					{
						return (string.CompareOrdinal(process.MainModule.ModuleName, _moduleName) == 0);
					}
				}
				catch (InvalidOperationException)
				{
					// The process has been killed between checking for nil and testing the module.
				}
				catch (SecurityException)
				{
					// No permission.
				}
				catch (Win32Exception)
				{
					// Some error in the Win32 function.
				}
				return false;
			}
		}

		private Process StartProcess(string appname, string args, string startupDirectory, bool modal, Point position)
		{
			ProcessStartInfo info = new ProcessStartInfo(appname);
			info.Arguments = args;
			info.FileName = appname;
			info.WorkingDirectory = startupDirectory;

			Process process = new Process();
			try
			{
				process.StartInfo = info;
				if (process.Start() == true)
				{
					// If a process can't start the event OnApplicationExited  will not be called.
					if (process.WaitForExit(10) == false)
					{
						// Polls for up to 30 × 100 ms, about 3 seconds, until the main window
						// exists. Refresh discards cached process information so that
						// MainWindowHandle is queried again on the next pass. If no window appears
						// in time, the zero handle is passed on as it is.
						for (int i = 0; i < 30; i++)
						{
							try
							{
								if (process.MainWindowHandle != IntPtr.Zero)
									break;
							}
							catch
							{
							}
							Thread.Sleep(100);
							process.Refresh();
						}
						BringWindowToFront(process.MainWindowHandle, modal, position);
						OnApplicationStarted(EventArgs.Empty);
					}
				}
				else
				{
					process.Dispose();
					process = null;
				}
			}
			catch (Exception ex)
			{
				// Any exception while starting is only traced. The process is then disposed and
				// null is returned, which the caller treats as a failed launch.
				System.Diagnostics.Trace.WriteLine(@"Exception: " + ex.Message, "ExternalApplicationExecuter");
				if (process != null)
				{
					process.Dispose();
					process = null;
				}
			}
			return process;
		}

		private static void BringWindowToFront(IntPtr hwnd, bool modal, Point position)
		{
			try
			{
				User32.RECT rect = new User32.RECT();
				User32.GetWindowRect(hwnd, out rect);

				// Only the left and top edges are replaced, so a position of (100, 50) moves the
				// window's corner there.
				if (!position.IsEmpty)
				{
					rect.left = position.X;
					rect.top = position.Y;
				}

				User32.BringWindowToTop(hwnd);
				// With SWP_NOSIZE the size arguments are ignored, so the window keeps its size.
				// Topmost placement is used when the caller asked for TopMost, which arrives here
				// as the modal flag.
				User32.SetWindowPos(hwnd, modal ? User32.HWND_TOPMOST : User32.HWND_TOP, rect.left, rect.top, rect.right, rect.bottom,
				                    User32.SWP_NOSIZE);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(@"Exception: " + ex.Message, "ExternalApplicationExecuter");
			}
		}
	}
}
