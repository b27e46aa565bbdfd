using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;
using Taltezo.UI.Views;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.Example
{
	/// <summary>
	/// Starts the 007 application framework with a minimal application: one view in the main slot,
	/// one menu (View, with "Say hello" on Ctrl+H) and one alarm in the top bar.
	/// Usage: Taltezo.Example.exe [windowed]
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			ApplicationType type = args.Length > 0 && args[0] == "windowed" ? ApplicationType.WindowedWindows : ApplicationType.FullScreen;
			using (ApplicationFilter host = new ApplicationFilter(new ExampleController()))
			{
				host.Start(type);
				int code = host.Run();
				Console.WriteLine("Run returned {0} (0x{1:X})", (CaldeviaApplicationExitCodes)code, code);
				return code;
			}
		}
	}

	/// <summary>
	/// The application: its view counts the heartbeats it gets.
	/// </summary>
	internal class ExampleController : ICaldeviaController
	{
		private ApplicationContext context;
		private ExampleView view = new ExampleView();

		public ApplicationContext AppContext
		{
			set { context = value; }
		}

		public ISynchronizeInvoke SynchronizingObject { set { } }

		public ApplicationInformation AppInfo
		{
			get { return new ApplicationInformation { ApplicationTitle = "Example" }; }
		}

		public int ConfigurationTimeout { get { return 60; } }

		public int HeartbeatFrequency { get { return 1000; } }

		public void Initialise(ApplicationType type)
		{
			context.MainView = view;
		}

		public void CreateMenus(IMenuBuilder menuBuilder)
		{
			CaldeviaMenu menu = menuBuilder.AddMenu("&View");
			menu.AddItem(new CaldeviaMenuItem("Say hello", (s, e) =>
				CaldeviaMessageBox.Show("Hello from the example application.", "Example", MessageButtons.OK, MessageIcons.Information), Keys.Control | Keys.H));
		}

		public IAlarmController CreateAlarmManager(IAlarmView topbarpanel)
		{
			// No alarm server here: the top bar shows one alarm of the application's own.
			topbarpanel.SetEvents(new List<IAlarmEntry> { new TaltezoHMIAlarm(1, EventSeverity.Warning, DateTime.UtcNow, "Example", "Example alarm: no sensor connected") }, null);
			return null;
		}

		public IServerDebugManager CreateDebugManager()
		{
			return null;
		}

		public void Heartbeat()
		{
			view.Beat();
		}

		public void HandleKeyPress(Keys key) { }

		public void ShowHelp()
		{
			CaldeviaMessageBox.Show("View > Say hello (Ctrl+H) opens a message box; System > Stop > Operator SW ends the example.", "Help");
		}

		public void RestartingSystem() { }

		public void ShuttingDownSystem() { }

		public void Shutdown() { }
	}

	/// <summary>
	/// The view in the main slot.
	/// </summary>
	internal class ExampleView : ComponentBase
	{
		private readonly CaldeviaLabel label = new CaldeviaLabel();
		private int beats;

		public ExampleView()
		{
			label.Dock = DockStyle.Fill;
			label.FontType = CaldeviaFontTypes.Large;
			label.Text = "Example view";
			Controls.Add(label);
			BackColor = CaldeviaColours.WindowBackground;
		}

		public override string Title
		{
			get { return "Example view"; }
		}

		public void Beat()
		{
			beats++;
			label.Text = string.Format("Example view - {0} heartbeats", beats);
		}
	}
}
