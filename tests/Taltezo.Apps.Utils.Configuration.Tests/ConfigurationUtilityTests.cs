/*
 * These tests drive ConfigurationModel and ConfigurationController against
 * stubs/NavEngine/navengine.py. The script is started per test instance with its ini rewritten to
 * a free command port and FTP port, and to a configuration.xml and ftp folder in a fresh temporary
 * folder. A test connects the model, loads it and prepares the controller's views. It then edits a
 * value on a node found by identifier, or a page control reached by reflection, and calls Preview
 * or Apply. AcceptingView records the change list the controller hands it and accepts any
 * non-empty one. Results are checked by reading configuration.xml directly, and Dispose kills the
 * script and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Taltezo.Apps.Utils.Configuration;
using Taltezo.Apps.Utils.Configuration.Controller;
using Taltezo.Apps.Utils.Configuration.Model;
using Taltezo.Apps.Utils.Configuration.Model.Configuration;
using Taltezo.Apps.Utils.Configuration.View;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.Configuration;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.Apps.Utils.Configuration.Tests
{
    /// <summary>
    /// The configuration utility as Program starts it, against the NavEngine stand-in
    /// (stubs/NavEngine) on free ports of this machine with a store of its own.
    /// </summary>
    public class ConfigurationUtilityTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance holds the rewritten ini, the XML store and the FTP root.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "navengine-" + Guid.NewGuid().ToString("N"));
        private Process _navEngine;
        /// <summary>
        /// The command port is chosen once per instance, so StartNavEngine can restart the script
        /// on the same port.
        /// </summary>
        private readonly ushort _port = FreePort();

        private class AcceptingView : MainForm
        {
            public ICollection<StorageChangeDescriptor> Shown;

            /// <summary>
            /// Records the changes the controller passes and accepts only when there is at least
            /// one. The comment is left empty.
            /// </summary>
            public override bool DisplayChangesPreview(bool withAcceptance, ICollection<StorageChangeDescriptor> changes, out string comment)
            {
                Shown = changes;
                comment = string.Empty;
                return changes.Count > 0;
            }
        }

        public ConfigurationUtilityTests()
        {
            Directory.CreateDirectory(_folder);
            StartNavEngine("DPS232");
            // The variable names the same XML file the ini gives the script as its store.
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", Path.Combine(_folder, "configuration.xml"));
            // Sets the process-wide ConfigDb before any model is built.
            ConfigDb.SetConfigDb(new NavEngineConfigDb("ConfigurationTests"));
        }

        /// <summary>Starts the stand-in as the product the licence names (INFO LIC), in place of one running.</summary>
        private void StartNavEngine(string licence)
        {
            // Stops a running script first, so a theory can restart it under another licence on
            // the same port.
            StopNavEngine();
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/NavEngine"));
            // Each Replace needs the exact default line in navengine.ini; a line written any other
            // way is left as it is.
            string ini = File.ReadAllText(Path.Combine(stub, "navengine.ini"))
                .Replace("LIC = DPS232", "LIC = " + licence)
                .Replace("command_port = 31001", "command_port = " + _port)
                .Replace("ftp_port = 21", "ftp_port = " + FreePort())
                .Replace("store = run/configuration.xml", "store = " + Path.Combine(_folder, "configuration.xml"))
                .Replace("ftp_root = run/ftp", "ftp_root = " + Path.Combine(_folder, "ftp"));
            File.WriteAllText(Path.Combine(_folder, "navengine.ini"), ini);
            _navEngine = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(stub, "navengine.py") + "\" \"" + Path.Combine(_folder, "navengine.ini") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the script prints its first line, so the test connects only after that.
            _navEngine.StandardOutput.ReadLine();
        }

        private void StopNavEngine()
        {
            // Nothing has been started before the first StartNavEngine.
            if (_navEngine == null)
                return;
            _navEngine.Kill();
            _navEngine.WaitForExit();
        }

        public void Dispose()
        {
            StopNavEngine();
            Directory.Delete(_folder, true);
        }

        private static ushort FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ushort port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ConfigurationNode Find(IEnumerable<ConfigurationNode> nodes, string identifier)
        {
            foreach (ConfigurationNode node in nodes)
            {
                // Depth first: a node is tested before its children are searched. The result is
                // null when no node at any depth matches.
                ConfigurationNode found = node.Identifier == identifier ? node : Find(node.Children, identifier);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void AppliedScreenValueReachesTheNavEngineStore()
        {
            var view = new AcceptingView();
            // The mapping file is looked for next to the test binaries, under the name Program
            // uses.
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);

            // With Unknown passed in, the product comes from the connection and equals the licence
            // written into the ini.
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load());
            Assert.True(controller.PrepareViews());
            Assert.Equal(TaltezoProduct.DPS232, model.Product);

            ConfigurationNode iala = Find(model.Nodes, "Sensors.DGNSS.IALA");
            Assert.Equal(300.0, iala.StorageContainer.GetDouble("Frequency"));
            // The value is changed on the node's storage container, then its page is shown. Apply
            // lists exactly one change, Frequency, and stores it.
            iala.StorageContainer.SetDouble("Frequency", 310.5);
            controller.ShowPage(iala);

            Assert.True(controller.Apply());
            StorageChangeDescriptor change = view.Shown.Single();
            Assert.Equal("Frequency", change.Parameter);
            // The store holds context elements with param elements. The value is parsed with the
            // invariant culture so the check does not depend on the machine's culture.
            XElement stored = XDocument.Load(Path.Combine(_folder, "configuration.xml")).Descendants("context")
                .Single(c => (string)c.Attribute("name") == "IALA").Elements("param").Single(p => (string)p.Attribute("name") == "Frequency");
            Assert.Equal(310.5, double.Parse((string)stored.Attribute("value"), System.Globalization.CultureInfo.InvariantCulture));
            model.Disconnect();
        }

        [Fact]
        public void PreviewListsTheChangeAndLeavesItToApply()
        {
            var view = new AcceptingView();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            ConfigurationNode navData = Find(model.Nodes, "Processing.NavData.General");
            navData.StorageContainer.SetDouble("MagneticVar", 3.25);
            controller.ShowPage(navData);

            // Preview hands the change to the view but writes nothing, so 3.25 is absent from the
            // store until Apply.
            controller.Preview();
            Assert.Equal("MagneticVar", view.Shown.Single().Parameter);
            Assert.DoesNotContain("3.25", File.ReadAllText(Path.Combine(_folder, "configuration.xml")));
            Assert.True(controller.Apply());
            // Apply hands the same single change to the view again before storing it.
            Assert.Equal("MagneticVar", view.Shown.Single().Parameter);
            model.Disconnect();
        }

        [Fact]
        public void AnElevationMaskThatIsNoNumberIsReportedOnApplyAndNotStoredUntilAPreviewSucceeds()
        {
            var view = new AcceptingView();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            controller.ShowPage(Find(model.Nodes, "Targets.SeatrackProcessing"));
            // The current page is the first child of MainForm's private _content panel, and its
            // private mask box is read from it by reflection.
            var page = (TargetProcessingView)((System.Windows.Forms.Control)typeof(MainForm).GetField("_content", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view)).Controls[0];
            var mask = (System.Windows.Forms.Control)typeof(TargetProcessingView).GetField("tbElevationMask", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
            var error = (System.Windows.Forms.ToolStripItem)typeof(MainForm).GetField("_error", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
            mask.Text = "abc";

            // "abc" makes Apply return false and set the error strip's text without writing NaN
            // into the store. A valid 7.5 and a Preview clear the error.
            Assert.False(controller.Apply());
            Assert.DoesNotContain("NaN", File.ReadAllText(Path.Combine(_folder, "configuration.xml")));
            Assert.NotEmpty(error.Text);
            mask.Text = "7.5";
            controller.Preview();
            Assert.Empty(error.Text);
            model.Disconnect();
        }

        [Fact]
        public void APageShownBeforeADisconnectShowsAgainAfterReconnecting()
        {
            var view = new AcceptingView();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            view.Show();
            controller.ShowPage(Find(model.Nodes, "Sensors.DARPS"));
            // With Connected set to true, clicking _connect disconnects the model, as the next
            // assert checks.
            view.Connected = true;
            ((System.Windows.Forms.ToolStripItem)typeof(MainForm).GetField("_connect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view)).PerformClick();
            Assert.False(model.Connected);

            // The page shown before the disconnect must show again after a fresh Connect, Load and
            // PrepareViews.
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            controller.ShowPage(Find(model.Nodes, "Sensors.DARPS"));
            model.Disconnect();
        }

        /// <summary>
        /// A drawing source a screen keeps with the utility (the R+ page's remote vessel drawing) is
        /// gone after Reload from PU and after a Disconnect, so the page fetches the NavEngine's drawing again.
        /// </summary>
        [Fact]
        public void AKeptVesselDrawingIsDroppedOnReloadAndOnDisconnect()
        {
            var view = new AcceptingView();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            // _screens maps screen names to subcontrollers. The RPlus entry's non-public request
            // handler is then called by reflection.
            var screens = (IDictionary<string, ISubController>)typeof(ConfigurationController).GetField("_screens", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(controller);
            System.Reflection.MethodInfo request = typeof(BaseVesselController).GetMethod("OnPrismObjectRequestEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // A write request keeps "202.svm" under "remoteVessel.svm". A read with null data gets
            // back whatever is kept.
            Action keep = () => request.Invoke(screens["RPlus"], new object[] { new PrismObjectEventArgs("remoteVessel.svm", "202.svm") { AccessMode = PrismObjectEventArgs.Access.Write } });
            Func<object> kept = () =>
            {
                var read = new PrismObjectEventArgs("remoteVessel.svm", null);
                request.Invoke(screens["RPlus"], new object[] { read });
                return read.Data;
            };

            keep();
            Assert.Equal("202.svm", kept());
            // Reload drops the kept drawing, so the read returns null.
            controller.Reload();
            Assert.Null(kept());

            keep();
            view.Connected = true;
            ((System.Windows.Forms.ToolStripItem)typeof(MainForm).GetField("_connect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view)).PerformClick();
            Assert.False(model.Connected);
            // The disconnect click drops it as well.
            Assert.Null(kept());
        }

        private static IEnumerable<ConfigurationNode> All(IEnumerable<ConfigurationNode> nodes)
        {
            // Flattens the tree, each node before its children.
            return nodes.SelectMany(node => new[] { node }.Concat(All(node.Children)));
        }

        /// <summary>
        /// The store's parameters are text: a page that writes a stored value back in another form
        /// would list a change nobody made.
        /// </summary>
        [Theory]
        [InlineData("DPS232")]
        [InlineData("Seapath330")]
        [InlineData("DPS232R+")]
        public void EveryPageShownOverAFreshStoreAndNothingEditedListsNoChange(string licence)
        {
            // Restarts the script under this licence, so each licence's set of pages is covered.
            StartNavEngine(licence);
            var view = new AcceptingView();
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            var controller = new ConfigurationController(view, model);
            Assert.True(model.Connect("127.0.0.1", _port, TaltezoProduct.Unknown));
            Assert.True(model.Load() && controller.PrepareViews());
            // Every page is shown with nothing edited. Preview must then list no change, and the
            // joined text names each path, parameter and old and new value if one appears.
            foreach (ConfigurationNode node in All(model.Nodes))
                controller.ShowPage(node);

            controller.Preview();
            Assert.Empty(view.Shown.Select(c => c.Path + " " + c.Parameter + ": " + c.Change.OldValue + " -> " + c.Change.NewValue));
            model.Disconnect();
        }

        [Fact]
        public void NoNavEngineAnsweringMeansNoConnection()
        {
            var model = new ConfigurationModel(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program.MappingFile));
            // A free port with nothing listening makes Connect return false and leaves Connected
            // false.
            Assert.False(model.Connect("127.0.0.1", FreePort(), TaltezoProduct.Unknown));
            Assert.False(model.Connected);
        }
    }
}
