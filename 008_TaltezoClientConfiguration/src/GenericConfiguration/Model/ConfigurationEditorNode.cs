/*
 * Represents one node of a configuration editor tree, holding an id, display name, optional tag,
 * resource id and configuration object, plus ordered lists of child nodes and operations. Both
 * lists are created empty in the constructor. The add methods ignore null, and AddChildNode also
 * ignores a child that is already present, so each child appears at most once. Both array
 * properties build a new array from the list on every read, so callers can iterate it while the
 * node changes, but editing that array leaves the node untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    public class ConfigurationEditorNode : IConfigurationEditorNode
    {
        private string id;
        private string displayName;
        private string tag;
        private string resourceId;
        private ConfigurationObject.ConfigurationObject configurationObject;
        private List<IConfigurationEditorNode> children;
        private List<IConfigurationOperation> operations;

        public ConfigurationEditorNode(string id, string displayName, string resourceId, ConfigurationObject.ConfigurationObject configurationObject)
        {
            this.id = id;
            this.displayName = displayName;
            this.resourceId = resourceId;
            this.configurationObject = configurationObject;

            children = new List<IConfigurationEditorNode>();
            operations = new List<IConfigurationOperation>();
        }

        /// <summary>
        /// Runs the four-argument constructor first and then sets the tag; a node built with the
        /// four-argument constructor keeps a null tag until the Tag setter is used.
        /// </summary>
        public ConfigurationEditorNode(string id, string displayName, string tag, string resourceId, ConfigurationObject.ConfigurationObject configurationObject)
            : this(id, displayName, resourceId, configurationObject)
        {
            this.tag = tag;
        }

        public void AddOperation(IConfigurationOperation configurationOperation)
        {
            // A null operation is dropped silently; unlike children, the same operation can be
            // added more than once.
            if (configurationOperation != null)
            {
                operations.Add(configurationOperation);
            }
        }

        #region IConfigurationEditorNode Members

        public string Id
        {
            get
            {
                return id;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public string ResourceId
        {
            get
            {
                return resourceId;
            }
        }

        public IConfigurationEditorNode[] ChildConfigurationEditorNodes
        {
            get
            {
                return children.ToArray();
            }
        }

        public void AddChildNode(IConfigurationEditorNode childNode)
        {
            // Contains relies on the node type's Equals, so the same node instance added twice is
            // kept only once and keeps its first position.
            if (childNode != null && !children.Contains(childNode))
            {
                children.Add(childNode);
            }
        }

        public void RemoveChildNode(IConfigurationEditorNode childNode)
        {
            // Removing null or a node that is not in the list leaves the list unchanged.
            if (childNode != null && children.Contains(childNode))
            {
                children.Remove(childNode);
            }
        }

        public void ClearChildren()
        {
            children.Clear();
        }

        public IConfigurationObject ConfigurationObject
        {
            get
            {
                return configurationObject;
            }
            set
            {
                // The cast to the concrete ConfigurationObject class throws InvalidCastException
                // for any other IConfigurationObject implementation; null passes through and
                // clears the object.
                configurationObject = (ConfigurationObject.ConfigurationObject)value;
            }
        }

        public IConfigurationOperation[] ConfigurationOperations
        {
            get
            {
                return operations.ToArray();
            }
        }

        #endregion
    }
}
