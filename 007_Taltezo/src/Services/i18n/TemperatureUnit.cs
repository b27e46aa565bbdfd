/*
 * Temperature units: Celsius is 0 and the default, Fahrenheit is 1.
 */
namespace Taltezo.Services.i18n
{
	public enum TemperatureUnit
	{
		Celsius,
		Fahrenheit
	}
}
