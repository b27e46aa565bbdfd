/*
 * Each test gets a throwaway store file in its own temp folder, with SWLIB_CONFIG_FILE pointing at
 * it, and the configuration singleton is initialised before the test and closed afterwards.
 * LoadMapping parses the mapping XML and registers its ct prefix. It then hands the mapping root
 * and the store's root context to ConfigurationManagement, and returns the root and namespace
 * manager so a test can pass the same pair to SaveMapping. The tests check three things: the
 * loaded node tree against the store, a value written through a container and saved back, and a
 * generic editor export whose reimport describes the same tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.XPath;
using Taltezo.ClientConfiguration.GenericConfiguration.Controller;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;
using Taltezo.ClientConfiguration.GenericConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration.Configlib;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The configuration tree over the configuration store (the swlibDLL stand-in, opened from the file that
    /// SWLIB_CONFIG_FILE names): a mapping loaded over it, a change written back by SaveMapping, and the generic
    /// editor's XML export and import.
    /// </summary>
    public class ConfigurationTreeTests : IDisposable
    {
        /// <summary>
        /// Three nested contexts hold three parameters. The tests read Frequency and Mode from the
        /// innermost one, and the export test expects its values in this order and spelling, such
        /// as 300.0 rather than 300.
        /// </summary>
        private const string Store =
            "<configuration>" +
            "<context name=\"Sensors\"><context name=\"Dgnss\"><context name=\"Iala\">" +
            "<param name=\"Mode\" value=\"3\"/><param name=\"Frequency\" value=\"300.0\"/><param name=\"Bitrate\" value=\"100\"/>" +
            "</context></context></context>" +
            "</configuration>";

        /// <summary>
        /// The child's contextMapping names two context levels separated by a colon, resolved below
        /// its parent's Sensors context. The first test shows that its container's Parent is the
        /// Sensors node's container, even though the store has a Dgnss context between them.
        /// </summary>
        private const string Mapping =
            "<ct:mapping xmlns:ct=\"urn:test-mapping\">" +
            "<ct:node id=\"Sensors\" name=\"Sensors\" contextMapping=\"Sensors\"><ct:nodes>" +
            "<ct:node id=\"Sensors.DGNSS.IALA\" name=\"IALA\" contextMapping=\"Dgnss:Iala\"/>" +
            "</ct:nodes></ct:node>" +
            "</ct:mapping>";

        private readonly string _folder;
        private readonly Config _config;

        public ConfigurationTreeTests()
        {
            // A new GUID-named folder for each test instance keeps tests from sharing or
            // overwriting each other's store and backup files.
            _folder = Path.Combine(Path.GetTempPath(), "cfgtree-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            string store = Path.Combine(_folder, "store.xml");
            File.WriteAllText(store, Store);
            // This is set before the Init call below, which opens the file this variable names.
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", store);
            _config = ConfigWrapper.Instance;
            Assert.True(_config.Init(new PicdConnectionInfo(IPAddress.Loopback, 0)));
        }

        public void Dispose()
        {
            // The configuration is closed before the folder is deleted, because the store file and
            // any backup.xml live inside it.
            _config.Close();
            Directory.Delete(_folder, true);
        }

        private IList<ConfigurationNode> LoadMapping(out XPathNavigator root, out XmlNamespaceManager ns)
        {
            XPathNavigator navigator = new XPathDocument(new StringReader(Mapping)).CreateNavigator();
            // The prefix must be registered with the same URI the mapping declares, or the ct:
            // names in the XPath below do not resolve.
            ns = new XmlNamespaceManager(navigator.NameTable);
            ns.AddNamespace("ct", "urn:test-mapping");
            root = navigator.SelectSingleNode("/ct:mapping", ns);
            // The root and namespace manager are handed back through out parameters so SaveMapping
            // can later walk the same mapping.
            return ConfigurationManagement.LoadMapping(root, _config.RootContext, new ConfigurationNodeFactory(_config), ns, _config);
        }

        [Fact]
        public void AMappingLoadedOverTheStoreGivesTheNodeTreeWithItsStorageContainers()
        {
            XPathNavigator root;
            XmlNamespaceManager ns;
            IList<ConfigurationNode> nodes = LoadMapping(out root, out ns);

            ConfigurationNode sensors = Assert.Single(nodes);
            Assert.Equal("Sensors", sensors.Identifier);
            ConfigurationNode iala = Assert.Single(sensors.Children);
            Assert.Equal("Sensors.DGNSS.IALA", iala.Identifier);
            // Assert.Same requires the same instance, not an equal copy: the child's container
            // hangs directly under the parent's.
            Assert.Same(sensors.StorageContainer, iala.StorageContainer.Parent);
            Assert.Equal(300.0, iala.StorageContainer.GetDouble("Frequency"));
            Assert.Equal(3, iala.StorageContainer.GetInteger("Mode"));
        }

        [Fact]
        public void AParameterChangedThroughItsContainerIsWrittenBackBySaveMappingAndTheChangeIsRecorded()
        {
            XPathNavigator root;
            XmlNamespaceManager ns;
            IList<ConfigurationNode> nodes = LoadMapping(out root, out ns);
            IStorageContainer iala = nodes[0].Children.Single().StorageContainer;

            Assert.True(iala.SetDouble("Frequency", 310.5));
            // SaveMapping gets the same root, nodes and namespace manager that loading produced.
            // The read below goes straight to the store through the Sensors, Dgnss, Iala context
            // chain.
            ConfigurationManagement.SaveMapping(root, _config.RootContext, nodes, ns, _config);

            ConfigContext stored = _config.GetContextByName("Iala", _config.GetContextByName("Dgnss", _config.GetContextByName("Sensors", _config.RootContext)));
            // The value is parsed with the invariant culture so that 310.5 reads the same whatever
            // the machine's culture is.
            Assert.Equal(310.5, Double.Parse(_config.GetParamByName("Frequency", stored).Value, System.Globalization.CultureInfo.InvariantCulture));
            StorageChange change = iala.GetParameter("Frequency").Change;
            Assert.NotNull(change);
            Assert.Equal(StorageChangeType.Change, change.ChangeType);
            // Mode was never set, so no change is recorded for it.
            Assert.Null(iala.GetParameter("Mode").Change);
        }

        [Fact]
        public void TheGenericEditorExportsTheTreeToXmlAndImportingThatFileGivesTheSameTreeBack()
        {
            ConfigurationEditorNativeDefaultSystemConfigurationModel model = new ConfigurationEditorNativeDefaultSystemConfigurationModel(null);
            ConfigurationEditorController controller = new ConfigurationEditorController();
            controller.ConfigurationEditorView = new ConfigurationEditorView();
            controller.ConfigurationEditorModel = model;
            controller.Load();

            string file = Path.Combine(_folder, "backup.xml");
            // The backup goes into the temp folder so that Dispose removes it.
            Assert.True(controller.SaveToXml(file));
            DateTime timeStamp;
            IConfigurationEditorNode[] imported = model.ImportConfigurationEditorHierarchyFromXml(file, out timeStamp);

            // Comparing text descriptions checks ids, names, parameter values and nesting of the
            // rebuilt and imported trees in one assertion.
            Assert.Equal(Describe(model.BuildConfigurationEditorHierarchy()), Describe(imported));
            Assert.Contains("Iala{Mode=3,Frequency=300.0,Bitrate=100}", Describe(imported));
            // No assertion follows; the test only requires that loading the file into the
            // controller does not throw.
            controller.LoadFromXml(file);
        }

        /// <summary>The tree as text: each node's name, its parameters and its children.</summary>
        private static string Describe(IEnumerable<IConfigurationEditorNode> nodes)
        {
            // This is recursive: each node becomes id:name{params}[children], with siblings joined
            // by semicolons. A leaf such as Iala ends in empty brackets, because joining no
            // children gives an empty string.
            return String.Join(";", nodes.Select(node =>
            {
                // The cast throws InvalidCastException for any node whose configuration object is
                // not a PropertyTable.
                PropertyTable table = (PropertyTable)node.ConfigurationObject;
                string parameters = String.Join(",", table.Properties.Select(spec => spec.Name + "=" + table[spec.Name].Value));
                return node.Id + ":" + node.DisplayName + "{" + parameters + "}[" + Describe(node.ChildConfigurationEditorNodes) + "]";
            }));
        }
    }
}
