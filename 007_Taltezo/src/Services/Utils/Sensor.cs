/*
 * Each named sensor is a single bit, 0x01 to 0x20; Unknown is 0.
 */
namespace Taltezo.Services.Utils
{
	public enum Sensor : uint
	{
		Unknown			= 0x0000,
		MRU				= 0x0001,
		Setra470		= 0x0002,
		HygromerC94		= 0x0004,
		GillWindSensor	= 0x0008,
		Seapath			= 0x0010,
		IOModule		= 0x0020
	}
}
