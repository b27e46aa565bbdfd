namespace Taltezo.Services.AppFramework
{
    using System;

    /// <summary>
    /// This class is used for exceptions thrown in the context of the framework
    /// </summary>
    public class CaldeviaApplicationException : Exception
    {
        /// <summary>
        /// Construct an exception
        /// </summary>
        /// <param name="msg">
        /// The error message for this exception
        /// </param>
        public CaldeviaApplicationException(string msg) : base(msg)
        {
        }
    }
}
