/*
 * Hosts the GNSS antenna geometry page in a form and drives the calibration wizard that the
 * Calibrate button opens. The test class is the page's query interface, and an event handler
 * supplies the engine's address and login. A LoopbackIcdServer on a local port answers the engine
 * commands and records every one it receives. One test also starts a Python FTP server in a
 * temporary directory for the log export. StartCalibration shows the page, selects the second
 * antenna and presses Calibrate; the tests then step through the wizard and check the commands
 * sent, the exported file and what Save writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.Tests;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls.Wizard;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The GNSS antenna geometry page as the configuration utility hosts it (NavEngine address and login
    /// from the host), and its calibration wizard: the baseline accuracies go to the NavEngine's command
    /// port, the calibration log to its FTP server (pyftpdlib on 127.0.0.1).
    /// </summary>
    [Collection("Configlib")]
    public class ScreenGnssFtpTests : IControllerQuery
    {
        /// <summary>
        /// The test class is passed to the controller as QueryInterface, and it always reports the
        /// configuration as not dirty.
        /// </summary>
        public bool IsConfigurationDirty { get { return false; } }

        /// <summary>
        /// Vessel geometry plus GNSS geometry with baseline 2.5 and accuracies 0.03 and 0.04. The
        /// cancel test expects these two stored accuracies to be sent again.
        /// </summary>
        private const string Store =
            "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
            "<param name=\"Height\" value=\"14.0\"/><param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context></context>" +
            "<context name=\"Sensors\"><context name=\"GNSS\"><param name=\"Antenna\" value=\"TRM55971.00\"/><context name=\"Geometry\"><param name=\"Location\" value=\"55.0 1.0 -24.0\"/>" +
            "<param name=\"Baseline\" value=\"2.5\"/><param name=\"HeadingOffset\" value=\"0\"/><param name=\"HeightDiff\" value=\"0.05\"/>" +
            "<param name=\"BeamMounted\" value=\"0\"/><param name=\"BaselineSd\" value=\"0.03\"/><param name=\"HeightDiffSd\" value=\"0.04\"/></context></context></context>";

        /// <summary>
        /// Reads a private instance field by name through reflection. An unknown name makes
        /// GetField return null, so the call throws, and a wrong T throws on the cast.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The page shown in the form; its second antenna selected and Calibrate pressed.</summary>
        private AntennaCalibrationView StartCalibration(ScreenStore store, Form form, int commandPort, out GnssGeometryController controller)
        {
            var view = new GnssGeometryView();
            controller = new GnssGeometryController(view, new GnssGeometryModel(TaltezoProduct.Seapath330));
            controller.Product = TaltezoProduct.Seapath330;
            controller.QueryInterface = this;
            // Only the "IPConnection" request gets the loopback address with the server's port.
            // Every other request gets the fixed login text, which is also the FTP server's user
            // and password.
            controller.PrismObjectRequestEvent += (s, e) => e.Data = e.Id == "IPConnection" ? "127.0.0.1:" + commandPort : "navengine";
            store.Show<GnssGeometryView>(controller);
            form.Controls.Add(store.Show<GnssGeometryView>(controller));          // shown again, as after Apply
            form.Show();
            // Two antennas are expected, so that index 1, used below, exists.
            Assert.Equal(2, Field<ListBox>(view, "_antennaList").Items.Count);
            Field<ListBox>(view, "_antennaList").SelectedIndex = 1;
            Field<Button>(view, "_calibrate").PerformClick();
            return form.Controls.OfType<AntennaCalibrationView>().Single();
        }

        [Fact]
        public void TheCalibrationsBaselineAccuraciesAreSetOnTheNavEngineAndTheStoredOnesBackOnCancel()
        {
            // Every command gets a reply built from its fields 1 and 2.
            using (var engine = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], command[2])))
            using (var store = new ScreenStore(Store))
            using (var form = new Form())
            {
                AntennaCalibrationView wizard = StartCalibration(store, form, engine.Port, out _);
                Wizard steps = wizard.Controls.OfType<Wizard>().Single();
                // The second antenna 2.5 m ahead of the first (at x 55), shown with its position.
                Assert.Equal("57.500", Field<TextBox[]>(form.Controls.OfType<GnssGeometryView>().Single(), "_position")[0].Text);
                // These accuracies are set on the wizard before it steps on; the expected commands
                // show them sent with three decimals.
                wizard.BaselineLengthAccuracy = 0.5;
                wizard.HeightDiffAccuracy = 0.25;
                steps.Move(StepDirection.Next);
                // The steps are Next, Prev, then Cancel. The expected list has the new accuracies
                // sent and applied with USEPARAM, followed by the stored 0.030 and 0.040 sent and
                // applied again.
                steps.Move(StepDirection.Prev);
                Field<Button>(steps, "_cancelButton").PerformClick();

                // Drops the baseline polls, cuts each message at '*' and skips its first two comma
                // fields; a received "p,q,USEPARAM,1*hh" becomes "USEPARAM,1".
                string[] sent = engine.Received.Where(s => !s.Contains(",BASELINE")).Select(s => string.Join(",", s.Split('*')[0].Split(',').Skip(2))).ToArray();
                Assert.Equal(new[] { "SETPARAM,Sensors.GNSS.Geometry.BaselineSd,0.500", "SETPARAM,Sensors.GNSS.Geometry.HeightDiffSd,0.250", "USEPARAM,1",
                                     "SETPARAM,Sensors.GNSS.Geometry.BaselineSd,0.030", "SETPARAM,Sensors.GNSS.Geometry.HeightDiffSd,0.040", "USEPARAM,1" }, sent);
                Assert.False(form.Controls.Contains(wizard));
            }
        }

        [Fact]
        public void TheCalibrationLogIsExportedToTheNavEnginesFtpServer()
        {
            // A fresh, uniquely named directory under the temp path is the FTP root, so the file
            // counted at the end comes from this run.
            string dir = Path.Combine(Path.GetTempPath(), "gnss-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -w -i 127.0.0.1 -p 21 -u navengine -P navengine -d " + dir) { UseShellExecute = false, RedirectStandardError = true });
            int served = 0;
            try
            {
                // Retries for up to 30 s until a TCP connect to port 21 succeeds, which shows the
                // server is listening; each failed connect is caught and tried again.
                Assert.True(SpinWait.SpinUntil(() => { try { using (new TcpClient("127.0.0.1", 21)) return true; } catch (SocketException) { return false; } }, 30000));
                // Baseline polls get engine times 1000, 1030, 1060 and so on, 30 s apart, with
                // 90.2, 91.3, 2.49 and 0.10 in every reply. Other commands get a plain reply.
                using (var engine = new LoopbackIcdServer(command => command[2] != "BASELINE" ? LoopbackIcdServer.Reply(command[1], command[2])
                    : LoopbackIcdServer.Reply(command[1], "BASELINE", (1000 + 30 * served++).ToString(), "90.2", "91.3", "2.49", "0.10")))
                using (var store = new ScreenStore(Store))
                using (var form = new Form())
                {
                    GnssGeometryController controller;
                    AntennaCalibrationView wizard = StartCalibration(store, form, engine.Port, out controller);
                    Wizard steps = wizard.Controls.OfType<Wizard>().Single();
                    // The calibration period and message interval are set before the wizard's
                    // first Next.
                    wizard.CalibrationPeriod = 60;
                    wizard.MessageInterval = 1;
                    steps.Move(StepDirection.Next);
                    Stopwatch watch = Stopwatch.StartNew();
                    // Pumps window messages so the wizard can keep working, until Next becomes
                    // enabled or 30 s have passed.
                    while (!wizard.NextButtonEnabled && watch.Elapsed < TimeSpan.FromSeconds(30))
                        Application.DoEvents();
                    steps.Move(StepDirection.Next);
                    // The export button can sit anywhere inside the wizard, so Descendants
                    // searches every nested control; First throws if none has that text.
                    Descendants(wizard).OfType<Button>().First(b => b.Text == "Export log").PerformClick();
                    steps.Move(StepDirection.Next);
                    // The result is the page's: the gyro's 91.3 less the GNSS' 90.2 deg is stored on Apply.
                    Assert.True(store.Save(controller));
                    Assert.Equal(1.1, double.Parse(store.Stored("Sensors:GNSS:Geometry", "HeadingOffset"), CultureInfo.InvariantCulture), 3);
                }
                // Samples at engine times 0, 30 and 60 s, uploaded to the login's calibration folder.
                Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "data/user/system/cfg/calibration/Calibration_0.cal")).Length);
            }
            finally
            {
                // Kill and WaitForExit stop the server before its directory is deleted.
                ftp.Kill();
                ftp.WaitForExit();
                Directory.Delete(dir, true);
                // Also removes any Calibration_0.cal in the working directory; File.Delete does
                // nothing when the file is absent.
                File.Delete("Calibration_0.cal");
            }
        }

        [Fact]
        public void ACalibrationThatCannotStartForAPortBeyond65535LeavesTheConfigurationUnlocked()
        {
            using (var store = new ScreenStore(Store))
            using (var form = new Form())
            {
                var view = new GnssGeometryView();
                var controller = new GnssGeometryController(view, new GnssGeometryModel(TaltezoProduct.Seapath330));
                controller.Product = TaltezoProduct.Seapath330;
                controller.QueryInterface = this;
                // Port 70000 is above 65535, the largest TCP port.
                controller.PrismObjectRequestEvent += (s, e) => e.Data = e.Id == "IPConnection" ? "127.0.0.1:70000" : "navengine";
                bool locked = false;
                // Records the last lock request; the value stays false if no request is raised.
                controller.RequestLock += (s, e) => locked = e.LockApplication;
                form.Controls.Add(store.Show<GnssGeometryView>(controller));
                form.Show();
                Field<ListBox>(view, "_antennaList").SelectedIndex = 1;

                // Record.Exception swallows whatever the click throws, because the test checks
                // only the lock state.
                Record.Exception(() => Field<Button>(view, "_calibrate").PerformClick());
                Assert.False(locked);
            }
        }

        [Fact]
        public void LeavingAnUneditedOffsetOrPositionBoxChangesNothing()
        {
            // The stored heading offset is changed to 0.2, so any rewrite of the box's value would
            // show in the stored text.
            using (var store = new ScreenStore(Store.Replace("\"HeadingOffset\" value=\"0\"", "\"HeadingOffset\" value=\"0.2\"")))
            {
                var view = new GnssGeometryView();
                var controller = new GnssGeometryController(view, new GnssGeometryModel(TaltezoProduct.Seapath330));
                controller.Product = TaltezoProduct.Seapath330;
                bool changed = false;
                controller.DataChanged += (s, e) => changed = true;
                store.Show<GnssGeometryView>(controller);
                Field<ListBox>(view, "_antennaList").SelectedIndex = 1;
                foreach (TextBox box in Field<TextBox[]>(view, "_position").Concat(new[] { Field<TextBox>(view, "_baseline"), Field<TextBox>(view, "_headingOffset") }))
                    typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });

                Assert.False(changed);
                Assert.True(store.Save(controller));
                // The compare is on exact text: untouched values must be saved as "2.5" and "0.2",
                // not reformatted.
                Assert.Equal("2.5", store.Stored("Sensors:GNSS:Geometry", "Baseline"));
                Assert.Equal("0.2", store.Stored("Sensors:GNSS:Geometry", "HeadingOffset"));
            }
        }

        /// <summary>
        /// Yields every nested control depth first, with each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }
}
