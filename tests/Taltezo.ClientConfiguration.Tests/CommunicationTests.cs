/*
 * Builds in-memory configuration container trees shaped like stored interface settings, loads them
 * into a CommunicationModel and checks four behaviours: the serial-port conflict check, turning a
 * loaded interface into its user-editable form, saving edited values back into the same
 * containers, and the default unicast address for an MRC. Interface builds one interface
 * container. LoadedWithInputs nests interfaces under an "Input" child of a root, and
 * MadeUserEditable nests one under a "TelegramOutput" child. Both helpers initialise the static
 * NavEngineInterfaceMapper offline before InitializeData, and xUnit runs the class serially with
 * the other classes in the "Configlib" collection.
 */
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>The I/O interfaces screen's model: interfaces loaded from their containers and the port conflict check.</summary>
    [Collection("Configlib")]
    public class CommunicationTests
    {
        /// <summary>
        /// Every interface built here has Enable, Interval and Type set to "1", so the conflict
        /// test works on enabled interfaces.
        /// </summary>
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

        /// <summary>The model loaded from a root holding these inputs.</summary>
        private static CommunicationModel LoadedWithInputs(ConfigurationStorageContainer root, params ConfigurationStorageContainer[] inputs)
        {
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
            // The interfaces go under an "Input" child, but the model is given the root, so it
            // finds them through that child.
            ConfigurationStorageContainer input = new ConfigurationStorageContainer("Input");
            root.AddChildContainer(input);
            foreach (ConfigurationStorageContainer container in inputs)
            {
                input.AddChildContainer(container);
            }
            CommunicationModel model = new CommunicationModel();
            model.InitializeData(root, new Dictionary<string, IStorageContainer>());
            return model;
        }

        [Fact]
        public void TwoEnabledInterfacesOnOneSerialPortAreReportedAsAConflictAndAnotherPortIsNot()
        {
            CommunicationModel model = LoadedWithInputs(new ConfigurationStorageContainer("CommunicationInterface"),
                Interface("GyroIn1", "Gyro 1", "ttyS0 9600 n 8 1 rs-232"),
                Interface("GyroIn2", "Gyro 2", "ttyS0 4800 n 8 1 rs-232"),
                Interface("GyroIn3", "Gyro 3", "ttyS1 4800 n 8 1 rs-232"));
            // Loaded inputs come back through OutList too. They are filtered to gyros and cast
            // because ValidateInterface takes ISharedProperties. The assertions take the list
            // order to be the load order.
            List<ISharedProperties> gyros = model.OutList.OfType<GyroProperties>().Cast<ISharedProperties>().ToList();
            Assert.Equal(3, gyros.Count);

            string message;
            // Gyro 1 (ttyS0, 9600) and Gyro 2 (ttyS0, 4800) differ in baud rate but share ttyS0,
            // which is reported as a conflict. The message names the other interface by its
            // DisplayName.
            Assert.False(model.ValidateInterface(gyros[0], out message));
            Assert.Equal("The port settings are used by Gyro 2", message);
            // Gyro 3 is alone on ttyS1. The message is passed as the failure text so that an
            // unexpected conflict shows why.
            Assert.True(model.ValidateInterface(gyros[2], out message), message);
        }

        /// <summary>The output loaded alone, then made user editable as a click on a read-only interface does.</summary>
        private static ISharedProperties MadeUserEditable(ConfigurationStorageContainer telegram)
        {
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
            ConfigurationStorageContainer root = new ConfigurationStorageContainer("CommunicationInterface");
            ConfigurationStorageContainer output = new ConfigurationStorageContainer("TelegramOutput");
            root.AddChildContainer(output);
            output.AddChildContainer(telegram);

            CommunicationModel model = new CommunicationModel();
            // Product is set before InitializeData, so loading sees it.
            model.Product = TaltezoProduct.DPS232;
            model.InitializeData(root, new Dictionary<string, IStorageContainer>());
            // Single throws unless exactly one interface was loaded from the output container.
            ISharedProperties properties = model.OutList.Single();
            // The properties are passed by ref because the call can swap in a different instance,
            // so the caller must use what comes back.
            model.MakeInterfaceUserEditable(ref properties);
            return properties;
        }

        [Fact]
        public void AnOutputMadeUserEditableIsStoredWithTheNmeaFormatItIsGiven()
        {
            ConfigurationStorageContainer telegram = Interface("TelegramOut1", "Telegram 1", "ttyS0 9600 n 8 1 rs-232");
            // The test expects this stored "40" to read "1" after the editable interface is saved.
            telegram.AddParameter(new ConfigurationParameter("Output", "40"));

            ISharedProperties output = MadeUserEditable(telegram);
            Assert.True(output.Save(telegram, new Dictionary<string, IStorageContainer>()));
            Assert.Equal("1", telegram.GetString("Output"));
        }

        [Fact]
        public void ADpInputMadeUserEditableKeepsItsTelegramAndInputInterval()
        {
            // This interface's PortSetup is "DP" rather than a serial setting, and its input side
            // has its own InPortSetup, InType and InInterval.
            ConfigurationStorageContainer dp = Interface("TelegramDP1", "DP 1", "DP");
            dp.AddParameter(new ConfigurationParameter("InPortSetup", "ttyS1 4800 n 8 1 rs-232"));
            dp.AddParameter(new ConfigurationParameter("InType", "5"));
            dp.AddParameter(new ConfigurationParameter("InInterval", "0.5"));

            DpProperties input = Assert.IsType<DpProperties>(MadeUserEditable(dp));
            // InInterval "0.5" surfaces as ExtInterval.
            Assert.Equal(0.5, input.ExtInterval.Value);
            input.Save(dp, new Dictionary<string, IStorageContainer>());
            Assert.Equal("5", dp.GetString("InType"));
        }

        [Fact]
        public void TheEditedDescriptionOfAGyroInputIsStoredOverTheOneItHad()
        {
            ConfigurationStorageContainer root = new ConfigurationStorageContainer("CommunicationInterface");
            ConfigurationStorageContainer gyro = Interface("Gyro1", "Gyro 1", "ttyS0 4800 n 8 1 rs-232");
            // The stored description starts equal to the display name.
            gyro.AddParameter(new ConfigurationParameter("Description", "Gyro 1"));
            CommunicationModel model = LoadedWithInputs(root, gyro);
            model.OutList.OfType<GyroProperties>().Single().Description.Value = "Gyro aft";
            // Saving the model over the root writes into the same gyro container it was loaded
            // from.
            Assert.True(model.Save(root, new Dictionary<string, IStorageContainer>()));
            Assert.Equal("Gyro aft", gyro.GetString("Description"));
        }

        [Fact]
        public void AnMrcLoadedWithoutItsNetworkOffersTheDefaultUnicastAddress()
        {
            // This test loads an empty root with no network settings and does not initialise the
            // mapper.
            CommunicationModel model = new CommunicationModel();
            model.Product = TaltezoProduct.MRC;
            model.InitializeData(new ConfigurationStorageContainer("CommunicationInterface"), new Dictionary<string, IStorageContainer>());
            Assert.Equal(NavEngineConnection.DefaultPuInterfaceAddress, model.CreateValidDefaultEthernetAddress(NetworkType.Unicast));
        }
    }
}
