using System;

namespace Taltezo.Services.Configuration.Configlib
{
    /// <summary>
    /// The native configuration library refused a change.
    /// </summary>
    public class ConfigException : Exception
    {
        public ConfigException() : base("The configuration library refused the change") { }
    }
}
