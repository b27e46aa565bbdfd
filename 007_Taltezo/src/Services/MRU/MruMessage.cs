/*
 * Holds one MRU message's type, serial, data length and its own fixed 1024-byte buffer.
 */
namespace Taltezo.Services.MRU
{
	public class MruMessage
	{
		public const uint MAX_MRU_DATA_SIZE = 1024;

		
		public int type;

		
		public int serial;

		
		public ushort dataLen;

		
		public byte[] data = new byte[MAX_MRU_DATA_SIZE];

		public MruMessage()
		{
		}
	}
}
