/*
 * Distance units numbered in order from Meters 0; Unknown is last, 7.
 */
namespace Taltezo.Services.i18n
{
	public enum DistanceUnit
	{
		Meters,
		Feet,
		Cables,
		Fathoms,
		NauticalMiles,
		Kilometers,
		Miles,
		Unknown
	}
}
