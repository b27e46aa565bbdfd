/*
 * Sensor families as ints, with Mru as the default 0.
 */
namespace Taltezo.Services.Sensors
{
	public enum SensorType
	{
		Mru		= 0,
		Seapath	= 1
	}
}
