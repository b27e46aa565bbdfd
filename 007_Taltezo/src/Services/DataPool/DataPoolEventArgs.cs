/*
 * Event arguments that carry four identifiers. They are set once in the constructor and can then
 * only be read through properties.
 */
using System;

namespace Taltezo.Services.DataPool
{
    public class DataPoolEventArgs : EventArgs
    {
        #region #### Private data ####

        private uint structure;
        private ushort sender;
        private uint source;
        private ushort instance;

        #endregion

        #region #### Constructors ####

        /// <summary>
        /// Arguments come in the order sender, source, structure, instance, which differs from the
        /// order of the fields. Swapping the two uint or the two ushort values would still compile.
        /// </summary>
        public DataPoolEventArgs(ushort send_id, uint source_id, uint struct_id, ushort instance_id)
        {
            sender = send_id;
            source = source_id;
            structure = struct_id;
            instance = instance_id;
        }

        #endregion

        #region #### Event properties ####

        public uint StructureID
        {
            get { return structure; }
        }
 
        public ushort SenderID
        {
            get { return sender; }
        }

        public uint SourceID
        {
            get { return source; }
        }

        public ushort InstanceID
        {
            get { return instance; }
        }

        #endregion
    }
}
