using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The serial port extender screen on the configuration store, as the configuration utility shows
    /// and applies it, and the address check it makes.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenSerialPortExtenderTests
    {
        /// <summary>
        /// Shared seed; the last test rewrites its Type from 0 to 1 with a plain string
        /// replacement, which depends on this exact text.
        /// </summary>
        private const string Extender =
            "<context name=\"CommunicationInterface\"><context name=\"SerialPortExtender\"><param name=\"IpAddress\" value=\"127.0.0.1\"/>" +
            "<param name=\"Type\" value=\"0\"/></context></context>";

        [Fact]
        public void AnExtenderAddressTypedInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(Extender))
            {
                SerialPortExtenderView view = new SerialPortExtenderView();
                SerialPortExtenderController controller = new SerialPortExtenderController(new SerialPortExtenderModel(), view);
                store.Show<SerialPortExtenderView>(controller);
                // The stored IpAddress appears as the view's Address value after Show.
                Assert.Equal("127.0.0.1", view.Address.Value);

                ScreenStore.TypeInto(view, "txtAddress", "127.0.0.5");
                Assert.True(store.Save(controller));
                Assert.Equal("127.0.0.5", store.Stored("CommunicationInterface:SerialPortExtender", "IpAddress"));
            }
        }

        [Fact]
        public void AnExtenderAddressThatIsNoIpAddressIsShownAsAnErrorAndNotStored()
        {
            using (ScreenStore store = new ScreenStore(Extender))
            {
                SerialPortExtenderView view = new SerialPortExtenderView();
                SerialPortExtenderController controller = new SerialPortExtenderController(new SerialPortExtenderModel(), view);
                store.Show<SerialPortExtenderView>(controller);

                ScreenStore.TypeInto(view, "txtAddress", "extender");
                // The error text is read from the box right after typing; Save still succeeds but
                // keeps 127.0.0.1.
                Assert.Equal("The value given as address is not a valid IP address", ScreenStore.ErrorOf(view, "txtAddress"));
                Assert.True(store.Save(controller));
                Assert.Equal("127.0.0.1", store.Stored("CommunicationInterface:SerialPortExtender", "IpAddress"));
            }
        }

        [Fact]
        public void OnTheGnssOperatingSystemTheExtenderTypeIsShownAndStored()
        {
            using (ScreenStore store = new ScreenStore(Extender))
            {
                SerialPortExtenderView view = new SerialPortExtenderView();
                SerialPortExtenderController controller = new SerialPortExtenderController(new SerialPortExtenderModel(), view);
                // Set before Show so the page can decide whether to show the type combo.
                controller.OperatingSystem = EngineNetworkInterfaceMapper.EOS.GNSS;
                store.Show<SerialPortExtenderView>(controller);
                Assert.True(view.ExtenderTypeVisible);

                // Choosing "Moxa NPort" is expected to store Type 1.
                ScreenStore.TypeInto(view, "cmbType", "Moxa NPort");
                Assert.True(store.Save(controller));
                Assert.Equal("1", store.Stored("CommunicationInterface:SerialPortExtender", "Type"));
            }
        }

        [Fact]
        public void OnTheLinuxOperatingSystemTheStoredExtenderTypeIsShownAndAChosenOneStored()
        {
            using (ScreenStore store = new ScreenStore(Extender.Replace("\"Type\" value=\"0\"", "\"Type\" value=\"1\"")))
            {
                SerialPortExtenderView view = new SerialPortExtenderView();
                SerialPortExtenderController controller = new SerialPortExtenderController(new SerialPortExtenderModel(), view);
                controller.OperatingSystem = EngineNetworkInterfaceMapper.EOS.Linux;
                store.Show<SerialPortExtenderView>(controller);
                Assert.True(view.ExtenderTypeVisible);
                // The seeded Type 1 is shown as MoxaNPort.
                Assert.Equal(SerialPortExtenderType.MoxaNPort, view.ExtenderType.Value);

                ScreenStore.TypeInto(view, "cmbType", "Disabled");
                Assert.True(store.Save(controller));
                // Choosing "Disabled" stores Type 0, the reverse of the mapping in the test above.
                Assert.Equal("0", store.Stored("CommunicationInterface:SerialPortExtender", "Type"));
            }
        }
    }
}
