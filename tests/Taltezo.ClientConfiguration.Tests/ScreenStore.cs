using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.UI.Controls;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// A screen on the configuration store as the configuration utility (004) joins it: the store of the
    /// swlibDLL stand-in (the file SWLIB_CONFIG_FILE names) opened through ConfigWrapper, 004's page tree
    /// (ClientConfigurationMapping.xml) loaded over it, the screen's node found by the controller's
    /// Identifier, and SaveMapping writing the screen's containers back into the store.
    /// </summary>
    internal sealed class ScreenStore : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "screen-store-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Config _config;
        private readonly XPathNavigator _mapping;
        private readonly XmlNamespaceManager _ns;
        private readonly IList<ConfigurationNode> _nodes;

        /// <param name="contexts">The store's contexts: &lt;context name=".."&gt;&lt;param name=".." value=".."/&gt;...</param>
        public ScreenStore(string contexts)
        {
            File.WriteAllText(_file, "<configuration>" + contexts + "</configuration>");
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", _file);
            _config = ConfigWrapper.Instance;
            Assert.True(_config.Init(new PicdConnectionInfo(IPAddress.Loopback, 0)));
            XPathNavigator navigator = new XPathDocument(MappingFile()).CreateNavigator();
            _ns = new XmlNamespaceManager(navigator.NameTable);
            _ns.AddNamespace("ct", "urn:taltezo:configuration-mapping");
            _mapping = navigator.SelectSingleNode("/ct:mapping", _ns);
            _nodes = ConfigurationManagement.LoadMapping(_mapping, _config.RootContext, new ConfigurationNodeFactory(_config), _ns, _config);
        }

        public void Dispose()
        {
            _config.Close();
            File.Delete(_file);
            Environment.SetEnvironmentVariable("SWLIB_CONFIG_FILE", null);
        }

        private static string MappingFile()
        {
            for (DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
            {
                string file = Path.Combine(folder.FullName, "004_TaltezoAppsUtilsConfiguration", "ClientConfigurationMapping.xml");
                if (File.Exists(file))
                    return file;
            }
            throw new FileNotFoundException("ClientConfigurationMapping.xml");
        }

        private static ConfigurationNode Find(IEnumerable<ConfigurationNode> nodes, string identifier)
        {
            foreach (ConfigurationNode node in nodes)
            {
                if (node.Identifier == identifier)
                    return node;
                ConfigurationNode found = Find(node.Children, identifier);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The node of the page tree the screen's Identifier names; it has a storage container.</summary>
        public ConfigurationNode Node(ISubController screen)
        {
            ConfigurationNode node = Find(_nodes, screen.Identifier);
            Assert.NotNull(node);
            Assert.NotNull(node.StorageContainer);
            return node;
        }

        private static IDictionary<string, IStorageContainer> Externals(ConfigurationNode node)
        {
            Dictionary<string, IStorageContainer> externals = new Dictionary<string, IStorageContainer>();
            foreach (ConfigurationNode external in node.Externals.Where(e => e != null && e.StorageContainer != null))
                externals[external.Identifier] = external.StorageContainer;
            return externals;
        }

        /// <summary>Selecting the screen's page: PrepareForView on its node, then ShowView.</summary>
        public T Show<T>(ISubController screen) where T : CaldeviaUserControl
        {
            ConfigurationNode node = Node(screen);
            CaldeviaUserControl shown = screen.PrepareForView(node.StorageContainer, Externals(node), node.Panels.ToDictionary(panel => panel.Name));
            screen.ShowView();
            return Assert.IsType<T>(shown);
        }

        /// <summary>Apply: PrepareForSave into the screen's containers, then SaveMapping into the store.</summary>
        public bool Save(ISubController screen)
        {
            ConfigurationNode node = Node(screen);
            bool saved = screen.PrepareForSave(node.StorageContainer, Externals(node), SaveReason.ForApply);
            ConfigurationManagement.SaveMapping(_mapping, _config.RootContext, _nodes, _ns, _config);
            return saved;
        }

        /// <summary>The stored value of a parameter; path is the contexts from the root, e.g. "Sensors:DGNSS:IALA".</summary>
        public string Stored(string path, string parameter)
        {
            ConfigContext context = null;
            foreach (string name in path.Split(':'))
            {
                context = _config.GetContextByName(name, context ?? _config.RootContext);
                Assert.NotNull(context);
            }
            ConfigParam param = _config.GetParamByName(parameter, context);
            return param == null ? null : param.Value;
        }

        /// <summary>A control of the view, by its name, else by the view's field of that name.</summary>
        public static Control Named(Control view, string controlName)
        {
            Control[] found = view.Controls.Find(controlName, true);
            return found.Length > 0 ? found[0] : (Control)view.GetType().GetField(controlName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
        }

        /// <summary>The user's edit: the text of the named control in the view changes.</summary>
        public static void TypeInto(Control view, string controlName, string text)
        {
            Named(view, controlName).Text = text;
        }

        /// <summary>The error the view's error provider shows beside the named control (by control name, else by field name).</summary>
        public static string ErrorOf(Control view, string controlName)
        {
            ErrorProvider provider = (ErrorProvider)view.GetType().GetField("errorProvider", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
            return provider.GetError(Named(view, controlName));
        }
    }
}
