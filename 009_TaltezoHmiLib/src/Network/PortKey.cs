using System;

namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// A key serves the purpose of providing a general flexible way to handle ports of all kinds
    /// </summary>
    public abstract class PortKey : IEquatable<PortKey>
    {
        /// <summary>
        /// Checks whether two keys are the same
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PortKey other)
        {
            // Forwards to the subclass override of Equals(object), so typed and untyped
            // comparisons give the same answer.
            return this.Equals((object)other);
        }
    }
}
