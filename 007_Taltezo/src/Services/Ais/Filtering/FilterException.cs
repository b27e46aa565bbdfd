using System;

namespace Taltezo.Services.Ais.Filtering
{
    /// <summary>
    /// An exception thrown when a filter does not match.
    /// </summary>
    public class FilterException : Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception is kept.
        /// </summary>
        public FilterException(string message) : base(message) { }
    }
}
