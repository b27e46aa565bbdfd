/*
 * Angular speed units per second or per minute; RadiansPerSecond is default.
 */
namespace Taltezo.Services.i18n
{
	public enum AngularSpeedUnit
	{
		RadiansPerSecond,
		DegreesPerSecond,
		RadiansPerMinute,
		DegreesPerMinute
	}
}
