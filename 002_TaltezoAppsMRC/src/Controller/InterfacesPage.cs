using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// Hosts a configuration screen of the ClientConfiguration library, run with product MRC, over
    /// the published configuration: one storage container per port line (COMn, UDPn, ANAn) holding
    /// PortSetup (the whole line) and Description (its comment), and the externals the screen reads
    /// (Description with the file's version, Network with the MRU's address, MonitoringPoints).
    /// Saving writes the screen's lines back into the configuration.
    /// </summary>
    public class InterfacesPage : IControllerQuery
    {
        private static readonly Regex PORT_KEY = new Regex(@"^(COM|UDP|ANA)\d+$", RegexOptions.IgnoreCase);

        private IStorageContainer _ports;
        private IDictionary<string, IStorageContainer> _externals;

        public InterfacesPage(ISubController screen)
        {
            Screen = screen;
            screen.Product = TaltezoProduct.MRC;
            screen.OperatingSystem = EngineNetworkInterfaceMapper.EOS.MRC;
            screen.QueryInterface = this;
            screen.DataChanged += (s, e) => IsConfigurationDirty = true;
        }

        public ISubController Screen { get; private set; }

        public bool IsConfigurationDirty { get; private set; }

        /// <summary>
        /// Fills the screen with the port lines of the configuration; address and mask are the
        /// MRU's (its address file).
        /// </summary>
        public CaldeviaUserControl Show(MruConfigFile config, string address, string mask)
        {
            _ports = Ports(config);
            IStorageContainer network = Container("Network", "IpAddress", address, "IpMask", mask, "GatewayAddress", "NONE", "GatewayIf", "UDP1");
            network.AddChildContainer(Container("UDP1", "IpAddress", address, "IpMask", mask));
            _externals = new Dictionary<string, IStorageContainer>
            {
                { "Description", Container("Description", "Version", MagicNumberTester.ValidateMagicNumber(config.MagicNumber) == MagicNumberStatus.Old ? "1" : "2") },
                { "Network", network },
                { "MonitoringPoints", new ConfigurationStorageContainer("MonitoringPoints") }
            };
            CaldeviaUserControl page = Screen.PrepareForView(_ports, _externals, new Dictionary<string, ConfigurationPanelSpecification>());
            Screen.ShowView();
            IsConfigurationDirty = false;
            return page;
        }

        /// <summary>
        /// Saves the screen into its containers and their lines into the configuration; gives the
        /// screen's error, or null.
        /// </summary>
        public string Save(MruConfigFile config)
        {
            string message;
            if (_ports == null) return "No configuration";
            if (Screen.CheckForErrors(out message)) return message;
            // The lines as the screen writes them unedited (it gives a UDP line its address): the
            // configuration's lines loaded into a model of their own and saved.
            IStorageContainer unedited = Ports(config);
            var model = new CommunicationModel { Product = TaltezoProduct.MRC };
            model.InitializeData(unedited, _externals);
            model.Save(unedited, _externals);
            Screen.PrepareForSave(_ports, _externals, SaveReason.ForApply);
            foreach (IStorageContainer port in _ports.ChildContainers)
            {
                // Only a line the screen changed is written anew; the others keep their layout.
                string line = Regex.Replace(port.GetString("PortSetup").Trim(), @"\s+", " ");
                if (line != Regex.Replace(unedited.GetChildContainer(port.Identifier).GetString("PortSetup").Trim(), @"\s+", " "))
                    config.SetValue(port.Identifier, line.Substring(line.IndexOf(' ') + 1));
                if (port.GetString("Description") != (config.GetComment(port.Identifier) ?? string.Empty))
                    config.SetComment(port.Identifier, port.GetString("Description"));
            }
            IsConfigurationDirty = false;
            return null;
        }

        private static IStorageContainer Ports(MruConfigFile config)
        {
            var ports = new ConfigurationStorageContainer("Interfaces");
            foreach (string key in config.Keys.Where(k => PORT_KEY.IsMatch(k)))
                ports.AddChildContainer(Container(key, "PortSetup", key + " " + config.GetValue(key), "Description", config.GetComment(key)));
            return ports;
        }

        private static ConfigurationStorageContainer Container(string identifier, params string[] parameters)
        {
            var container = new ConfigurationStorageContainer(identifier);
            for (int i = 0; i < parameters.Length; i += 2)
                container.AddParameter(new ConfigurationParameter(parameters[i], parameters[i + 1] ?? string.Empty));
            return container;
        }
    }
}
