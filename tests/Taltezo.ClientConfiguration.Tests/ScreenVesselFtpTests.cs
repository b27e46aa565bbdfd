/*
 * Runs the vessel geometry and R+ pages against a real FTP server. pyftpdlib is started under
 * Python on the loopback address with write permission, over a fresh temporary root folder. Host
 * answers the pages' requests for address, login and directory. For any other id, Host keeps what
 * the pages write in _kept and gives it back when they read it, so drawings can be kept between
 * page visits. A Windows Forms timer closes modal dialogs every second. A transfer that fails
 * therefore shows up as a failed assertion instead of a dialog that blocks the test. Each test
 * gets a new server and root through the constructor and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The vessel drawings the geometry and R+ pages move by FTP, against the NavEngine's FTP server
    /// served by pyftpdlib on 127.0.0.1 (port 21, where the pages look: they take only the host of the
    /// NavEngine address), the test answering the pages' requests for address, login and directory as
    /// the configuration utility does.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenVesselFtpTests : IDisposable
    {
        /// <summary>
        /// A drawing whose top outline has four corner points and a length of 60. Later checks show
        /// where a drawing came from because this text differs from Bow.
        /// </summary>
        private const string Outline = "VSHAPE 1\n60 12 8\nTOP 4\n-30 -6\n30 -6\n30 6\n-30 6\nEND\n";
        /// <summary>
        /// Same size as Outline, with a fifth point that forms a pointed bow, so the two files can
        /// be told apart by their content.
        /// </summary>
        private const string Bow = "VSHAPE 1\n60 12 8\nTOP 5\n-30 -6\n20 -6\n30 0\n20 6\n-30 6\nEND\n";
        /// <summary>
        /// Server root, unique per test instance. It is deleted recursively in Dispose.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "vessel-ftp-" + Guid.NewGuid().ToString("N"));
        private readonly Process _server;
        /// <summary>
        /// Values written by the pages under ids that Host does not answer itself. Clearing it
        /// makes the pages find nothing kept.
        /// </summary>
        private readonly Dictionary<string, object> _kept = new Dictionary<string, object>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI message loop. A modal dialog runs its own loop, so
        /// the timer still fires while a dialog is open.
        /// </summary>
        private readonly System.Windows.Forms.Timer _closer = new System.Windows.Forms.Timer { Interval = 1000 };

        public ScreenVesselFtpTests()
        {
            // The port must be free. Otherwise the pages would reach some other server and the
            // results would mean nothing.
            Assert.False(Listening(), "port 21 of 127.0.0.1 is taken");
            Directory.CreateDirectory(Path.Combine(_root, "misc"));
            _server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -w -i 127.0.0.1 -p 21 -u navengine -P navengine -d " + _root) { UseShellExecute = false, RedirectStandardError = true });
            // The wait ends after at most 30 seconds, or as soon as the process exits or the port
            // accepts a connection. The extra HasExited check keeps a server that died from
            // counting as started.
            bool up = SpinWait.SpinUntil(() => _server.HasExited || Listening(), 30000) && !_server.HasExited;
            // A constructor that throws leaves no instance to dispose, so the server and the
            // folder are cleaned up here before the assertion fails.
            if (!up) Dispose();
            Assert.True(up, "pyftpdlib did not start on 127.0.0.1:21");
            // A failed transfer shows a message box, a failed fetch the file dialog: closed, the test fails instead of waiting.
            _closer.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) box.Close(); };
            _closer.Start();
        }

        private static bool Listening()
        {
            // Only a connection attempt is made. A SocketException means nothing is listening on
            // the port.
            try { using (new TcpClient("127.0.0.1", 21)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            _closer.Dispose();
            if (!_server.HasExited) _server.Kill();
            // WaitForExit makes sure the process has ended before its root folder is deleted.
            _server.WaitForExit();
            Directory.Delete(_root, true);
        }

        /// <summary>The configuration utility's answers (ConfigurationController.OnPrismObjectRequest).</summary>
        private void Host(object sender, PrismObjectEventArgs e)
        {
            switch (e.Id)
            {
                case "IPConnection": e.Data = "127.0.0.1:31001"; break;
                case "Username": case "Password": e.Data = "navengine"; break;
                case "MiscDirectory": e.Data = "misc"; break;
                default:
                    // Write stores the value, Delete removes it, and any other access returns the
                    // kept value if there is one. An id that was never written leaves e.Data as it
                    // was.
                    if (e.AccessMode == PrismObjectEventArgs.Access.Write) _kept[e.Id] = e.Data;
                    else if (e.AccessMode == PrismObjectEventArgs.Access.Delete) _kept.Remove(e.Id);
                    else if (_kept.ContainsKey(e.Id)) e.Data = _kept[e.Id];
                    break;
            }
        }

        [Fact]
        public void TheStoredCustomVesselDrawingIsFetchedFromTheNavEnginesMiscDirectory()
        {
            File.WriteAllText(Path.Combine(_root, "misc", "vessel.img"), Outline);
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
                "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Custom\"/><param name=\"ShapeFormat\" value=\"Text\"/>" +
                "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context></context><context name=\"Sensors\"/>"))
            {
                VesselGeometryView view = new VesselGeometryView();
                // The product is given both to the model and to the controller.
                VesselGeometryController controller = new VesselGeometryController(view, new VesselGeometryModel(TaltezoProduct.DPS232));
                controller.Product = TaltezoProduct.DPS232;
                controller.NavEngineIsRemote = true;
                // Host is attached before Show, so the page can ask for the server's address,
                // login and directory while it loads.
                controller.PrismObjectRequestEvent += Host;
                store.Show<VesselGeometryView>(controller);
                // The custom text shape stored in Geometry makes the page fetch vessel.img from
                // the misc directory.
                Assert.IsType<TextBasedVesselShapeSpecification>(controller.DataModel.VesselShape);
                Assert.Equal("60.000", view.Controls.Find("_vesselLength", true)[0].Text);     // the drawing's length, not the stored 78.5
            }
        }

        [Fact]
        public void TheRemoteVesselsDrawingIsFetchedByItsIdAndNotSentBackUnderTheRemoteIdApplied()
        {
            // 202.svm holds Outline and 203.svm holds Bow. A file written under the wrong id
            // therefore changes content visibly.
            string targets = Targets();
            using (ScreenStore store = new ScreenStore(
                "<context name=\"RPlus\"><param name=\"IDOwn\" value=\"201\"/><param name=\"IDSelected\" value=\"202\"/>" +
                "<param name=\"MonitoringPoint\" value=\"GPS\"/><param name=\"UseVesselModel\" value=\"0\"/></context><context name=\"MonitoringPoints\"/>"))
            {
                RPlusView view = new RPlusView();
                RPlusController controller = new RPlusController(view, new RPlusModel());
                controller.Product = TaltezoProduct.DPS232R;
                controller.NavEngineIsRemote = true;
                controller.PrismObjectRequestEvent += Host;
                store.Show<RPlusView>(controller);
                ((CheckBox)view.Controls.Find("chkUseVesselModel", true)[0]).Checked = true;       // fetches 202.svm
                Assert.IsType<TextBasedVesselShapeSpecification>(controller.DataModel.VesselShape);
                // The drawing (a top view only) gives the remote vessel its size, so the vessel is drawn.
                Assert.True(((BaseConfigurationView)ScreenStore.Named(view, "vesselShapeView")).VesselBounds.XYPlane.Width > 0);

                ScreenStore.TypeInto(view, "txtRemoteID", "203");
                Assert.True(store.Save(controller));
                // 203.svm still holds Bow and not the 202 drawing, so the fetched drawing was not
                // uploaded under the newly applied id.
                Assert.Equal(Bow, File.ReadAllText(Path.Combine(targets, "203.svm")));
                Assert.Equal("203", store.Stored("RPlus", "IDSelected"));
                Assert.Equal("1", store.Stored("RPlus", "UseVesselModel"));
            }
        }

        private string Targets()
        {
            // The targets folder under the server root, where the pages look for drawings named by
            // remote id.
            string targets = Path.Combine(_root, "opt", "taltezo", "nav", "targets");
            Directory.CreateDirectory(targets);
            File.WriteAllText(Path.Combine(targets, "202.svm"), Outline);
            File.WriteAllText(Path.Combine(targets, "203.svm"), Bow);
            return targets;
        }

        /// <summary>
        /// The page setup shared by the later R+ tests: remote mode, Host attached, and the page
        /// shown on the given store.
        /// </summary>
        private RPlusController RPlusPage(ScreenStore store, out RPlusView view)
        {
            view = new RPlusView();
            RPlusController controller = new RPlusController(view, new RPlusModel());
            controller.Product = TaltezoProduct.DPS232R;
            controller.NavEngineIsRemote = true;
            controller.PrismObjectRequestEvent += Host;
            store.Show<RPlusView>(controller);
            return controller;
        }

        /// <summary>
        /// {0} is the selected remote id. UseVesselModel is 1, so showing the page fetches that
        /// id's drawing at once.
        /// </summary>
        private const string DrawingUsed = "<context name=\"RPlus\"><param name=\"IDOwn\" value=\"201\"/><param name=\"IDSelected\" value=\"{0}\"/>" +
            "<param name=\"MonitoringPoint\" value=\"GPS\"/><param name=\"UseVesselModel\" value=\"1\"/></context><context name=\"MonitoringPoints\"/>";

        [Fact]
        public void ADrawingChosenWithBrowseIsAChangeKeptThroughLeavingThePageAndStoredOnApply()
        {
            string targets = Targets();
            string chosen = Path.Combine(_root, "chosen.svm");
            File.WriteAllText(chosen, Bow);
            using (ScreenStore store = new ScreenStore(string.Format(DrawingUsed, "202")))
            {
                RPlusView view;
                RPlusController controller = RPlusPage(store, out view);     // fetches 202.svm
                int changes = 0;
                controller.DataChanged += (s, e) => changes++;
                // The file Browse...'s dialog returns.
                typeof(RPlusView).GetMethod("CreateTextBasedSpecifcation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { chosen });
                // Loading the chosen drawing must raise DataChanged at least once.
                Assert.True(changes > 0);

                controller.PrepareForSave(store.Node(controller).StorageContainer, null, SaveReason.ControllerChanged);     // another page, then back
                store.Show<RPlusView>(controller);
                Assert.True(store.Save(controller));
                // 202.svm now holds Bow, the chosen drawing. The change survived leaving the page
                // and was uploaded on apply.
                Assert.Equal(Bow, File.ReadAllText(Path.Combine(targets, "202.svm")));
            }
        }

        [Fact]
        public void AfterRevertTheNavEnginesOwnDrawingIsNotSentUnderAnotherRemoteId()
        {
            string targets = Targets();
            using (ScreenStore store = new ScreenStore(string.Format(DrawingUsed, "203")))
            {
                RPlusView view;
                RPlusController controller = RPlusPage(store, out view);     // fetches 203.svm
                ((CheckBox)view.Controls.Find("chkUseVesselModel", true)[0]).Checked = false;
                _kept.Clear();                                               // Revert: the drawings kept are dropped, the page shown again
                store.Show<RPlusView>(controller);

                ScreenStore.TypeInto(view, "txtRemoteID", "202");
                Assert.True(store.Save(controller));
                // 202.svm keeps Outline, so the drawing fetched for 203 was not sent under 202.
                Assert.Equal(Outline, File.ReadAllText(Path.Combine(targets, "202.svm")));
            }
        }
    }
}
