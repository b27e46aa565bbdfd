using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    /// <summary>
    /// Used when there is a need to wrap a <see cref="ConfigurationNode"/> without
    /// changing the node itself in the tree structure.
    /// </summary>
    public class ExternalSelfReferenceNode : ConfigurationNode
    {
        /// <summary>
        /// Forwards reads to the wrapped node while staying hidden, external and read-only itself.
        /// </summary>
        private ConfigurationNode _self;

        /// <summary>
        /// Default Constructor for the class.
        /// </summary>
        /// <param name="identifier">Identifier of this wrapping node.</param>
        /// <param name="self">The wrapped node.</param>
        public ExternalSelfReferenceNode(string identifier, ConfigurationNode self)
        {
            // Only the identifier is its own; everything else comes from the wrapped node.
            Identifier = identifier;
            _self = self;
        }

        public override string DisplayName
        {
            get
            {
                return _self.DisplayName;
            }
        }

        public override ConfigurationNode Parent
        {
            get
            {
                return _self.Parent;
            }
        }

        public override object Tag
        {
            get
            {
                return _self.Tag;
            }
        }

        public override bool Visible
        {
            get
            {
                return false;
            }
        }

        public override bool External
        {
            get
            {
                return true;
            }
        }

        public override ICollection<ConfigurationNode> Children
        {
            get
            {
                // These are the wrapped node's live collections, so changes through them do reach
                // the wrapped node despite the add methods doing nothing.
                return _self.Children;
            }
        }

        public override ICollection<ConfigurationNode> Externals
        {
            get
            {
                return _self.Externals;
            }
        }

        public override ICollection<ConfigurationPanelSpecification> Panels
        {
            get
            {
                return _self.Panels;
            }
        }


        public override IStorageContainer StorageContainer
        {
            get
            {
                return _self.StorageContainer;
            }
            set
            {
                //This is not done because ExternalSelfReferenceNode should not be updated by UI.
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return true;
            }
        }

        public override void AddChildNode(ConfigurationNode child)
        {
            //Not done: tree is static for this type of node.
        }

        public override void AddExternalNode(ConfigurationNode externalNode)
        {
            //Not done: tree is static for this type of node.
        }

        public override void AddPanelSpecification(ConfigurationPanelSpecification panel)
        {
            //Not done: tree is static for this type of node.
        }
    }
}
