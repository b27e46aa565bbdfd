/*
 * Declares an internal type with only an empty constructor and no state.
 */
namespace Taltezo.Services.MRU
{
	internal class MruSerialDataReceiver
	{
		public MruSerialDataReceiver()
		{
		}
	}
}
