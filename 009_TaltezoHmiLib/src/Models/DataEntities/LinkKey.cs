/*
 * A value key pairing a radio link type with an interface id; two keys are equal exactly when both
 * parts match.
 */
using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Identifies a radio link: its type and the engine's interface id for it.
    /// </summary>
    public struct LinkKey : IEquatable<LinkKey>
    {
        public LinkKey(RadioLinkType type, int interfaceId)
            : this()
        {
            Type = type;
            InterfaceID = interfaceId;
        }

        public RadioLinkType Type { get; private set; }

        public int InterfaceID { get; private set; }

        /// <summary>
        /// No link: Unknown type and interface id -1.
        /// </summary>
        public static LinkKey Empty
        {
            get { return new LinkKey(RadioLinkType.Unknown, -1); }
        }

        public static bool IsValid(LinkKey key)
        {
            // Both parts must be set. Empty fails on both counts, and a known type with id -1
            // still fails.
            return key.Type != RadioLinkType.Unknown && key.InterfaceID >= 0;
        }

        public bool Equals(LinkKey other)
        {
            return Type == other.Type && InterfaceID == other.InterfaceID;
        }

        public override bool Equals(object obj)
        {
            return obj is LinkKey && Equals((LinkKey)obj);
        }

        public override int GetHashCode()
        {
            // The type goes into the high bits and the id is XORed in. For example, a type value
            // of 2 with id 5 gives (2 << 24) ^ 5 = 33554437.
            return ((int)Type << 24) ^ InterfaceID;
        }

        public override string ToString()
        {
            return Type + " " + InterfaceID;
        }
    }
}
