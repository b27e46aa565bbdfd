/*
 * Translates between an XML mapping document (ct:node, ct:nodes, ct:panels and ct:externalNodes
 * elements) and the Config context tree. Loading builds a ConfigurationNode tree through the node
 * factory, and saving writes those nodes' parameters back into Config. Both directions walk the
 * same mapping and resolve each contextMapping attribute the same way through LoadConfigContext
 * and BuildFullContextPath. For that reason, a node tree should be saved with the mapping it was
 * loaded from. Context paths are joined with ":" and node identifiers with ".". A single save call
 * passes one savedNodes list through every step, so a storage container already written is skipped
 * if it is reached again.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.Model.Utility
{
    /// <summary>
    /// A class for branch configuration management.
    /// </summary>
    public static class ConfigurationManagement
    {
        [Description("Loads a configuration node (including its children) using the specified mapping.")]
        public static IList<ConfigurationNode> LoadMapping(XPathNavigator rootNode, ConfigContext rootContext, ConfigurationNodeFactory nodeFactory, XmlNamespaceManager namespaceManager, Config configuration)
        {
            IList<ConfigurationNode> mainNodes = new List<ConfigurationNode>();
            // Only the first ct:node is selected. The do/while then moves the same navigator over
            // its following siblings, so each top-level entry yields at most one root node, and
            // entries that resolve to null are left out.
            XPathNavigator childNode = rootNode.SelectSingleNode("ct:node", namespaceManager);
            do
            {
                // Top-level entries resolve against rootContext with an empty parent path, so
                // their full path is just their own mapping.
                ConfigurationNode mainNode = LoadMapping(childNode, rootContext, string.Empty, null, nodeFactory, namespaceManager, configuration);
                if (mainNode != null)
                {
                    mainNodes.Add(mainNode);
                }
            } while (childNode.MoveToNext());
            return mainNodes;
        }

        [Description("Loads a configuration node (including its children) using the specified mapping.")]
        private static ConfigurationNode LoadMapping(XPathNavigator currentNode, ConfigContext parentContext, string parentContextPath, ConfigurationNode parent, ConfigurationNodeFactory nodeFactory, XmlNamespaceManager namespaceManager, Config configuration)
        {
            if (currentNode != null)
            {
                string id = currentNode.GetAttribute("id", string.Empty);
                string displayName = currentNode.GetAttribute("name", string.Empty);
                string contextMapping = currentNode.GetAttribute("contextMapping", string.Empty);
                // When a boolean attribute is missing, these defaults apply: children come from
                // the mapping rather than from Config, the path is relative, the node is visible
                // and notifies, and a context that can't be resolved drops the node.
                bool loadChildren = GetBooleanParameter(currentNode, "loadChildren", false);
                bool visible = GetBooleanParameter(currentNode, "visible", true);
                bool initialContext = GetBooleanParameter(currentNode, "absolutePath", false);
                bool allowNull = GetBooleanParameter(currentNode, "allowNull", false);
                bool notifier = GetBooleanParameter(currentNode, "notifier", true);
                string products = currentNode.GetAttribute("products", string.Empty);
                string fullContextPath = string.Empty;
                ConfigContext context = null;
                ConfigurationNodeTagType type = ConfigurationNodeTagType.Unknown;
                // With absolutePath, the mapping is resolved from the Config root, and the full
                // path is the mapping itself, not prefixed by the parent's path.
                if (initialContext)
                {
                    context = LoadConfigContext(contextMapping, configuration.RootContext, configuration, out type);
                    fullContextPath = contextMapping;
                }
                else
                {
                    context = LoadConfigContext(contextMapping, parentContext, configuration, out type);
                    // With a relative mapping, parent path "Vessel" and mapping "Sensors" give
                    // "Vessel:Sensors". An empty mapping keeps "Vessel" and reuses the parent
                    // context.
                    fullContextPath = BuildFullContextPath(parentContextPath, contextMapping);
                }
                // If the context is not found and allowNull is false, null is returned, and the
                // caller does not add the node.
                if (context != null || allowNull)
                {
                    ConfigurationNode node = null;
                    if (context != null)
                    {
                        // A node on an absolute path hangs in the tree under its parent, but its context
                        // (and storage container) is not under the parent's, so it is made without one.
                        node = nodeFactory.CreateNode(id, displayName, fullContextPath, context, initialContext ? null : parent, visible, notifier, CreateProductList(products), type);
                        // With loadChildren, children are built from every sub-context that exists
                        // in Config, and any ct:nodes element in the mapping is ignored.
                        if (loadChildren)
                        {
                            LoadChildNodes(nodeFactory, configuration, fullContextPath, context, node);
                        }
                        else
                        {
                            XPathNavigator childNodesNode = currentNode.SelectSingleNode("ct:nodes", namespaceManager);
                            if (childNodesNode != null && childNodesNode.MoveToFirstChild())
                            {
                                do
                                {
                                    // Each mapped child resolves against this node's context and
                                    // full path and receives this node as its parent. The same
                                    // navigator is passed down and then advanced here to the next
                                    // sibling.
                                    ConfigurationNode childNode = LoadMapping(childNodesNode, context, fullContextPath, node, nodeFactory, namespaceManager, configuration);
                                    if (childNode != null)
                                    {
                                        node.AddChildNode(childNode);
                                    }
                                } while (childNodesNode.MoveToNext());
                            }
                        }
                    }
                    else
                    {
                        // A node without a context gets no children, but the panels and external
                        // nodes below are still attached to it.
                        node = nodeFactory.CreateEmptyNode(id, displayName, visible, notifier);
                    }
                    XPathNavigator panelsNode = currentNode.SelectSingleNode("ct:panels", namespaceManager);
                    if (panelsNode != null && panelsNode.MoveToFirstChild())
                    {
                        do
                        {
                            string panelDisplayName = panelsNode.GetAttribute("name", string.Empty);
                            bool panelVisible = GetBooleanParameter(panelsNode, "visible", true);
                            // The location attribute is read as "X Y", for example "120 45". Any
                            // other form leaves Point.Empty.
                            Point panelLocation = GetPointParameter(panelsNode, "location", Point.Empty);
                            node.AddPanelSpecification(new ConfigurationPanelSpecification(panelDisplayName, panelVisible, panelLocation));
                        } while (panelsNode.MoveToNext());
                    }
                    XPathNavigator externalNodesNode = currentNode.SelectSingleNode("ct:externalNodes", namespaceManager);
                    if (externalNodesNode != null && externalNodesNode.MoveToFirstChild())
                    {
                        do
                        {
                            // External nodes point at contexts elsewhere in the tree and are kept
                            // apart from the node's children.
                            ConfigurationNode externalNode = LoadExternalNodes(externalNodesNode, node, nodeFactory, configuration);
                            node.AddExternalNode(externalNode);
                        } while (externalNodesNode.MoveToNext());
                    }
                    return node;
                }
            }
            return null;
        }

        [Description("Saves node to configuration context using the mapping file.")]
        public static void SaveMapping(XPathNavigator rootNode, ConfigContext rootContext, ICollection<ConfigurationNode> nodes, XmlNamespaceManager namespaceManager, Config configuration)
        {
            // This list is shared by the whole save, so a container that was written once is
            // skipped when it is reached again through another path.
            IList<IStorageContainer> savedNodes = new List<IStorageContainer>();
            XPathNavigator childNode = rootNode.SelectSingleNode("ct:node", namespaceManager);
            do
            {
                // Top-level entries are matched against the given nodes collection with an empty
                // parent path, mirroring LoadMapping.
                SaveMapping(childNode, rootContext, string.Empty, nodes, namespaceManager, configuration, savedNodes);
            } while (childNode.MoveToNext());
        }

        private static void SaveMapping(XPathNavigator currentNode, ConfigContext parentContext, string parentContextPath, ICollection<ConfigurationNode> nodes, XmlNamespaceManager namespaceManager, Config configuration, IList<IStorageContainer> savedNodes)
        {
            string displayName = currentNode.GetAttribute("name", string.Empty);
            string contextMapping = currentNode.GetAttribute("contextMapping", string.Empty);
            bool loadChildren = GetBooleanParameter(currentNode, "loadChildren", false);
            bool initialContext = GetBooleanParameter(currentNode, "absolutePath", false);
            ConfigContext context = null;
            string fullContextPath = string.Empty;
            ConfigurationNodeTagType type = ConfigurationNodeTagType.Unknown;
            if (initialContext)
            {
                context = LoadConfigContext(contextMapping, configuration.RootContext, configuration, out type);
                fullContextPath = contextMapping;
            }
            else
            {
                context = LoadConfigContext(contextMapping, parentContext, configuration, out type);
                fullContextPath = BuildFullContextPath(parentContextPath, contextMapping);
            }
            // The mapping entry is matched to a loaded node by display name, ignoring case. If no
            // node has that name, the whole mapped subtree under this entry is skipped.
            ConfigurationNode node = FindNodeByDisplayName(nodes, displayName);
            if (node != null)
            {
                // The node's own container is written before its children, and parameters missing
                // from Config are added.
                SaveSingleContainer(node, context, configuration, true, savedNodes);
                if (loadChildren)
                {
                    SaveChildren(configuration, context, node, savedNodes);
                }
                else
                {
                    XPathNavigator childNodesNode = currentNode.SelectSingleNode("ct:nodes", namespaceManager);
                    if (childNodesNode != null && childNodesNode.MoveToFirstChild())
                    {
                        do
                        {
                            XPathNavigator childNode = childNodesNode.Clone();
                            // Only this node's children are searched for the next names, so
                            // display names need to be unique among siblings only. The navigator
                            // is cloned before each descent.
                            SaveMapping(childNode, context, fullContextPath, node.Children, namespaceManager, configuration, savedNodes);
                        } while (childNodesNode.MoveToNext());
                    }
                }
                XPathNavigator externalNodesNode = currentNode.SelectSingleNode("ct:externalNodes", namespaceManager);
                if (externalNodesNode != null && externalNodesNode.MoveToFirstChild())
                {
                    do
                    {
                        // Each external node is saved under this node's externals, matched by its
                        // display name.
                        SaveExternalNodes(externalNodesNode, node, configuration, savedNodes);
                    } while (externalNodesNode.MoveToNext());
                }
            }
        }

        private static void SaveChildren(Config configuration, ConfigContext currentContext, ConfigurationNode parentNode, IList<IStorageContainer> savedNodes)
        {
            // Containers a model added to the node's container (a VMS monitoring point's thresholds)
            // get nodes too, so they are saved, and listed, as children added in the tool.
            if (parentNode.StorageContainer != null)
            {
                // ToList finishes the filter before AddChildNode changes Children, which the
                // filter itself reads. Only containers that no child node already owns get a new
                // node.
                foreach (IStorageContainer container in parentNode.StorageContainer.ChildContainers.Where(c => parentNode.Children.All(n => n.StorageContainer != c)).ToList())
                {
                    parentNode.AddChildNode(new ConfigurationNode(parentNode.Identifier + "." + container.Identifier, container.Identifier, parentNode,
                        new ConfigurationNodeTag(container.Identifier, ConfigurationNodeTagType.Autonomous), false, parentNode.Notifier, false, parentNode.Products, container));
                }
            }
            foreach (var childNode in parentNode.Children)
            {
                {
                    // A read-only child is skipped together with its whole subtree.
                    if (!childNode.ReadOnly)
                    {
                        string configurationName = childNode.Tag.ToString();
                        // The child's context is looked up by its tag text under the current
                        // context. If it is missing, it is created, so nodes added in the tool get
                        // a context on their first save.
                        ConfigContext childContext = configuration.GetContextByName(configurationName, currentContext);
                        if (childContext == null)
                        {
                            childContext = configuration.AddContext(configurationName, currentContext, null);
                        }
                        SaveSingleContainer(childNode, childContext, configuration, true, savedNodes);
                        SaveChildren(configuration, childContext, childNode, savedNodes);
                        // Deletion comes after the container and its descendants are saved, so
                        // their parameters already carry a Delete change when the context is
                        // removed.
                        if (childNode.StorageContainer != null && childNode.StorageContainer.MarkedForDeletion)
                        {
                            configuration.DeleteContext(childContext);
                        }
                    }
                }
            }
        }

        private static void SaveExternalNodes(XPathNavigator currentNode, ConfigurationNode owner, Config configuration, IList<IStorageContainer> savedNodes)
        {
            if (currentNode != null)
            {
                string externalId = currentNode.GetAttribute("id", string.Empty);
                string displayName = currentNode.GetAttribute("name", string.Empty);
                string contextMapping = currentNode.GetAttribute("contextMapping", string.Empty);
                bool loadChildren = GetBooleanParameter(currentNode, "loadChildren", false);
                ConfigurationNodeTagType type = ConfigurationNodeTagType.Unknown;
                // External mappings are always resolved from the Config root, whatever the owner's
                // context is.
                ConfigContext context = LoadConfigContext(contextMapping, configuration.RootContext, configuration, out type);
                if (context != null)
                {
                    ConfigurationNode node = FindExternalNodeByDisplayName(owner, displayName);
                    if (node != null && !node.ReadOnly)
                    {
                        // addIfNotExists is false, so only parameters that already exist in the
                        // external context are updated.
                        SaveSingleContainer(node, context, configuration, false, savedNodes);
                        if (loadChildren)
                        {
                            // Children of an external node go through SaveChildren, which can
                            // still create contexts and add parameters.
                            SaveChildren(configuration, context, node, savedNodes);
                        }
                    }
                }
            }
        }

        #region Utility methods

        private static ConfigurationNode FindNodeByContextName(ICollection<ConfigurationNode> nodes, string name)
        {
            // Returns the first non-null node whose tag text equals the name, ignoring case, or
            // null if none does.
            return nodes.FirstOrDefault(candidate => candidate != null && string.Equals(candidate.Tag.ToString(), name, StringComparison.OrdinalIgnoreCase));
        }

        private static ConfigurationNode FindNodeByDisplayName(ICollection<ConfigurationNode> nodes, string name)
        {
            return nodes.FirstOrDefault(candidate => candidate != null && string.Equals(candidate.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static ConfigurationNode FindExternalNodeByDisplayName(ConfigurationNode ownerNode, string name)
        {
            // Searches only the owner's externals, not its children. A null owner gives null.
            return ownerNode == null ? null : ownerNode.Externals.FirstOrDefault(candidate => candidate != null && string.Equals(candidate.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void SaveSingleContainer(ConfigurationNode node, ConfigContext context, Config configuration, bool addIfNotExists, IList<IStorageContainer> savedNodes)
        {
            // Nothing happens without a node or a context, or when this container was already
            // written in the current save.
            if (node != null && context != null && !savedNodes.Contains(node.StorageContainer))
            {
                if (node.StorageContainer.MarkedForDeletion)
                {
                    // Only the Delete change is recorded here. Config is not touched, and the
                    // context itself is removed by SaveChildren.
                    foreach (IStorageParameter parameter in node.StorageContainer.Parameters)
                    {
                        parameter.Change = new StorageChange(null, null, StorageChangeType.Delete);
                    }
                }
                else
                {
                    foreach (IStorageParameter parameter in node.StorageContainer.Parameters)
                    {
                        // Each parameter is looked up by its identifier in this context only.
                        ConfigParam contextValue = configuration.GetParamByName(parameter.Identifier, context);
                        if (contextValue != null)
                        {
                            try
                            {
                                // The stored string is converted to the parameter's type before
                                // comparing. For example, a stored "2.5" becomes the double 2.5,
                                // and if the current value is also 2.5, nothing is written and
                                // Change is cleared.
                                object oldValue = Convert.ChangeType(contextValue.Value, parameter.Type, ENFormat.FrameworkCulture);
                                object newValue = parameter.Value;
                                // This is object Equals on the boxed values, so a converted value
                                // and a current value of different runtime types count as changed.
                                if (!oldValue.Equals(newValue))
                                {
                                    configuration.SetParamByName(parameter.Identifier, Convert.ToString(parameter.Value, ENFormat.FrameworkCulture), context);
                                    parameter.Change = new StorageChange(oldValue, newValue, StorageChangeType.Change);
                                }
                                else
                                {
                                    parameter.Change = null;
                                }
                            }
                            catch (InvalidCastException)
                            {
                                // When the stored text can't be cast to the parameter's type, the
                                // current value is written anyway, and the raw stored string is
                                // kept as the old value.
                                configuration.SetParamByName(parameter.Identifier, Convert.ToString(parameter.Value, ENFormat.FrameworkCulture), context);
                                parameter.Change = new StorageChange(contextValue.Value, parameter.Value.ToString(), StorageChangeType.Change);
                            }
                        }
                        else if (addIfNotExists)
                        {
                            // If the parameter is absent and adding is not allowed, it is not
                            // written and its Change is left as it was.
                            configuration.AddParam(parameter.Identifier, Convert.ToString(parameter.Value, ENFormat.FrameworkCulture), context, null);
                            parameter.Change = new StorageChange(null, parameter.Value, StorageChangeType.Add);
                        }
                    }
                }
                // Only containers that have parameters are recorded, so an empty container may be
                // visited again in the same save.
                if (node.StorageContainer.Parameters.Count > 0)
                {
                    savedNodes.Add(node.StorageContainer);
                }
            }
        }

        private static void LoadChildNodes(
            ConfigurationNodeFactory nodeFactory,
            Config configuration,
            string fullContextPath,
            ConfigContext currentContext,
            ConfigurationNode parent)
        {
            // Recurses through every descendant context in Config. For example, parent id "Main"
            // and path "Vessel" with a sub-context "Gps" give id "Main.Gps" and path "Vessel:Gps".
            // The new nodes are hidden and take the parent's notifier and products.
            var children = new ConfigContextCollection(configuration, currentContext);
            foreach (var childContext in children)
            {
                string childId = parent.Identifier + "." + childContext.Name;
                string childContextPath = fullContextPath + ":" + childContext.Name;
                var childNode = nodeFactory.CreateNode(childId, childContext.Name, childContextPath, childContext, parent, false, parent.Notifier, parent.Products, ConfigurationNodeTagType.Autonomous);
                parent.AddChildNode(childNode);
                LoadChildNodes(nodeFactory, configuration, childContextPath, childContext, childNode);
            }
        }

        private static ConfigurationNode LoadExternalNodes(XPathNavigator currentNode, ConfigurationNode parent, ConfigurationNodeFactory nodeFactory, Config configuration)
        {
            if (currentNode != null)
            {
                string externalId = currentNode.GetAttribute("id", string.Empty);
                string displayName = currentNode.GetAttribute("name", string.Empty);
                string contextMapping = currentNode.GetAttribute("contextMapping", string.Empty);
                bool loadChildren = GetBooleanParameter(currentNode, "loadChildren", false);
                bool notifier = GetBooleanParameter(currentNode, "notifier", false);
                string products = currentNode.GetAttribute("products", string.Empty);
                ConfigurationNodeTagType type = ConfigurationNodeTagType.Unknown;
                // If the external mapping equals the owner's own tag path, the external refers to
                // the owner itself and is built by the two-argument factory overload instead.
                string parentMapping = BuildContextMappingPath(parent);
                if (!string.Equals(parentMapping, contextMapping, StringComparison.Ordinal))
                {
                    // A mapping that can't be resolved falls through, and null is returned.
                    ConfigContext context = LoadConfigContext(contextMapping, configuration.RootContext, configuration, out type);
                    string fullContextPath = contextMapping;
                    if (context != null)
                    {
                        // External nodes are created without a parent. Their full path is the
                        // absolute mapping.
                        ConfigurationNode node = nodeFactory.CreateExternalNode(externalId, displayName, fullContextPath, context, null, notifier, CreateProductList(products), type);
                        if (loadChildren)
                        {
                            // Unlike LoadChildNodes, this adds only the direct sub-contexts, one
                            // level deep.
                            var children = new ConfigContextCollection(configuration, context);
                            foreach (var childContext in children)
                            {
                                string childId = externalId + "." + childContext.Name;
                                string childContextPath = fullContextPath + ":" + childContext.Name;
                                var childNode = nodeFactory.CreateExternalNode(childId, childContext.Name, childContextPath, childContext, node, notifier, node.Products, ConfigurationNodeTagType.Autonomous);
                                node.AddChildNode(childNode);
                            }
                        }
                        return node;
                    }
                }
                else
                {
                    return nodeFactory.CreateExternalNode(externalId, parent);
                }
            }
            return null;
        }

        private static string BuildContextMappingPath(ConfigurationNode node)
        {
            var pathBuilder = new StringBuilder();
            var parents = new Stack<string>();
            ConfigurationNode parent = node;
            do
            {
                // Tags are pushed from the node up to the root and popped from the root down. For
                // example, tags "Vessel", "Sensors" and "Gps" give "Vessel:Sensors:Gps".
                parents.Push(parent.Tag.ToString());
                parent = parent.Parent;
            } while (parent != null);
            do
            {
                if (pathBuilder.Length > 0)
                {
                    pathBuilder.Append(":");
                }
                pathBuilder.Append(parents.Pop());
            } while (parents.Count > 0);

            return pathBuilder.ToString();
        }

        private static ConfigContext LoadConfigContext(string configContextPath, ConfigContext parentContext, Config configuration, out ConfigurationNodeTagType type)
        {
            ConfigContext result = null;
            if (string.IsNullOrEmpty(configContextPath))
            {
                // An empty mapping reuses the parent's context, and its type is Derived.
                type = ConfigurationNodeTagType.Derived;
                result = parentContext;
            }
            else
            {
                // The first segment is letters, digits and dots, optionally followed by ":" and
                // the rest. For example, "Sensors:Gyro.1" gives identifier "Sensors" and rest
                // "Gyro.1". A trailing ":" or any other character fails the match, which gives
                // Unknown and null.
                Match match = Regex.Match(configContextPath, @"^(?<identifier>[a-zA-Z0-9\.]+)(?:\:(?<rest>[a-zA-Z0-9\.\:]+))?$");
                if (match.Success)
                {
                    result = configuration.GetContextByName(match.Groups["identifier"].Value, parentContext);
                    if (match.Groups["rest"].Length == 0)
                    {
                        type = ConfigurationNodeTagType.Autonomous;
                    }
                    else
                    {
                        // The rest is resolved under the context just found, so the type comes
                        // from the last segment. A fully resolved multi-segment path ends as
                        // Autonomous.
                        return LoadConfigContext(match.Groups["rest"].Value, result, configuration, out type);
                    }
                }
                else
                {
                    type = ConfigurationNodeTagType.Unknown;
                }
            }
            return result;
        }

        private static string BuildFullContextPath(string parentContextPath, string contextPath)
        {
            var pathBuilder = new StringBuilder();
            // Empty parts are skipped along with their separator. "A" and "B" give "A:B", "" and
            // "B" give "B", and "A" and "" give "A".
            if (!string.IsNullOrEmpty(parentContextPath))
            {
                pathBuilder.Append(parentContextPath);
            }
            if (!string.IsNullOrEmpty(contextPath))
            {
                if (pathBuilder.Length > 0)
                {
                    pathBuilder.Append(":");
                }
                pathBuilder.Append(contextPath);
            }
            return pathBuilder.ToString();
        }

        [Description("Gets a boolean attribute value from an XML node.")]
        public static bool GetBooleanParameter(XPathNavigator currentNode, string attributeName, bool defaultValue)
        {
            string attributeValue = currentNode.GetAttribute(attributeName, string.Empty);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                // bool.Parse accepts "true" or "false" in any case and throws on any other text.
                // Only a missing or empty attribute falls back to the default.
                return bool.Parse(attributeValue);
            }
            return defaultValue;
        }

        private static Point GetPointParameter(XPathNavigator currentNode, string attributeName, Point defaultValue)
        {
            Point result = defaultValue;
            string attributeValue = currentNode.GetAttribute(attributeName, string.Empty);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                // Group 1 is X and group 2 is Y. Only unsigned digits separated by exactly one
                // space match.
                Match pointMatch = Regex.Match(attributeValue, @"^(?<X>\d+) (?<Y>\d+)$");
                if (pointMatch.Success)
                {
                    result = new Point(int.Parse(pointMatch.Groups[1].Value, ENFormat.FrameworkCulture), int.Parse(pointMatch.Groups[2].Value, ENFormat.FrameworkCulture));
                }
            }
            return result;
        }

        private static TaltezoProduct[] CreateProductList(string products)
        {
            List<TaltezoProduct> productList = new List<TaltezoProduct>();
            // Entries are split on "," without trimming, and any entry parsed as Unknown is
            // dropped, so text with no recognized product gives an empty array.
            foreach (var productString in products.Split(','))
            {
                TaltezoProduct product = TaltezoProductUtils.Parse(productString);
                if (product != TaltezoProduct.Unknown)
                {
                    productList.Add(product);
                }
            }
            return productList.ToArray();
        }
        #endregion
    }
}
