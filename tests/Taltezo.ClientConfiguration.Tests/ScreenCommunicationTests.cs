/*
 * Drives each communication screen controller over a store built from a CommunicationInterface
 * context. Each test checks what the view shows after loading, what Save writes back, and which
 * input is refused or marked with an error. The ScreenStore helper holds the store for one test,
 * shows a controller's view, saves through it and reads stored values by colon-separated context
 * path. NavEngineInterfaceMapper keeps a process-wide interface table: the network tests fill it
 * with a one-row table, and Dispose resets it to the Standard table after each test. The Configlib
 * collection keeps classes in that collection from running in parallel over this shared state.
 */
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The communication screens (command interface, port monitor, status events, alert handling, network)
    /// on the configuration store, as the configuration utility shows and applies them, and their checks.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenCommunicationTests : System.IDisposable
    {
        /// <summary>The other screens' tests use the mapper's default (Standard) interface table.</summary>
        public void Dispose()
        {
            // xUnit disposes the class instance after each test, so the table is back to Standard
            // whatever table the test set.
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
        }

        private static string Communication(string context, string parameters)
        {
            // For example, Communication("PortMonitor", p) gives a PortMonitor context holding p
            // inside CommunicationInterface. That context is read back later through the path
            // CommunicationInterface:PortMonitor.
            return "<context name=\"CommunicationInterface\"><context name=\"" + context + "\">" + parameters + "</context></context>";
        }

        [Fact]
        public void CommandInterfacePortEditedInTheViewIsStoredAndOneBeyond65535IsRefused()
        {
            using (ScreenStore store = new ScreenStore(Communication("CommandInterface", "<param name=\"TcpPort\" value=\"31001\"/>")))
            {
                CommandIfView view = new CommandIfView();
                CommandIfController controller = new CommandIfController(view, new CommandIfModel());
                store.Show<CommandIfView>(controller);
                Assert.Equal("31001", view.TcpPort);

                view.TcpPort = "31005";
                Assert.True(store.Save(controller));
                Assert.Equal("31005", store.Stored("CommunicationInterface:CommandInterface", "TcpPort"));

                // 70000 lies above 65535, so Save returns false and the stored value stays at
                // 31005 from the previous save.
                view.TcpPort = "70000";
                Assert.False(store.Save(controller));
                Assert.Equal("31005", store.Stored("CommunicationInterface:CommandInterface", "TcpPort"));
            }
        }

        [Fact]
        public void PortMonitorPortEditedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(Communication("PortMonitor", "<param name=\"TcpPort\" value=\"31010\"/>")))
            {
                CommandIfView view = new CommandIfView();
                // The port monitor uses the same view type as the command interface, with its own
                // controller and model.
                PortMonitorController controller = new PortMonitorController(view, new PortMonitorModel());
                store.Show<CommandIfView>(controller);
                Assert.Equal("31010", view.TcpPort);

                // TypeInto reaches the text box by its control name rather than through the view's
                // TcpPort property.
                ScreenStore.TypeInto(view, "tbTcpPort", "31011");
                Assert.True(store.Save(controller));
                Assert.Equal("31011", store.Stored("CommunicationInterface:PortMonitor", "TcpPort"));
            }
        }

        [Fact]
        public void StatusEventsOutputPortSetInTheViewIsStoredAsItsConfigString()
        {
            // The table is set here so that this test does not depend on whichever test ran before
            // it.
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
            using (ScreenStore store = new ScreenStore(Communication("StatusEvents", "<param name=\"PortSetup\" value=\"udp uc eth0 127.0.0.1 5000 5001\"/>")))
            {
                StatusIfEventsView view = new StatusIfEventsView();
                StatusIfEventsController controller = new StatusIfEventsController(view, new StatusIfEventsModel());
                store.Show<StatusIfEventsView>(controller);
                Assert.Equal("udp uc eth0 127.0.0.1 5000 5001", view.PortSetup.ToConfigString());
                bool changed = false;
                // The handler is subscribed after Show, so only the edits below can set the flag.
                controller.DataChanged += (sender, e) => changed = true;

                view.PortSetup = PortSetupString.Parse("udp uc eth0 127.0.0.1 5000 6001");
                view.TcpPort = "31004";
                Assert.True(changed);
                Assert.True(store.Save(controller));
                // The stored value is the port setup's config string, the same form the view read
                // on load.
                Assert.Equal("udp uc eth0 127.0.0.1 5000 6001", store.Stored("CommunicationInterface:StatusEvents", "PortSetup"));
            }
        }

        [Fact]
        public void ADataPoolUdpPortOf1024OrBelowIsMarked()
        {
            using (ScreenStore store = new ScreenStore(Communication("DataPool",
                "<param name=\"Name\" value=\"Pool\"/><param name=\"EtherDevice\" value=\"eth0\"/><param name=\"UdpAddress\" value=\"239.0.0.1\"/><param name=\"UdpPort\" value=\"5000\"/>")))
            {
                DataPoolView view = new DataPoolView();
                DataPoolController controller = new DataPoolController(view, new DataPoolModel());
                store.Show<DataPoolView>(controller);
                Assert.Equal("5000", view.UdpPort);

                view.UdpPort = "1024";
                // The range excludes 1024 and includes 65535. The error appears as soon as the
                // property is set, with no save.
                Assert.Equal("Port should have a value in the range <1024, 65535]", ScreenStore.ErrorOf(view, "tbUdpPort"));
                view.UdpPort = "1025";
                // An accepted port clears the error to an empty string.
                Assert.Equal("", ScreenStore.ErrorOf(view, "tbUdpPort"));
            }
        }

        [Fact]
        public void AlertHandlingValueChangedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(Communication("AlertHandling", "<param name=\"AlertMode\" value=\"1\"/>")))
            {
                MruAlertHandlingView view = new MruAlertHandlingView();
                // This controller takes the model first and the view second.
                MruAlertHandlingController controller = new MruAlertHandlingController(new MruAlertHandlingModel(), view);
                store.Show<MruAlertHandlingView>(controller);
                // AlertMode 1 is shown as a ushort and written back as its decimal text.
                Assert.Equal((ushort)1, view.AlertHandlingValue);

                view.AlertHandlingValue = 3;
                Assert.True(store.Save(controller));
                Assert.Equal("3", store.Stored("CommunicationInterface:AlertHandling", "AlertMode"));
            }
        }

        /// <summary>The engine's interface list for a budget system (read from the engine when online).</summary>
        private static readonly string[,] BudgetNavInterfaces = { { "LAN", "LAN1", "eth0", "" } };

        /// <summary>
        /// The Network context carries gateway parameters and one interface context named eth0,
        /// matching the eth0 entry of the one-row table.
        /// </summary>
        private const string Network =
            "<param name=\"GatewayAddress\" value=\"NONE\"/><param name=\"GatewayIf\" value=\"eth0\"/>" +
            "<context name=\"eth0\"><param name=\"IpAddress\" value=\"10.0.0.2\"/><param name=\"IpMask\" value=\"255.255.255.0\"/></context>";

        [Fact]
        public void NetworkAddressTypedInTheViewIsStoredInTheInterfaceContext()
        {
            // The table is filled before the store and view are built, so the BUDGET_NAV page
            // works from the one-row table.
            NavEngineInterfaceMapper.InitializeOffline(BudgetNavInterfaces);
            using (ScreenStore store = new ScreenStore(Communication("Network", Network)))
            {
                NetworkView view = new NetworkView();
                NetworkController controller = new NetworkController(view, new NetworkModel());
                controller.OperatingSystem = EngineNetworkInterfaceMapper.EOS.BUDGET_NAV;
                store.Show<NetworkView>(controller);
                Assert.Equal("10.0.0.2", view.Controls.Find("ipAddress", true)[0].Text);

                ScreenStore.TypeInto(view, "ipAddress", "10.0.0.5");
                string message;
                // CheckForErrors returns false because the typed address raises no error; the
                // message is not checked.
                Assert.False(controller.CheckForErrors(out message));
                Assert.True(store.Save(controller));
                Assert.Equal("10.0.0.5", store.Stored("CommunicationInterface:Network:eth0", "IpAddress"));
                // The gateway, untouched in the view, is saved unchanged.
                Assert.Equal("NONE", store.Stored("CommunicationInterface:Network", "GatewayAddress"));
            }
        }

        [Fact]
        public void ANetworkPageNotSupportedOnTheOperatingSystemLeavesTheStoredGatewayAsItIs()
        {
            using (ScreenStore store = new ScreenStore(Communication("Network", Network)))
            {
                NetworkController controller = new NetworkController(new NetworkView(), new NetworkModel());
                // With Standard, Show expects a NotAvailableView rather than the NetworkView the
                // controller was given.
                controller.OperatingSystem = EngineNetworkInterfaceMapper.EOS.Standard;
                store.Show<NotAvailableView>(controller);
                // Save still succeeds, and the stored GatewayIf keeps eth0.
                Assert.True(store.Save(controller));
                Assert.Equal("eth0", store.Stored("CommunicationInterface:Network", "GatewayIf"));
            }
        }

        [Fact]
        public void ANetworkAddressThatIsNoIpAddressIsMarkedAndNotTaken()
        {
            NavEngineInterfaceMapper.InitializeOffline(BudgetNavInterfaces);
            using (ScreenStore store = new ScreenStore(Communication("Network", Network)))
            {
                NetworkView view = new NetworkView();
                NetworkController controller = new NetworkController(view, new NetworkModel());
                controller.OperatingSystem = EngineNetworkInterfaceMapper.EOS.BUDGET_NAV;
                store.Show<NetworkView>(controller);

                ScreenStore.TypeInto(view, "ipAddress", "10.0.0.x");
                // The address is marked as soon as it is typed.
                Assert.Equal("The value given as address is not a valid IP address", ScreenStore.ErrorOf(view, "ipAddress"));
                // Save succeeds, but the invalid address is not taken, so eth0's IpAddress stays
                // 10.0.0.2.
                Assert.True(store.Save(controller));
                Assert.Equal("10.0.0.2", store.Stored("CommunicationInterface:Network:eth0", "IpAddress"));
            }
        }
    }
}
