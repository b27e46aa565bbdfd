using System.IO;
using System.Windows.Forms;


namespace Taltezo.HmiLib.VesselShape.Common
{
	/// <summary>
	/// A MemorySource is an IExternalSource that is read from and written to memory.
	/// Use this class to pass a textfile or image through commnad-dispatcher.	
	/// </summary>
	public class MemorySource : IExternalSource
	{
        private byte[] _byteBuffer;
        private readonly bool _binary;

        /// <summary>
		/// Creates a memory source from a stream
		/// </summary>
		public MemorySource(System.IO.Stream stream, bool binary)
		{
            _byteBuffer = new byte[stream.Length];
            // Reads once and assumes the stream returns all of its Length; the stream must support
            // Length.
            stream.Read(_byteBuffer, 0, (int)stream.Length);

            _binary = binary;
		}

		public Stream Stream
		{
            // Each read gives a new stream at position 0 over the same buffer.
            get { return new MemoryStream(_byteBuffer); }
		}

		public bool Binary { get { return _binary; } }

		public bool Serialize(Stream stream)
		{
			if (stream != null && stream.CanWrite && _byteBuffer != null)
			{
				try
				{
					// Only IOException is turned into false; other exceptions reach the caller.
					stream.Write(_byteBuffer, 0, _byteBuffer.Length);
				}
				catch (IOException)
				{
					return false;
				}
				return true;
			}
			return false;
		}
	}
}
