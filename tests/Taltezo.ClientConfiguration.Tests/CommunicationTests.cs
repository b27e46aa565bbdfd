using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>The I/O interfaces screen's model: interfaces loaded from their containers and the port conflict check.</summary>
    [Collection("Configlib")]
    public class CommunicationTests
    {
        private static ConfigurationStorageContainer Interface(string identifier, string displayName, string portSetup)
        {
            ConfigurationStorageContainer container = new ConfigurationStorageContainer(identifier);
            container.AddParameter(new ConfigurationParameter("DisplayName", displayName));
            container.AddParameter(new ConfigurationParameter("PortSetup", portSetup));
            container.AddParameter(new ConfigurationParameter("Enable", "1"));
            container.AddParameter(new ConfigurationParameter("Interval", "1"));
            container.AddParameter(new ConfigurationParameter("Type", "1"));
            return container;
        }

        [Fact]
        public void TwoEnabledInterfacesOnOneSerialPortAreReportedAsAConflictAndAnotherPortIsNot()
        {
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
            ConfigurationStorageContainer root = new ConfigurationStorageContainer("CommunicationInterface");
            ConfigurationStorageContainer input = new ConfigurationStorageContainer("Input");
            root.AddChildContainer(input);
            input.AddChildContainer(Interface("GyroIn1", "Gyro 1", "ttyS0 9600 n 8 1 rs-232"));
            input.AddChildContainer(Interface("GyroIn2", "Gyro 2", "ttyS0 4800 n 8 1 rs-232"));
            input.AddChildContainer(Interface("GyroIn3", "Gyro 3", "ttyS1 4800 n 8 1 rs-232"));

            CommunicationModel model = new CommunicationModel();
            model.InitializeData(root, new Dictionary<string, IStorageContainer>());
            List<ISharedProperties> gyros = model.OutList.OfType<GyroProperties>().Cast<ISharedProperties>().ToList();
            Assert.Equal(3, gyros.Count);

            string message;
            Assert.False(model.ValidateInterface(gyros[0], out message));
            Assert.Equal("The port settings are used by Gyro 2", message);
            Assert.True(model.ValidateInterface(gyros[2], out message), message);
        }
    }
}
