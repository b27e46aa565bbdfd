/*
 * Keeps one node of the configuration tree: its identity, display flags, supported products, a
 * storage container, and lists of child nodes, external nodes and panel specifications. The public
 * constructor fills every field and allocates all lists, and the lists then grow through the Add
 * methods. The protected constructor is for subclasses such as ExternalSelfReferenceNode, which
 * forward their data to another node. Almost every member is virtual so that such a subclass can
 * replace where the data comes from.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    using System.Collections.Generic;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.Services.Utils;

    public class ConfigurationNode
    {
        private string _identifier;
        private string _displayName;
        private ConfigurationNode _parent;
        private object _tag;
        private bool _visible;
        private bool _notifier;
        private bool _external;
        private IStorageContainer _storageContainer;
        private List<ConfigurationNode> _children;
        private List<ConfigurationNode> _externalNodes;
        private List<ConfigurationPanelSpecification> _panels;
        private List<TaltezoProduct> _products;

        /// <summary>
        /// The products array is copied into a new list, so later changes to the caller's array do
        /// not reach the node; a null array gives an empty list.
        /// </summary>
        public ConfigurationNode(string identifier, string displayName, ConfigurationNode parent, object tag, bool visible, bool notifier, bool external, TaltezoProduct[] products, IStorageContainer storageContainer)
        {
            _identifier = identifier;
            _displayName = displayName;
            _parent = parent;
            _tag = tag;
            _visible = visible;
            _notifier = notifier;
            _external = external;
            _products = new List<TaltezoProduct>();
            if (products != null)
            {
                _products.AddRange(products);
            }
            _storageContainer = storageContainer;
            _children = new List<ConfigurationNode>();
            _externalNodes = new List<ConfigurationNode>();
            _panels = new List<ConfigurationPanelSpecification>();
        }

        /// <summary>
        /// Only the products list is allocated here, and the child, external and panel lists stay
        /// null. A subclass using this constructor must override the collection properties and Add
        /// methods, because the base versions would dereference those null lists.
        /// </summary>
        protected ConfigurationNode()
        {
            _products = new List<TaltezoProduct>();
        }

        public virtual string Identifier
        {
            get { return _identifier; }
            protected set { _identifier = value; }
        }

        public virtual string DisplayName
        {
            get { return _displayName; }
        }

        public virtual ConfigurationNode Parent
        {
            get { return _parent; }
        }

        public virtual object Tag
        {
            get { return _tag; }
        }

        public virtual bool Visible
        {
            get { return _visible; }
        }

        public virtual bool ReadOnly
        {
            // Base nodes are never read-only; ExternalSelfReferenceNode overrides this to return
            // true.
            get { return false; }
        }

        public virtual bool Notifier
        {
            get { return _notifier; }
        }

        public virtual bool External
        {
            get { return _external; }
        }

        public virtual TaltezoProduct[] Products
        {
            // Each call builds a new array, so changing the returned array does not change the
            // node.
            get { return _products.ToArray(); }
        }

        public virtual ICollection<ConfigurationNode> Children
        {
            // The live list is returned, so adding through this collection skips any AddChildNode
            // override.
            get { return _children; }
        }

        public virtual ICollection<ConfigurationNode> Externals 
        {
          get { return _externalNodes;  }
        }

        public virtual ICollection<ConfigurationPanelSpecification> Panels
        {
            get { return _panels; }
        }

        /// <summary>
        /// The factory reads a parent's container through this property to attach child containers,
        /// so factory-built parents need a non-null value here.
        /// </summary>
        public virtual IStorageContainer StorageContainer
        {
            get { return _storageContainer; }
            set { _storageContainer = value; }
        }

        public virtual void AddChildNode(ConfigurationNode child)
        {
            _children.Add(child);
        }

        public virtual void AddExternalNode(ConfigurationNode externalNode)
        {
            _externalNodes.Add(externalNode);
        }

        public virtual void AddPanelSpecification(ConfigurationPanelSpecification panel)
        {
            _panels.Add(panel);
        }
    }
}
