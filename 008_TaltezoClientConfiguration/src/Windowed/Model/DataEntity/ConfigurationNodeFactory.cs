/*
 * Builds configuration nodes and keeps one storage container per full context path, so nodes
 * created for the same path share one container. The first request for a path creates a container
 * named after the context, attaches it under the parent's container, and fills it with one
 * parameter per configuration parameter. A parameter is typed and validated when it has meta info,
 * and stored as a string otherwise. Later requests for that path reuse the cached container and
 * attach it to a parent only when ShouldAddAsParent allows it. The cache lasts as long as the
 * factory instance.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    using System;
    using System.Collections.Generic;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.Services.Configuration.Configlib;
    using Taltezo.Services.Utils;
    using Taltezo.HmiLib.VesselShape.Common.Utility;

    public class ConfigurationNodeFactory
    {
        private Dictionary<string, ConfigurationStorageContainer> _storageContainers;
        private Config _configuration;

        /// <summary>
        /// Uses the shared ConfigWrapper.Instance configuration.
        /// </summary>
        public ConfigurationNodeFactory()
            : this(ConfigWrapper.Instance)
        {
        }

        public ConfigurationNodeFactory(Config configuration)
        {
            _storageContainers = new Dictionary<string, ConfigurationStorageContainer>();
            _configuration = configuration;
        }

        public ConfigurationNode CreateNode(string id, string name, string fullContextPath, ConfigContext currentContext,
            ConfigurationNode parent, bool visible, bool notifier, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            return Create(id, name, fullContextPath, currentContext, parent, visible, notifier, false, products, type);
        }

        /// <summary>
        /// External nodes built here are always created with visible set to false.
        /// </summary>
        public ConfigurationNode CreateExternalNode(string id, string name, string fullContextPath, ConfigContext currentContext,
            ConfigurationNode parent, bool notifier, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            return Create(id, name, fullContextPath, currentContext, parent, false, notifier, true, products, type);
        }

        public ConfigurationNode CreateExternalNode(string id, ConfigurationNode self)
        {
            // Wraps an existing node without creating or caching any storage container.
            return new ExternalSelfReferenceNode(id, self);
        }

        public ConfigurationNode CreateEmptyNode(string id, string name, bool visible, bool notifier, TaltezoProduct[] products)
        {
            // The node has no parent and no container, and its tag is the id string itself.
            return new ConfigurationNode(id, name, null, id, visible, notifier, false, products, null);
        }

        private ConfigurationNode Create(string id, string name, string fullContextPath, ConfigContext currentContext,
            ConfigurationNode parent, bool visible, bool notifier, bool external, TaltezoProduct[] products, ConfigurationNodeTagType type)
        {
            ConfigurationStorageContainer container = null;
            // The full context path is the cache key, so a null path makes the dictionary lookup
            // throw ArgumentNullException.
            if (!_storageContainers.TryGetValue(fullContextPath, out container))
            {
                container = new ConfigurationStorageContainer(currentContext.Name);
                // When a parent is given it must already hold a container; a parent made by
                // CreateEmptyNode has none, and this call would throw.
                if (parent != null)
                {
                    parent.StorageContainer.AddChildContainer(container);
                }

                ConfigParamCollection parameters = new ConfigParamCollection(_configuration, currentContext);
                foreach (Taltezo.Services.Configuration.Configlib.ConfigParam parameter in parameters)
                {
                    IStorageParameter stgParam = null;

                    if (parameter.MetaInfo != null)
                    {
                        // With meta info, the parameter gets a converted type, a validator and a
                        // description; without it, the two-argument constructor stores the value
                        // as a string.
                        Type paramType = Taltezo.HmiLib.VesselShape.Common.Utility.ConfigGeneral.ConvertMetaInfoType(parameter.MetaInfo.TypeId);
                        IStorageParameterValidator validator = new ConfigurationParameterValidator(paramType, parameter.MetaInfo);
                        stgParam = new ConfigurationParameter(parameter.Name, paramType, parameter.MetaInfo.Description, validator, parameter.Value);
                    }
                    else
                    {
                        stgParam = new ConfigurationParameter(parameter.Name, parameter.Value);
                    }

                    container.AddParameter(stgParam);
                }
                // The container is cached only after it is filled, so later calls for this path
                // reuse the finished container.
                _storageContainers.Add(fullContextPath, container);
            }
            else if (ShouldAddAsParent(container, parent))
            {
                // Attaches a cached container to the new parent, for example a container first
                // created with no parent and later reached from a parent node.
                parent.StorageContainer.AddChildContainer(container);
            }

            // The tag pairs the context name with the node type.
            return new ConfigurationNode(id, name, parent, new ConfigurationNodeTag(currentContext.Name, type), visible, notifier, external, products, container);
        }

        /// <summary>
        /// Returns true only when a parent is given, the container has no parent yet, and the
        /// container is not the parent's own container. That last check keeps a container from
        /// being made its own child when a node is built under a node that shares its path.
        /// </summary>
        private bool ShouldAddAsParent(IStorageContainer container, ConfigurationNode parent)
        {
            bool added = false;
            if (container.Parent == null && parent != null)
            {
                added = !ReferenceEquals(container, parent.StorageContainer);
            }

            return added;
        }
    }
}
