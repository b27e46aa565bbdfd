/*
 * Opens a window laid out as a two-by-two grid: the heading view and the link status view fill the
 * top row, and an alarm list spans the bottom. A 500 ms timer drives both views through their
 * controllers. On each tick it turns the heading and rewrites two link entries of the shared
 * BarStatusModel instance. Alarms come from a NavEngineAlarmController connected over TCP to the
 * loopback address, and each change to its event list rebuilds the list box. Closing the form
 * stops the timer and disposes the controller.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Taltezo.HmiLib.Controllers;
using Taltezo.HmiLib.DataModel.Alarms.NavEngine;
using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.Views;
using Taltezo.HmiLib.Views.StatusView;
using Taltezo.Services.AppFramework;
using Taltezo.Services.AppFramework.Events;

namespace Taltezo.HmiLib.Example
{
    /// <summary>
    /// A window with the heading view and the correction link bars, fed from their models, and
    /// the list of NAV Engine alarms that the alarm controller reads from the engine's alarm
    /// stream on this machine (TCP 127.0.0.1, port NavEngineConnection.Alarms, 31004, or the
    /// first argument).
    /// Usage: Taltezo.HmiLib.Example.exe [alarm port]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // ushort.Parse throws on a non-numeric argument or one above 65535, so such a port
            // ends the program before the window opens.
            ushort port = args.Length > 0 ? ushort.Parse(args[0]) : NavEngineConnection.Alarms;
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm(port));
        }
    }

    internal class ExampleForm : Form
    {
        private readonly HeadingView headingView = new HeadingView { Dock = DockStyle.Fill };
        private readonly BarStatusView barStatusView = new BarStatusView { Dock = DockStyle.Fill };
        private readonly ListBox alarmList = new ListBox { Dock = DockStyle.Fill };
        private readonly HeadingController headingController;
        private readonly BarStatusController barStatusController = new BarStatusController();
        private readonly NavEngineAlarmController alarmController = new NavEngineAlarmController();
        /// <summary>
        /// This is the Windows Forms timer, so its ticks run on the UI thread and UpdateModels runs
        /// there too.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 500 };
        /// <summary>
        /// Current heading in radians, kept from 0 up to just under 2π by UpdateModels.
        /// </summary>
        private double heading;

        public ExampleForm(ushort alarmPort)
        {
            Text = "HMI library example";
            Width = 900;
            Height = 600;
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 65));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
            layout.Controls.Add(headingView, 0, 0);
            layout.Controls.Add(barStatusView, 1, 0);
            layout.Controls.Add(alarmList, 0, 1);
            // Spanning both columns puts the alarm list under the two views, across the full width
            // and the lower 35 percent of the height.
            layout.SetColumnSpan(alarmList, 2);
            Controls.Add(layout);

            headingController = new HeadingController(headingView);
            barStatusController.View = barStatusView;
            barStatusController.Model = BarStatusModel.Instance;

            // The synchronising object and the handler are both set before Connect, so any list
            // change raised once the connection runs reaches ShowAlarms.
            alarmController.SynchronizingObject = this;
            alarmController.EventListChanged += (s, e) => ShowAlarms();
            alarmController.Connect(ProtocolType.Tcp, IPAddress.Loopback, alarmPort);

            timer.Tick += (s, e) => UpdateModels();
            timer.Start();
        }

        /// <summary>
        /// The ship turns 2 degrees a tick; two correction links report their stations and age.
        /// </summary>
        private void UpdateModels()
        {
            // Math.PI / 90 is 2 degrees a tick. The modulo wraps the angle back below 2π, so after
            // 180 ticks (90 s at 500 ms) the heading is back near zero.
            heading = (heading + Math.PI / 90) % (2 * Math.PI);
            headingController.UpdateHeading(heading, SensorStatus.Normal);

            BarStatusModel links = BarStatusModel.Instance;
            links.BeginUpdateLinkItems();
            // The fifth argument follows the heading, so it climbs from 2.0 toward about 8.28 and
            // drops back each full turn. The SBAS link keeps fixed values and a Warning status.
            links.UpdateLinkItem(1, "DGNSS 1", 6, 5, 2.0 + heading, 30, LinkTypes.LT_RTCM_FMT, LinkStatus.OK);
            links.UpdateLinkItem(2, "SBAS", 3, 1, 25.0, 30, LinkTypes.LT_SBAS_FMT, LinkStatus.Warning);
            links.EndUpdateLinkItems();
        }

        private void ShowAlarms()
        {
            // The list is rebuilt from the whole event list on each change, so an alarm that
            // clears or is acknowledged shows its new state and is not listed twice.
            alarmList.Items.Clear();
            // Severity, state and acknowledgement are padded to 8, 7 and 14 characters so the
            // source and message columns line up.
            foreach (IAlarmEntry alarm in alarmController.EventList)
                alarmList.Items.Add(string.Format("{0,-8} {1,-7} {2,-14} {3}: {4}", alarm.Severity,
                    alarm.IsActive ? "active" : "cleared", alarm.IsAcknowledged ? "acknowledged" : "unacknowledged", alarm.Source, alarm.Message));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping the timer first keeps UpdateModels from running while the form and its
            // controller are torn down.
            timer.Stop();
            alarmController.Dispose();
            base.OnFormClosed(e);
        }
    }
}
