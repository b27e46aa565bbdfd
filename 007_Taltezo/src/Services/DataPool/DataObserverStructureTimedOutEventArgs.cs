/*
 * Event data holding one unsigned 32-bit structure identifier, fixed at construction and readable
 * only through StructureId.
 */
using System;

namespace Taltezo.Services.DataPool
{
    public class DataObserverStructureTimedOutEventArgs : EventArgs
    {
        readonly UInt32 _structureId;

        public DataObserverStructureTimedOutEventArgs(UInt32 structureId)
        {
            _structureId = structureId;
        }

        public UInt32 StructureId
        {
            get { return _structureId; }
        }
    }
}
