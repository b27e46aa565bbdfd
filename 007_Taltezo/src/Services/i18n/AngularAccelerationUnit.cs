/*
 * Angular acceleration units; RadiansPerSquareSecond is 0, the default value.
 */
namespace Taltezo.Services.i18n
{
	public enum AngularAccelerationUnit
	{
		RadiansPerSquareSecond,
		DegreesPerSquareSecond
	}
}
