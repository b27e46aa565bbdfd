/*
 * Checks the order in which ApplicationFilter calls the application. Start makes the setup calls
 * in a fixed sequence. Run then pumps messages, with Heartbeat calls, until a timer calls Exit.
 * After that, only ShuttingDownSystem and then Shutdown follow.
 */
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Xunit;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiHostTests
	{
		[Fact]
		public void HostDrivesTheApplicationInTheOrderOfItsInterface()
		{
			UiTestController app = new UiTestController();
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);
				Assert.Equal(new[] { "AppContext", "SynchronizingObject", "Initialise", "CreateMenus", "AppInfo", "CreateAlarmManager", "CreateDebugManager" }, app.Calls);
				// Clearing after Start leaves only the calls made while running.
				app.Calls.Clear();

				Timer stop = new Timer { Interval = 300 };
				stop.Tick += (s, e) => { stop.Stop(); host.Exit(false, CaldeviaApplicationExitCodes.STOP); };
				stop.Start();
				int exitCode = host.Run();

				Assert.Equal((int)CaldeviaApplicationExitCodes.STOP, exitCode);
				Assert.Contains("Heartbeat", app.Calls);
				// Heartbeats can come at any point, so they are removed before the order of the
				// remaining calls is compared.
				Assert.Equal(new[] { "ShuttingDownSystem", "Shutdown" }, app.Calls.FindAll(c => c != "Heartbeat"));
			}
		}
	}
}
