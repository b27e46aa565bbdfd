using System.IO;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Represents data from an external source
    /// </summary>
    public interface IExternalSource
    {
        /// <summary>
        /// Gets the underlying stream representing the data
        /// </summary>
        /// 
        /// <remarks>
        /// If stream is null, serialize method can be used to attempt to
        /// download the actual stream
        /// </remarks>
        Stream Stream { get; }

        /// <summary>
        /// Gets whether the stream is binary
        /// </summary>
        bool Binary { get; }

        /// <summary>
        /// Attempt to serialize the stream object locally
        /// </summary>
        /// <returns>true if successful</returns>
        bool Serialize(Stream stream);
    }
}
