using System;
using System.Windows.Forms;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.MenuPanel;
using Taltezo.UI.Forms;

namespace Taltezo.Services.AppFramework
{
	/// <summary>
	/// The host that runs an application on the framework: it creates the main window, hands the
	/// application (an ICaldeviaController) its context and drives it in the order the controller
	/// interface gives: context and synchronizing object, Initialise, CreateMenus, AppInfo,
	/// CreateAlarmManager, CreateDebugManager, then Heartbeat every HeartbeatFrequency ms and the
	/// keys pressed, and at the end RestartingSystem or ShuttingDownSystem and Shutdown.
	/// </summary>
	public class ApplicationFilter : IDisposable
	{
		public const string SYSTEM_CONFIGURATION = "Configuration";
		public const string SYSTEM_RESTART = "Restart";
		public const string SYSTEM_STOP = "Stop";
		public const string SYSTEM_SHUTDOWN = "Shutdown";
		public const string OPERATOR_SW = "Operator SW";

		private readonly ICaldeviaController controller;
		private MainForm form;
		private Timer heartbeat;
		private CaldeviaApplicationExitCodes exitCode = CaldeviaApplicationExitCodes.NORMAL;
		private bool shutDown;

		public ApplicationFilter(ICaldeviaController controller)
		{
			this.controller = controller;
		}

		public ApplicationContext AppContext
		{
			get { return form == null ? null : form.AppContext; }
		}

		/// <summary>
		/// The main window, once started.
		/// </summary>
		public Form MainWindow
		{
			get { return form; }
		}

		public IAlarmController AlarmController { get; private set; }

		public IServerDebugManager DebugManager { get; private set; }

		/// <summary>
		/// Creates the main window and brings the application up in it.
		/// </summary>
		public void Start(ApplicationType type)
		{
			form = new MainForm();
			if (type != ApplicationType.FullScreen)
			{
				form.WindowState = FormWindowState.Normal;
				form.FormBorderStyle = FormBorderStyle.Sizable;
				form.ControlBox = true;
			}
			CaldeviaApplication.MainWindow = form;

			controller.AppContext = form.AppContext;
			controller.SynchronizingObject = form;
			controller.Initialise(type);

			IMenuPanel menuPanel = form.AppContext.InternalMenuPanel;
			CreateSystemMenu(menuPanel);
			controller.CreateMenus(new WindowMenuBuilder(menuPanel));

			ApplicationInformation info = controller.AppInfo;
			if (info != null)
			{
				form.ApplicationName = info.ApplicationTitle;
				form.Text = info.ApplicationTitle;
				if (info.ApplicationIcon != null)
				{
					form.Icon = info.ApplicationIcon;
				}
			}

			AlarmController = controller.CreateAlarmManager(form.TopBarAlarmPanel);
			DebugManager = controller.CreateDebugManager();

			form.KeyDown += OnKeyDown;
			form.FormClosed += (s, e) => Shutdown();

			heartbeat = new Timer();
			heartbeat.Interval = Math.Max(1, controller.HeartbeatFrequency);
			heartbeat.Tick += (s, e) => controller.Heartbeat();
			heartbeat.Start();
		}

		/// <summary>
		/// Runs the main window until it closes; returns the exit code of the application.
		/// </summary>
		public int Run()
		{
			Application.Run(form);
			return (int)exitCode;
		}

		/// <summary>
		/// Closes the main window: restarting tells the application the system restarts, else that
		/// it shuts down; the exit code tells a launcher what to do next.
		/// </summary>
		public void Exit(bool restarting, CaldeviaApplicationExitCodes code)
		{
			exitCode = code;
			if (restarting)
			{
				controller.RestartingSystem();
			}
			else
			{
				controller.ShuttingDownSystem();
			}
			form.AllowClose = true;
			form.Close();
		}

		/// <summary>
		/// Stops the heartbeat and shuts the application down (once).
		/// </summary>
		public void Shutdown()
		{
			if (shutDown)
			{
				return;
			}
			shutDown = true;
			if (heartbeat != null)
			{
				heartbeat.Stop();
			}
			controller.Shutdown();
		}

		/// <summary>
		/// F1 asks the application for help; other keys go to the menus' shortcuts and then to the
		/// application.
		/// </summary>
		internal void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.F1)
			{
				controller.ShowHelp();
				return;
			}
			form.AppContext.InternalMenuPanel.HandleKeyPress(e.KeyData);
			controller.HandleKeyPress(e.KeyData);
		}

		/// <summary>
		/// The System menu that applications extend: Configuration, Restart, Stop and Shutdown;
		/// Restart and Stop hold the item for this operator software.
		/// </summary>
		private void CreateSystemMenu(IMenuPanel menuPanel)
		{
			CaldeviaMenu system = menuPanel.AddMenu(MenuPanel.SYSTEM_MENU_ID);
			if (system == null)
			{
				return;
			}
			system.AddItem(new CaldeviaMenuItem(SYSTEM_CONFIGURATION));
			CaldeviaMenu restart = CaldeviaMenu.CreateChildMenu();
			restart.AddItem(new CaldeviaMenuItem(OPERATOR_SW, (s, e) => Exit(true, CaldeviaApplicationExitCodes.NORMAL)));
			system.AddItem(new CaldeviaMenuItem(SYSTEM_RESTART, restart));
			CaldeviaMenu stop = CaldeviaMenu.CreateChildMenu();
			stop.AddItem(new CaldeviaMenuItem(OPERATOR_SW, (s, e) => Exit(false, CaldeviaApplicationExitCodes.STOP)));
			system.AddItem(new CaldeviaMenuItem(SYSTEM_STOP, stop));
			system.AddItem(new CaldeviaMenuItem(SYSTEM_SHUTDOWN, CaldeviaMenu.CreateChildMenu()));
		}

		public void Dispose()
		{
			if (heartbeat != null)
			{
				heartbeat.Dispose();
			}
			if (form != null)
			{
				if (CaldeviaApplication.MainWindow == form)
				{
					CaldeviaApplication.MainWindow = null;
				}
				form.AllowClose = true;
				form.Dispose();
			}
		}
	}
}
