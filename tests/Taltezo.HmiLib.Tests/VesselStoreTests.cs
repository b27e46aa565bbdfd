/*
 * Tests a configuration singleton, ConfigWrapper.Instance, against a temporary XML file. Each test
 * points SWLIB_CONFIG_FILE at a fresh file, builds contexts and parameters, then saves, closes and
 * re-inits so that only what reached the file is read back. The storage container and the vessel
 * model are checked both ways: reading what Config wrote, and writing values that Config then
 * reads. One test starts a local FTP server process and polls its port before it loads a remote
 * vessel shape. All tests share the singleton, and Dispose closes it after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Controller;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>
    /// The NavEngine's configuration store (the swlibDLL stand-in's, in the file SWLIB_CONFIG_FILE
    /// names) read and written through ConfigWrapper, ContextStorageContainer and the VesselShape
    /// model, as 008's screens and the vessel view use them.
    /// </summary>
    [Collection("Configlib")]
    public class VesselStoreTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test its own file, so one test never reads a file left by another.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "vessel-store-" + Guid.NewGuid() + ".xml");
        private readonly PicdConnectionInfo _engine = new PicdConnectionInfo(IPAddress.Loopback, 31001);

        public VesselStoreTests()
        {
            // This is set in the constructor, before any Init in the test, so every Init opens
            // this test's file. The variable is process-wide.
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", _file);
        }

        public void Dispose()
        {
            // The singleton is closed before its file is removed. Clearing the variable afterwards
            // keeps later code from picking up a deleted path.
            ConfigWrapper.Instance.Close();
            File.Delete(_file);
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", null);
        }

        /// <summary>
        /// Gives a full round trip: Save must succeed, then Close, then a fresh Init of the saved
        /// file, so later reads go through what was written to disk.
        /// </summary>
        private static void Reopen(Config config)
        {
            Assert.True(config.Save());
            config.Close();
            Assert.True(config.Init(new PicdConnectionInfo(IPAddress.Loopback, 31001)));
        }

        /// <summary>
        /// Writes go through Config (Port, Old) and through the container (Timeout, Interface1,
        /// deleting Old) before the reopen, so the reread checks that both paths reach the same
        /// file.
        /// </summary>
        [Fact]
        public void ParametersAddedSavedAndReadBackThroughTheStorageContainer()
        {
            Config config = ConfigWrapper.Instance;
            Assert.True(config.Init(_engine));
            ConfigContext network = config.AddContext("Network", config.RootContext);
            config.AddParam("Port", "31001", network);
            config.AddContext("Old", network);
            IStorageContainer container = ContextStorageContainer.Create(network);
            Assert.True(container.SetDouble("Timeout", 2.5));
            // With true as the second argument, a missing Interface1 is made here. After the
            // reopen it is the only child, because Old is deleted on the next line.
            Assert.NotNull(container.GetChildContainer("Interface1", true));
            Assert.True(container.DeleteChildContainer("Old"));
            Reopen(config);

            IStorageContainer reread = ContextStorageContainer.Create(config.GetContextByName("Network", config.RootContext));
            Assert.Equal("Network", reread.Identifier);
            Assert.Equal(31001, reread.GetInteger("Port"));
            Assert.Equal(2.5, reread.GetDouble("Timeout"));
            // Names are sorted before comparing, so the order in which parameters come back does
            // not matter. Port, written as text by AddParam, reads back as the integer 31001
            // above.
            Assert.Equal(new[] { "Port", "Timeout" }, reread.Parameters.Select(p => p.Identifier).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "Interface1" }, reread.ChildContainers.Select(c => c.Identifier).ToArray());
            bool found;
            // An absent parameter yields the given default and sets found to false, without an
            // error.
            Assert.Equal("none", reread.GetString("Address", "none", out found));
            Assert.False(found);

            reread.GetParameter("Port").Value = "4000";
            // A string value is accepted but an int throws ArgumentException, so callers must
            // convert values to text themselves. The next line shows the string write through
            // Config without another save.
            Assert.Throws<ArgumentException>(() => reread.GetParameter("Port").Value = 4000);
            Assert.Equal("4000", config.GetParamByName("Port", config.GetContextByName("Network", null)).Value);
        }

        [Fact]
        public void VesselAndEquipmentLoadFromTheEngineStoreAndTheVesselSavesBack()
        {
            Config config = ConfigWrapper.Instance;
            Assert.True(config.Init(_engine));
            ConfigContext vessel = config.AddContext("Vessel", null);
            config.AddParam("LOA", "80", vessel);
            config.AddParam("Beam", "16", vessel);
            config.AddParam("Height", "12", vessel);
            config.AddParam("ShapeFormat", "Basic", vessel);
            config.AddParam("Shape", "Ship", vessel);
            ConfigContext equipment = config.AddContext("Equipment", vessel);
            ConfigContext cg = config.AddContext("Equipment1", equipment);
            config.AddParam("Type", "CG", cg);
            // NavRef holds x, y and z as space-separated text. The load turns it into
            // PointF3D(1.5, -2, 3).
            config.AddParam("NavRef", "1.5 -2.0 3.0", cg);
            Assert.True(config.Save());
            config.Close();

            CustomVesselModel model = new CustomVesselModel();
            CustomVesselController controller = new CustomVesselController(new CustomVesselView(), model);
            Assert.True(controller.LoadFromServer(TaltezoProduct.DPS232, "127.0.0.1", 31001));
            Assert.Equal(80f, model.LOA);
            Assert.Equal(16f, model.Beam);
            IEquipmentModelObject loaded = model.EquipmentList.Single();
            Assert.Equal(EquipmentType.CG, loaded.EquipmentType);
            Assert.Equal(new PointF3D(1.5f, -2f, 3f), loaded.Location);

            // Config was closed before the load, so it is opened again before the model saves into
            // it.
            Assert.True(config.Init(_engine));
            model.LOA = 95.25f;
            Assert.True(model.Vessel.Save(ContextStorageContainer.Create(config.GetContextByName("Vessel", null)), false));
            Reopen(config);
            // LOA comes back with four decimals, so 95.25 becomes "95.2500". Beam still reads
            // "16", exactly as Config wrote it.
            Assert.Equal("95.2500", config.GetParamByName("LOA", config.GetContextByName("Vessel", null)).Value);
            Assert.Equal("16", config.GetParamByName("Beam", config.GetContextByName("Vessel", null)).Value);
        }

        /// <summary>
        /// Serves vessel.img over FTP and loads a vessel whose Shape is Custom and whose
        /// ShapeFormat is Text. The fetched file must yield a text-based specification.
        /// </summary>
        [Fact]
        public void CustomShapeOfARemoteVesselIsFetchedWithTheFtpLoginOfTheSettings()
        {
            // The PU's FTP server on 127.0.0.1 with the login of App.config (VesselFtpUser,
            // VesselFtpPassword); an address with a port is not a local one, so the shape is remote.
            string root = Path.Combine(Path.GetTempPath(), "vessel-img-" + Guid.NewGuid().ToString("N"));
            // The FTP server's directory is root, so the file is reachable as
            // user/system/cfg/misc/vessel.img.
            string misc = Path.Combine(root, "user", "system", "cfg", "misc");
            Directory.CreateDirectory(misc);
            File.WriteAllText(Path.Combine(misc, "vessel.img"), "VSHAPE 1\n50 10 5\nTOP 4\n-25 -5\n25 -5\n25 5\n-25 5\nEND\n");
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // that the FTP server can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Runs pyftpdlib on loopback with the vessel/hull login and the temporary root as its
            // directory. This needs python3 with pyftpdlib at that path.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u vessel -P hull -d " + root) { UseShellExecute = false, RedirectStandardError = true });
            // A failed fetch shows a message box: closed, the test fails instead of waiting.
            var closer = new System.Windows.Forms.Timer { Interval = 1000 };
            // Runs on the WinForms timer every second. ToList copies the modal forms first,
            // because closing a form changes Application.OpenForms while it is being enumerated.
            closer.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) box.Close(); };
            closer.Start();
            try
            {
                // Polls for up to 30 s until a TCP connect succeeds, since the FTP process needs
                // time to start listening. A SocketException means it is not listening yet.
                Assert.True(SpinWait.SpinUntil(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 30000));
                Config config = ConfigWrapper.Instance;
                Assert.True(config.Init(_engine));
                ConfigContext vessel = config.AddContext("Vessel", null);
                config.AddParam("LOA", "50", vessel);
                config.AddParam("Beam", "10", vessel);
                config.AddParam("Height", "5", vessel);
                config.AddParam("ShapeFormat", "Text", vessel);
                config.AddParam("Shape", "Custom", vessel);

                CustomVesselModel model = new CustomVesselModel();
                Assert.True(model.LoadVessel(vessel, "127.0.0.1:" + port));
                Assert.IsType<TextBasedVesselShapeSpecification>(model.Vessel.VesselSpecification);
            }
            finally
            {
                // The timer is stopped, the server killed if still running and waited for, and
                // only then is the tree deleted.
                closer.Dispose();
                if (!server.HasExited) server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// An MRU with Type MRU_3 is loaded, saved back into the same context, and loaded again
        /// after the reopen. The type must survive both the save and the new load.
        /// </summary>
        [Fact]
        public void MruSensorSavedAndLoadedAgainKeepsItsMruType()
        {
            Config config = ConfigWrapper.Instance;
            Assert.True(config.Init(_engine));
            ConfigContext mru = config.AddContext("Mru1", null);
            config.AddParam("Location", "1.0 2.0 3.0", mru);
            config.AddParam("Type", "MRU_3", mru);
            MruSensorModelObject sensor = new MruSensorModelObject("Mru1");
            Assert.True(sensor.Load(ContextStorageContainer.Create(mru), null));
            Assert.True(sensor.Save(ContextStorageContainer.Create(mru), null));
            Reopen(config);

            MruSensorModelObject reloaded = new MruSensorModelObject("Mru1");
            Assert.True(reloaded.Load(ContextStorageContainer.Create(config.GetContextByName("Mru1", null)), null));
            Assert.Equal(IMUType.MRU_3, reloaded.MruType);
        }
    }
}
