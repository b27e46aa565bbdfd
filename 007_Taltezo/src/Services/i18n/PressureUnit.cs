/*
 * Pressure units numbered in declaration order, with MilliBar as default 0.
 */
namespace Taltezo.Services.i18n
{
	public enum PressureUnit
	{
		MilliBar,
		Bar,
		Pascal,
		HectoPascal
	}
}
