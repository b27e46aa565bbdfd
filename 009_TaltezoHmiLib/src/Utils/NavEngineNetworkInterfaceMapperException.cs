using System;

namespace Taltezo.HmiLib.Utils
{
    /// <summary>
    /// Thrown by NavEngineInterfaceMapper when the interface lists can't be had from the NAV Engine.
    /// </summary>
    public class NavEngineNetworkInterfaceMapperException : Exception
    {
        public NavEngineNetworkInterfaceMapperException(string message) : base(message)
        {
        }
    }
}
