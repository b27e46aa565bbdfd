/*
 * Keeps the latest byte buffer for each combination of source, sender, structure and instance ids,
 * and hands out each stored buffer once. AddData replaces any existing entry with a new unfetched
 * one. The GetUnfetchedDataCopy methods return copies of buffers not yet read and, by reading
 * them, mark them fetched, so a later call returns a key again only after AddData stores a new
 * buffer under it. Every dictionary access is done under a lock on the dictionary, and callers
 * reach the single shared store through Instance.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.Services.DataPool
{
    public class DataStore
    {
        protected DataStore()
        {
        }

        private static DataStore _instance;

        /// <summary>
        /// KeyComparer supplies equality and hashing from the four id fields, so two separately
        /// created Key objects with equal ids address the same entry. Key fields are public and
        /// mutable, so a key must not be changed after it is added or its entry can no longer be
        /// found.
        /// </summary>
        private Dictionary<Key, Data> _data = new Dictionary<Key, Data>(new KeyComparer());

        public void AddData(uint sourceId, ushort senderId, uint structureId, ushort instanceId, byte[] buffer)
        {

            Key key = new Key(sourceId, senderId, structureId, instanceId);
            Data data = new Data(buffer);

            // Storing a new Data object resets the fetched flag, so even an unchanged buffer is
            // reported again on the next fetch. Two AddData calls for one key before a fetch leave
            // only the second buffer.
            lock (_data)
            {
                if (_data.ContainsKey(key))
                {
                    _data[key] = data;
                }
                else
                {
                    _data.Add(key, data);
                }
            }
        }

        public Dictionary<Key, byte[]> GetUnfetchedDataCopy()
        {
            Dictionary<Key, byte[]> result = new Dictionary<Key, byte[]>();
            lock (_data)
            {
                foreach (Key key in _data.Keys)
                {
                    // Reading Buffer sets the fetched flag, so this test itself marks the entry
                    // fetched. An entry whose buffer is null is marked too, but it is not
                    // returned. Clone gives the caller its own array, apart from the stored one.
                    if (!_data[key].Fetched && (_data[key].Buffer != null))
                    {
                        result.Add(key, (byte[])_data[key].Buffer.Clone());
                    }
                }
            }
            return result;
        }

        public Dictionary<Key, byte[]> GetUnfetchedDataCopy(uint structureId)
        {
            Dictionary<Key, byte[]> result = new Dictionary<Key, byte[]>();
            lock (_data)
            {
                foreach (Key key in _data.Keys)
                {
                    // Entries of other structure ids are skipped before the Buffer getter is
                    // reached, so they stay unfetched for a later call.
                    if(key.StructureId == structureId)
                    {
                        if (!_data[key].Fetched && (_data[key].Buffer != null))
                        {
                            result.Add(key, (byte[])_data[key].Buffer.Clone());
                        }

                    }
                }
            }
            return result;
        }
        public void Clear()
        {
            lock (_data)
            {
                _data.Clear();
            }
        }

        /// <summary>
        /// Created on first access; the constructor is protected, so outside code reaches the store
        /// only through this property.
        /// </summary>
        public static DataStore Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataStore();
                }
                return _instance;
            }
        }

        #region Nested classes

        public class Key
        {
            public uint SourceId;
            public ushort SenderId;
            public uint StructureId;
            public ushort InstanceId;
            public Key()
            {
            }
            public Key(uint sourceId, ushort senderId, uint structureId, ushort instanceId)
            {
                this.SourceId = sourceId;
                this.SenderId = senderId;
                this.StructureId = structureId;
                this.InstanceId = instanceId;
            }
            public static bool operator == (Key x, Key y)
            {
                // Two null keys are equal, and a null key never equals a non-null one; otherwise
                // all four ids must match.
                if (object.ReferenceEquals(x, null) && object.ReferenceEquals(y, null))
                {
                    return true;
                }
                else if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
                {
                    return false;
                }
                else
                {
                    return (x.SourceId == y.SourceId) &&
                        (x.SenderId == y.SenderId) &&
                        (x.StructureId == y.StructureId) &&
                        (x.InstanceId == y.InstanceId);
                }
            }

            public static bool operator != (Key x, Key y)
            {
 	            return !(x == y);
            }

            public override bool Equals(object obj)
            {
                Key key = obj as Key;
                bool ret = (key != null) && (this == key);
                return ret;
            }

            public override int GetHashCode()
            {
                return this.SourceId.GetHashCode() ^ this.SenderId.GetHashCode() ^ this.StructureId.GetHashCode() ^ this.InstanceId.GetHashCode();
            }
        }

        private class KeyComparer : IEqualityComparer<Key>
        {
            #region IEqualityComparer<Key> Members

            public bool Equals(Key x, Key y)
            {
                return x == y;
            }

            public int GetHashCode(Key obj)
            {
                // The hash is the XOR of the four ids, so keys with swapped values collide: (1, 2,
                // 0, 0) and (2, 1, 0, 0) both hash to 3, and the dictionary then tells them apart
                // with Equals.
                return (int)obj.SourceId ^ obj.SenderId ^ (int)obj.StructureId ^ obj.InstanceId;

            }

            #endregion
        }

        /// <summary>
        /// Pairs a buffer with a flag recording whether the Buffer getter has been called; the flag
        /// only ever goes from false to true.
        /// </summary>
        private class Data
        {
            public Data(byte[] buffer)
            {
                this.buffer = buffer;
                fetched = false;
            }
            public byte[] Buffer
            {
                get
                {
                    fetched = true;
                    return this.buffer;
                }
            }
            public bool Fetched
            {
                get
                {
                    return this.fetched;
                }
            }
            private byte[] buffer;
            private bool fetched;
        }

        #endregion
    }
}
