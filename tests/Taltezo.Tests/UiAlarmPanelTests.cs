/*
 * Checks the alarm panel that the host hands to the application through CreateAlarmManager. Each
 * test starts the host with a UiTestController, shows the main window and pumps messages. It then
 * passes alarms to SetEvents and pumps again before inspecting the panel's child controls. The
 * first test looks for visible fill labels holding an alarm's text and source; the second reads
 * the expand button's count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.EventList;
using Xunit;

namespace Taltezo.Tests
{
	[Collection("UI")]
	public class UiAlarmPanelTests
	{
		[Fact]
		public void AlarmGivenToTheTopBarPanelShowsInItsList()
		{
			UiTestController app = new UiTestController();
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);
				host.MainWindow.Show();
				Application.DoEvents();

				TaltezoHMIAlarm alarm = new TaltezoHMIAlarm(7, EventSeverity.Alarm, DateTime.UtcNow, "Gyro", "Heading lost");
				app.AlarmView.SetEvents(new List<IAlarmEntry> { alarm }, new Dictionary<AlarmHistoryKey, IAlarmEntry>());
				// DoEvents runs the pending window messages, so the panel has updated its labels
				// before they are inspected.
				Application.DoEvents();

				// The view kept by the controller is cast to Control to reach its child controls.
				Control panel = (Control)app.AlarmView;
				Assert.Contains(panel.Controls.OfType<CaldeviaFillLabel>(), label => label.Visible && label.Text.Trim() == "Heading lost");
				Assert.Contains(panel.Controls.OfType<CaldeviaFillLabel>(), label => label.Visible && label.Text.Trim() == "Gyro");
			}
		}

		[Fact]
		public void ExpandButtonCountsAlarmsBeyondTheTenShown()
		{
			UiTestController app = new UiTestController();
			using (ApplicationFilter host = new ApplicationFilter(app))
			{
				host.Start(ApplicationType.WindowedWindows);
				host.MainWindow.Show();
				Application.DoEvents();

				List<IAlarmEntry> alarms = new List<IAlarmEntry>();
				for (int i = 0; i < 15; i++)
					alarms.Add(new TaltezoHMIAlarm(i, EventSeverity.Alarm, DateTime.UtcNow, "Gyro", "Heading lost " + i));
				// The eleven-alarm call comes first, so the later call changes a panel that
				// already holds more alarms than it shows.
				app.AlarmView.SetEvents(alarms.GetRange(0, 11), new Dictionary<AlarmHistoryKey, IAlarmEntry>());
				// The first ten stay the same; only the total grows.
				app.AlarmView.SetEvents(alarms, new Dictionary<AlarmHistoryKey, IAlarmEntry>());
				Application.DoEvents();

				Control panel = (Control)app.AlarmView;
				// Single also requires exactly one expand button; its Number is the full count,
				// 15.
				Assert.Equal(15, panel.Controls.OfType<AlarmPanelExpandButton>().Single().Number);
			}
		}
	}
}
