/*
 * Speed units numbered in order; MetersPerSecond is the default 0.
 */
namespace Taltezo.Services.i18n
{
	public enum SpeedUnit
	{
		MetersPerSecond,
		FeetPerSecond,
		Knots,
		KilometersPerHour,
		MilesPerHour
	}
}
