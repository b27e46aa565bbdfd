/*
 * Drives the antenna calibration wizard through its controller against a LoopbackIcdServer that
 * scripts the replies to BASELINE commands, moving between pages with Wizard.Move. While sampling
 * runs, PumpUntil processes pending window messages so that work the controller posts to the UI
 * thread can proceed. The first test walks all three pages and checks the samples gathered, the
 * log file, the spread of the GNSS heading and the result passed to the result callback. The
 * second test checks that a zero calibration period keeps the wizard on the settings page, and
 * that FAIL replies leave the sample list empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.HmiLib.Tests;
using Taltezo.Services.Conversion;
using Taltezo.UI.Controls.Wizard;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The antenna calibration wizard through its controller, model and view, on BASELINE samples that a
    /// NavEngine command port on this machine serves.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// Polls done every 20 ms for at most 30 s, calling Application.DoEvents on each round. On
        /// timeout it returns without failing, so callers assert the condition again afterwards.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void CalibrationSamplesBaselinesForThePeriodAndGivesTheMeanLengthAndTheHeadingOffset()
        {
            // Engine time tags 10 s apart; GNSS heading 90.2 and 90.4 deg, gyro 91.3 deg throughout.
            int served = 0;
            // The handler gets the command split into fields: field 1 is echoed back and field 2
            // is the command name. Any command other than BASELINE is answered with those two
            // fields alone.
            using (var engine = new LoopbackIcdServer(command =>
            {
                if (command[2] != "BASELINE")
                    return LoopbackIcdServer.Reply(command[1], command[2]);
                // served numbers the BASELINE replies. For n = 0, 1, 2, … the time tag is 1000,
                // 1010, 1020, …. Even n gives heading 90.2 and length 2.49, odd n gives 90.4 and
                // 2.51. Seven samples (n = 0 to 6) therefore hold four even and three odd values.
                int n = served++;
                return LoopbackIcdServer.Reply(command[1], "BASELINE", (1000 + 10 * n).ToString(),
                    n % 2 == 0 ? "90.2" : "90.4", "91.3", n % 2 == 0 ? "2.49" : "2.51", "0.10");
            }))
            using (var form = new Form())
            {
                // A fresh directory for each run means the log file counted below holds only this
                // run's lines; the directory is deleted at the end of the test.
                string logDir = Path.Combine(Path.GetTempPath(), "geo-calibration-" + Guid.NewGuid());
                var model = new AntennaCalibrationModel { LogDir = logDir, AntennaId = 2 };
                var view = new AntennaCalibrationView(false);
                var controller = new AntennaCalibrationController(view, model);
                var sent = new List<double>();
                AntennaCalibrationController.CalibrationResult? result = null;
                form.Show();

                // The callback taking (length, height) records both values in sent and returns
                // true. result is filled only when the wizard finishes.
                controller.Run(form, IPAddress.Loopback, (ushort)engine.Port, "navigator", "pw", 2.0, 0.0,
                               r => result = r, () => { },
                               (length, height) => { sent.Add(length); sent.Add(height); return true; }, () => true);
                Wizard wizard = view.Controls.OfType<Wizard>().Single();
                Assert.Equal(0u, view.CurrentPage);

                // The settings must be in place before Next, because Next checks them and sends
                // the two accuracies.
                view.CalibrationPeriod = 60;
                view.MessageInterval = 1;
                view.BaselineLengthAccuracy = 0.05;
                view.HeightDiffAccuracy = 0.1;
                wizard.Move(StepDirection.Next);
                Assert.Equal(1u, view.CurrentPage);
                // The length accuracy goes first and the height accuracy second, exactly as set on
                // the view.
                Assert.Equal(new[] { 0.05, 0.1 }, sent);
                // Next stays disabled while sampling is in progress.
                Assert.False(view.NextButtonEnabled);

                // Sampling ends when the engine's time tags span the 60 s period: seven samples.
                PumpUntil(() => view.NextButtonEnabled);
                Assert.True(view.NextButtonEnabled);
                // Time tags 1000, 1010, …, 1060 span the 60 s period, which takes seven samples.
                Assert.Equal(7, model.GetSamples().Length);
                Assert.True(engine.Received.Count(s => s.Contains(",BASELINE")) >= 7);
                // One log line per sample, in a file named after AntennaId 2.
                Assert.Equal(7, File.ReadAllLines(Path.Combine(logDir, "Calibration_2.cal")).Length);
                // Sample standard deviation of four 90.2 and three 90.4 deg.
                Assert.Equal(Math.Sqrt(12 * 0.04 / 7 / 6), Units.RadToDeg(model.GetStandardDeviation(BaselineMeasurement.GNSSHeading)), 4);

                wizard.Move(StepDirection.Next);
                Assert.Equal(2u, view.CurrentPage);
                // Next on the last page finishes the wizard, which calls the result callback and
                // takes the view off the form.
                wizard.Move(StepDirection.Next);

                Assert.True(result.HasValue);
                // Mean of 2.49, 2.51, ... (four of 2.49, three of 2.51); the reference heading is the gyro's.
                Assert.Equal((4 * 2.49 + 3 * 2.51) / 7, result.Value.baseLength, 6);
                // Every sample carries a height difference of 0.10, so the mean is 0.10 as well.
                Assert.Equal(0.10, result.Value.baseHeightDiff, 6);
                double gnss = (4 * 90.2 + 3 * 90.4) / 7;
                // The offset is gyro minus mean GNSS: 91.3 − 90.2857 ≈ 1.014 deg. It is compared
                // in degrees after converting from radians.
                Assert.Equal(91.3 - gnss, Units.RadToDeg(result.Value.headingOffset), 3);
                Assert.False(form.Controls.Contains(view));
                Directory.Delete(logDir, true);
            }
        }
        [Fact]
        public void CalibrationStaysOnItsStepOnInvalidSettingsAndGathersNothingWhenTheEngineFailsBaseline()
        {
            // This engine answers every command with FAIL followed by the command's name.
            using (var engine = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], "FAIL", command[2])))
            using (var form = new Form())
            {
                var model = new AntennaCalibrationModel { LogDir = Path.GetTempPath() };
                var view = new AntennaCalibrationView(false);
                var controller = new AntennaCalibrationController(view, model);
                int accuraciesSent = 0;
                form.Show();
                controller.Run(form, IPAddress.Loopback, (ushort)engine.Port, "navigator", "pw", 2.0, 0.0,
                               r => { }, () => { }, (length, height) => ++accuraciesSent > 0, () => true);
                Wizard wizard = view.Controls.OfType<Wizard>().Single();
                view.MessageInterval = 1;

                // No calibration period: the wizard stays on the settings and sends nothing.
                view.CalibrationPeriod = 0;
                wizard.Move(StepDirection.Next);
                Assert.Equal(0u, view.CurrentPage);
                // A rejected period must not reach the accuracy callback.
                Assert.Equal(0, accuraciesSent);

                // BASELINE answered with FAIL: sampling runs but gathers nothing, so Next stays off.
                view.CalibrationPeriod = 60;
                wizard.Move(StepDirection.Next);
                Assert.Equal(1u, view.CurrentPage);
                // At least three commands reaching the engine shows that requests keep going out
                // after the FAIL replies.
                PumpUntil(() => engine.Received.Count >= 3);
                Assert.True(engine.Received.Count >= 3);
                Assert.Empty(model.GetSamples());
                Assert.False(view.NextButtonEnabled);
                // Steps back to the settings page before the form and the engine are disposed.
                wizard.Move(StepDirection.Prev);
            }
        }
    }
}
