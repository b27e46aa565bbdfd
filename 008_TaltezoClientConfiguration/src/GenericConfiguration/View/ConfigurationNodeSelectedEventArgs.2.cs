/*
 * Event argument types for node selection and node add requests. Each carries a node id string,
 * and the add request also carries the type of node to add.
 */
using System;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.ClientConfiguration.Common;
using System.Windows.Forms;


namespace Taltezo.ClientConfiguration.GenericConfiguration.View
{
    public class ConfigurationNodeSelectedEventArgs : EventArgs
    {

        #region Constructors

        public ConfigurationNodeSelectedEventArgs(string id)
        {
            this.id = id;
        }

        #endregion

        #region Properties

        public string Id
        {
            get
            {
                return id;
            }
        }
        #endregion

        #region Fields
        private string id;
        #endregion
    }

    public class ConfigurationNodeAddRequestEventArgs : ConfigurationNodeSelectedEventArgs
    {

        #region Constructors

        /// <summary>
        /// The parent id is passed up as the base id, so on this type the inherited Id property
        /// returns the parent node's id, not the new node's id.
        /// </summary>
        public ConfigurationNodeAddRequestEventArgs(string parentId, string nodeType)
            : base(parentId)
        {
            this.nodeType = nodeType;
        }

        #endregion

        #region Properties

        public string NodeType
        {
            get
            {
                return nodeType;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Node type string exactly as given to the constructor; it is never checked here.
        /// </summary>
        private string nodeType;
        #endregion
    }
}
