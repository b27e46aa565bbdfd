using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Xml.XPath;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.HmiLib.ICD.Commands;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;

namespace Taltezo.Apps.Utils.Configuration.Model
{
    /// <summary>
    /// MVC Model: the connection to the NavEngine, its configuration and the page tree built over
    /// it from the mapping file.
    /// </summary>
    public class ConfigurationModel
    {
        /// <summary>
        /// Namespace of the mapping file's elements (prefix ct).
        /// </summary>
        public const string MappingNamespace = "urn:taltezo:configuration-mapping";

        private const int ICD_TIMEOUT = 3000;

        private readonly XPathNavigator _mapping;
        private readonly XmlNamespaceManager _namespaces;
        private readonly Config _configuration = ConfigWrapper.Instance;
        private PicdConnectionInfo _connection;

        public ConfigurationModel(string mappingFile)
        {
            _mapping = new XPathDocument(mappingFile).CreateNavigator();
            _namespaces = new XmlNamespaceManager(_mapping.NameTable);
            _namespaces.AddNamespace("ct", MappingNamespace);
            _mapping = _mapping.SelectSingleNode("ct:mapping", _namespaces);
            Nodes = new List<ConfigurationNode>();
        }

        public string Address { get; private set; }

        public ushort Port { get; private set; }

        public TaltezoProduct Product { get; private set; }

        public bool Connected { get; private set; }

        public EngineNetworkInterfaceMapper.EOS OperatingSystem { get; private set; }

        /// <summary>
        /// True when the NavEngine's interface names were taken on connecting.
        /// </summary>
        public bool InterfacesMapped { get; private set; }

        public DateTime ConfigurationTime { get; private set; }

        public IList<ConfigurationNode> Nodes { get; private set; }

        /// <summary>
        /// Opens the NavEngine at address:port: its command interface must answer, then its
        /// configuration is opened. The product is the one the NavEngine reports, else the given one.
        /// </summary>
        public bool Connect(string address, ushort port, TaltezoProduct product)
        {
            IPAddress ip;
            if (Connected || !IPAddress.TryParse(address, out ip))
                return false;
            string reported = null, os = null;
            ICDConnectState state = TaltezoICD.BeginTransaction(address, port);
            bool answers = TaltezoICD.SendPing(state, ICD_TIMEOUT)
                && TaltezoICD.SendInfo(TaltezoICD.ICDInfoType.PRODUCT, state, ICD_TIMEOUT, out reported)
                && TaltezoICD.SendInfo(TaltezoICD.ICDInfoType.OS, state, ICD_TIMEOUT, out os);
            if (answers)
                InterfacesMapped = MapInterfaces(state);
            TaltezoICD.EndTransaction(state);
            if (!answers)
                return false;
            _connection = new PicdConnectionInfo(ip, port);
            if (!_configuration.Init(_connection))
                return false;
            Address = address;
            Port = port;
            TaltezoProduct engineProduct = TaltezoProductUtils.Parse(reported);
            Product = engineProduct != TaltezoProduct.Unknown ? engineProduct : product;
            EngineNetworkInterfaceMapper.EOS engineOs;
            OperatingSystem = Enum.TryParse(os, true, out engineOs) ? engineOs : EngineNetworkInterfaceMapper.EOS.Standard;
            NavEngineConnection.CommandIF = port;
            Connected = true;
            return true;
        }

        /// <summary>
        /// Takes the NavEngine's interface names (serial and Ethernet lists) for the screens.
        /// </summary>
        private static bool MapInterfaces(ICDConnectState state)
        {
            try
            {
                NavEngineInterfaceMapper.InitializeOnline(state);
                return true;
            }
            catch (NavEngineNetworkInterfaceMapperException)
            {
                return false;
            }
        }

        public void Disconnect()
        {
            if (Connected)
                _configuration.Close();
            Connected = false;
            Nodes = new List<ConfigurationNode>();
        }

        /// <summary>
        /// Builds the page tree from the mapping over the configuration as it is now.
        /// </summary>
        public bool Load()
        {
            if (!Connected)
                return false;
            Nodes = ConfigurationManagement.LoadMapping(_mapping, _configuration.RootContext, new ConfigurationNodeFactory(_configuration), _namespaces, _configuration);
            ICDConnectState state = TaltezoICD.BeginTransaction(Address, Port);
            ConfigurationTime = TaltezoICD.SendConfigurationTimeStamp(state, ICD_TIMEOUT);
            TaltezoICD.EndTransaction(state);
            return true;
        }

        /// <summary>
        /// Drops what was written into the configuration and not committed; the pages keep their
        /// storage containers.
        /// </summary>
        public bool Discard()
        {
            _configuration.Close();
            Connected = _configuration.Init(_connection);
            return Connected;
        }

        /// <summary>
        /// Writes the pages' storage containers into the configuration and returns the changes
        /// that made, parameter by parameter.
        /// </summary>
        public ICollection<StorageChangeDescriptor> SaveToConfiguration()
        {
            ConfigurationManagement.SaveMapping(_mapping, _configuration.RootContext, Nodes, _namespaces, _configuration);
            var changes = new List<StorageChangeDescriptor>();
            var seen = new HashSet<object>();
            foreach (ConfigurationNode node in Nodes)
                CollectChanges(node, node.DisplayName, changes, seen);
            return changes;
        }

        /// <summary>
        /// Walks the pages, their children and their external nodes (which may refer back to
        /// their own page) once each, and each storage container once.
        /// </summary>
        private static void CollectChanges(ConfigurationNode node, string path, IList<StorageChangeDescriptor> changes, ISet<object> seen)
        {
            if (!seen.Add(node))
                return;
            if (node.StorageContainer != null && seen.Add(node.StorageContainer))
            {
                foreach (IStorageParameter parameter in node.StorageContainer.Parameters)
                {
                    if (parameter.Change != null)
                        changes.Add(new StorageChangeDescriptor(path, parameter.Identifier, parameter.Change));
                }
            }
            foreach (ConfigurationNode child in node.Children)
                CollectChanges(child, path + "/" + child.DisplayName, changes, seen);
            foreach (ConfigurationNode external in node.Externals)
            {
                if (external != null)
                    CollectChanges(external, external.DisplayName, changes, seen);
            }
        }

        /// <summary>
        /// Stores the configuration as written on the NavEngine.
        /// </summary>
        public bool Commit()
        {
            return _configuration.Save();
        }

        /// <summary>
        /// Restarts the NavEngine's application, so that it runs with the stored configuration.
        /// </summary>
        public bool RestartNavEngine()
        {
            ICDConnectState state = TaltezoICD.BeginTransaction(Address, Port);
            bool restarted = TaltezoICD.SendRestart(state, ICD_TIMEOUT);
            TaltezoICD.EndTransaction(state);
            return restarted;
        }
    }
}
