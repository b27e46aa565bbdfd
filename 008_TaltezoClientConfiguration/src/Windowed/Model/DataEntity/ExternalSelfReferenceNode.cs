/*
 * Stands for another node under its own identifier, passing name, parent, tag, children,
 * externals, panels and container through to the wrapped node. It is always invisible, external
 * and read-only. Setting its container and calling its Add methods do nothing, so the wrapped node
 * cannot be changed through this alias.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    using System.Collections.Generic;
    using Taltezo.HmiLib.VesselShape.Model;

    public class ExternalSelfReferenceNode : ConfigurationNode
    {
        private ConfigurationNode _self;

        /// <summary>
        /// The protected base constructor leaves the own lists null, which the overrides below
        /// never touch. Products is not overridden and returns an empty array. A null self makes
        /// the forwarding getters throw.
        /// </summary>
        public ExternalSelfReferenceNode(string identifier, ConfigurationNode self)
        {
            Identifier = identifier;
            _self = self;
        }

        public override string DisplayName
        {
            get { return _self.DisplayName; }
        }

        public override ConfigurationNode Parent
        {
            get { return _self.Parent; }
        }

        public override object Tag
        {
            get { return _self.Tag; }
        }

        public override bool Visible
        {
            get { return false; }
        }

        public override bool External
        {
            get { return true; }
        }

        public override ICollection<ConfigurationNode> Children
        {
            get { return _self.Children; }
        }

        public override ICollection<ConfigurationNode> Externals
        {
            get { return _self.Externals; }
        }

        public override ICollection<ConfigurationPanelSpecification> Panels
        {
            get { return _self.Panels; }
        }

        public override IStorageContainer StorageContainer
        {
            get { return _self.StorageContainer; }
            // The assignment is ignored, so the container always stays the wrapped node's.
            set { }
        }

        public override bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Adds are dropped so that the wrapped node is not changed through the alias.
        /// </summary>
        public override void AddChildNode(ConfigurationNode child)
        {
        }

        public override void AddExternalNode(ConfigurationNode externalNode)
        {
        }

        public override void AddPanelSpecification(ConfigurationPanelSpecification panel)
        {
        }
    }
}
