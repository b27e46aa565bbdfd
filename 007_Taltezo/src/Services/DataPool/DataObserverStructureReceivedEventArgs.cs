/*
 * Carries one received data structure to event handlers: the sender, source, structure and
 * instance identifiers, plus the raw bytes and their size, all fixed at construction. Only Handled
 * can change afterwards, so a handler can mark the event as dealt with.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Taltezo.Services.DataPool;

namespace Taltezo.Services.DataPool
{
    public class DataObserverStructureReceivedEventArgs : EventArgs
    {
        private ushort _senderId;
        private uint _sourceId;
        private uint _structureId;
        private ushort _instanceId;
        private byte[] _buffer;
        /// <summary>
        /// Kept apart from the array's own length; the constructor stores both as given without
        /// comparing them.
        /// </summary>
        private uint _bufferSize;
        private bool _handled;

        public DataObserverStructureReceivedEventArgs(
            ushort senderId,
            uint sourceId,
            uint structureId,
            ushort instanceId,
            byte[] buffer,
            uint bufferSize)
        {
            _senderId = senderId;
            _sourceId = sourceId;
            _structureId = structureId;
            _instanceId = instanceId;
            // The array reference is stored, not copied, so later changes the caller makes to the
            // array show through Buffer.
            _buffer = buffer;
            _bufferSize = bufferSize;
        }

        public ushort SenderID { get { return _senderId; } }
        public uint SourceID { get { return _sourceId; } }
        public uint StructureID { get { return _structureId; } }
        public ushort InstanceID { get { return _instanceId; } }
        public byte[] Buffer { get { return _buffer; } }
        public uint BufferSize { get { return _bufferSize; } }
        /// <summary>
        /// Starts false and is set by handlers.
        /// </summary>
        public bool Handled
        {
            get { return _handled; }
            set { _handled = value; }
        }
    }
}
