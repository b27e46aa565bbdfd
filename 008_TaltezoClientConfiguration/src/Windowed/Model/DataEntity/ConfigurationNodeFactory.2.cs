/*
 * Builds ConfigurationNode objects for configuration contexts and caches one storage container per
 * full context path. Nodes for the same path therefore share one container, and its parameters are
 * read from the configuration only once per factory. The parameterless constructor uses
 * ConfigWrapper.Instance. CreateNode passes the caller's visibility with external set to false,
 * while CreateExternalNode forces it hidden and external. The self-reference overload wraps an
 * existing node. CreateEmptyNode makes a node with no parent, products or container and passes the
 * id in the tag position.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    public class ConfigurationNodeFactory
    {
        /// <summary>
        /// The cache belongs to this factory instance, so two factories reading the same path build
        /// separate containers.
        /// </summary>
        private Dictionary<string, ConfigurationStorageContainer> _storageContainers;
        private Config _configuration;

        public ConfigurationNodeFactory()
            : this(ConfigWrapper.Instance)
        {
        }

        public ConfigurationNodeFactory(Config configuration)
        {
            _storageContainers = new Dictionary<string, ConfigurationStorageContainer>();
            _configuration = configuration;
        }

        public ConfigurationNode CreateNode(string id, string name, string fullContextPath, ConfigContext currentContext, ConfigurationNode parent, bool visible, bool notifier, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            return Create(id, name, fullContextPath, currentContext, parent, visible, notifier, false, products, type);
        }

        public ConfigurationNode CreateExternalNode(string id, string name, string fullContextPath, ConfigContext currentContext, ConfigurationNode parent, bool notifier, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            return Create(id, name, fullContextPath, currentContext, parent, false, notifier, true, products, type);
        }

        public ConfigurationNode CreateExternalNode(string id, ConfigurationNode self)
        {
            return new ExternalSelfReferenceNode(id, self);
        }

        public ConfigurationNode CreateEmptyNode(string id, string name, bool visible, bool notifier)
        {
            return new ConfigurationNode(
                id,
                name,
                null,
                id,
                visible,
                notifier,
                false,
                null,
                null);
        }

        private ConfigurationNode Create(string id, string name, string fullContextPath, ConfigContext currentContext, ConfigurationNode parent, bool visible, bool notifier, bool external, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            ConfigurationStorageContainer container = null;

            // On a cache miss, a new container is built, attached under the parent's container if
            // a parent is given, filled with the context's parameters, and then cached.
            if (!_storageContainers.TryGetValue(fullContextPath, out container))
            {
                // Create configuration storage container
                container = new ConfigurationStorageContainer(currentContext.Name);
                if (parent != null)
                {
                    parent.StorageContainer.AddChildContainer(container);
                }

                ConfigParamCollection parameters = new ConfigParamCollection(_configuration, currentContext);
                foreach (ConfigParam configParam in parameters)
                {
                    IStorageParameter parameter = null;
                    // With meta info, the parameter gets a converted type, a description and a
                    // validator built from that meta info; without it, the parameter is created
                    // from name and value only, as the comment below notes.
                    if (configParam.MetaInfo != null)
                    {
                        Type type2 = ConfigGeneral.ConvertMetaInfoType(configParam.MetaInfo.TypeId);
                        IStorageParameterValidator validator = new ConfigurationParameterValidator(type2, configParam.MetaInfo);
                        parameter = new ConfigurationParameter(configParam.Name, type2, configParam.MetaInfo.Description, validator, configParam.Value);
                    }
                    else
                    {
                        // Meta info not found, we assume strings
                        parameter = new ConfigurationParameter(configParam.Name, configParam.Value);
                    }

                    container.AddParameter(parameter);
                }

                // The entry is added only after the container is filled; the key cannot already
                // exist because TryGetValue just missed it.
                _storageContainers.Add(fullContextPath, container);
            }
            else if (ShouldAddAsParent(container, parent))
            {
                // On a cache hit, the shared container is attached under the new parent only when
                // ShouldAddAsParent allows it.
                parent.StorageContainer.AddChildContainer(container);
            }

            // A new node is returned on every call, even on a cache hit, so several nodes can wrap
            // the same container.
            return new ConfigurationNode(
                id,
                name,
                parent,
                new ConfigurationNodeTag(currentContext.Name, type),
                visible,
                notifier,
                external,
                products,
                container);
        }

        /// <summary>
        /// Returns true only when the container has no parent yet, a parent node is given, and the
        /// parent's container is not this same object. For example, a container first created
        /// without a parent is attached when the path is later requested with parent P. A container
        /// whose Parent is already set is never moved, and a container is never added as its own
        /// child.
        /// </summary>
        private bool ShouldAddAsParent(IStorageContainer container, ConfigurationNode parent)
        {
            bool value = false;

            if (container.Parent == null && parent != null)
            {
                value = !ReferenceEquals(container, parent.StorageContainer);
            }

            return value;
        }
    }
}
