using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using System.Linq;
using Taltezo.Services.Utils;
using System.Diagnostics.CodeAnalysis;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    /// <summary>
    /// The configuration tree component of the Windowed Client Configuration MVC.
    /// </summary>
    public class ConfigurationNode
    {
        /// <summary>
        /// Node in the configuration tree; links to parent, children, externals and panels, all
        /// held by reference.
        /// </summary>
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
        /// Standard constructor for the class. Initialises the node member-fields.
        /// </summary>
        /// <param name="identifier">
        /// Node identifier.
        /// </param>
        /// <param name="displayName">
        /// Textual name (display name) of tree node.
        /// </param>
        /// <param name="parent">
        /// Reference to the parent node.
        /// </param>
        /// <param name="tag">
        /// Optional payload attached to node.
        /// </param>
        /// <param name="visible">
        /// Whether node should be visible in tree or not.
        /// </param>
        /// <param name="notifier">
        /// Whether node has children requiring notification.
        /// </param>
        /// <param name="external">
        /// Whether node is located outside of structured tree.
        /// </param>
        /// <param name="products">
        /// Products associated with the node. May be <see langref="null" />.
        /// </param>
        /// <param name="storageContainer">
        /// Associated configuration model.
        /// </param>
        public ConfigurationNode(string identifier, string displayName, ConfigurationNode parent, object tag, bool visible, bool notifier, bool external, TaltezoProduct[] products, IStorageContainer storageContainer)
        {
            _identifier = identifier;
            _displayName = displayName;
            _parent = parent;
            _tag = tag;
            _visible = visible;
            _notifier = notifier;
            _external = external;
            // A null products array leaves an empty list, so Products never returns null.
            _products = new List<TaltezoProduct>();
            if (products != null)
            {
                _products.AddRange(products);
            }
            _storageContainer = storageContainer;
            // Lists are created here only; the protected constructor leaves them null, so
            // subclasses using it must override every member that touches them.
            _children = new List<ConfigurationNode>();
            _externalNodes = new List<ConfigurationNode>();
            _panels = new List<ConfigurationPanelSpecification>();
        }

        /// <summary>
        /// Protected constructor for the class. Used by inheritors when setting certain node
        /// fields cannot be assigned with information (i.e from nullary super-constructor).
        /// </summary>
        protected ConfigurationNode()
        {
        }


        /// <summary>
        /// Gets <see cref="ConfigurationNode"/> identifier.
        /// </summary>
        public virtual string Identifier
        {
            get
            {
                return _identifier;
            }
            protected set
            {
                _identifier = value;
            }
        }

        /// <summary>
        /// Gets <see cref="ConfigurationNode"/> display name.
        /// </summary>
        public virtual String DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        /// <summary>
        /// Gets <see cref="ConfigurationNode"/> parent node.
        /// </summary>
        public virtual ConfigurationNode Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Gets <see cref="ConfigurationNode"/> payload.
        /// </summary>
        public virtual Object Tag
        {
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether <see cref="ConfigurationNode"/> is visible in tree or is being used as parent only in the structure.
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return _visible;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether <see cref="ConfigurationNode"/> is read-only or can accept modifications .
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether <see cref="ConfigurationNode"/> has children requiring notification (for modifications).
        /// </summary>
        public virtual bool Notifier
        {
            get
            {
                return _notifier;
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether <see cref="ConfigurationNode"/> is located outside of structured tree.
        /// </summary>
        public virtual bool External
        {
            get
            {
                return _external;
            }
        }

        /// <summary>
        /// Gets the products associated with the <see cref="ConfigurationNode"/>.
        /// </summary>
        public virtual TaltezoProduct[] Products
        {
            get
            {
                // Returns a copy; changing the array does not change the node's products.
                return _products.ToArray();
            }
        }

        /// <summary>
        /// Gets a collection of all <see cref="ConfigurationNode"/> children.
        /// </summary>
        public virtual ICollection<ConfigurationNode> Children
        {
            get
            {
                // The live list is returned, so callers can add or remove children without
                // AddChildNode.
                return _children;
            }
        }

        /// <summary>
        /// Gets a collection of all <see cref="ConfigurationNode"/> external nodes.
        /// </summary>
        public virtual ICollection<ConfigurationNode> Externals
        {
            get
            {
                return _externalNodes;
            }
        }

        /// <summary>
        /// Gets a collection of all <see cref="ConfigurationNode"/> panels.
        /// </summary>
        public virtual ICollection<ConfigurationPanelSpecification> Panels
        {
            get
            {
                return _panels;
            }
        }

        /// <summary>
        /// Gets or sets <see cref="ConfigurationNode"/> storage model.
        /// </summary>
        public virtual IStorageContainer StorageContainer
        {
            get
            {
                return _storageContainer;
            }
            set
            {
                _storageContainer = value;
            }
        }

        /// <summary>
        /// Adds <see cref="ConfigurationNode"/> as child node.
        /// </summary>
        /// <param name="child"><see cref="ConfigurationNode"/> child.</param>
        public virtual void AddChildNode(ConfigurationNode child)
        {
            // No duplicate or null check; the same child may be added twice.
            _children.Add(child);
        }

        /// <summary>
        /// Adds <see cref="ConfigurationNode"/> as external node.
        /// </summary>
        /// <param name="externalNode"><see cref="ConfigurationNode"/> external node.</param>
        public virtual void AddExternalNode(ConfigurationNode externalNode)
        {
            _externalNodes.Add(externalNode);
        }

        /// <summary>
        /// Adds <see cref="ConfigurationNode"/> panel.
        /// </summary>
        /// <param name="panel"><see cref="ConfigurationNode"/> panel.</param>
        public virtual void AddPanelSpecification(ConfigurationPanelSpecification panel)
        {
            _panels.Add(panel);
        }
    }
}
