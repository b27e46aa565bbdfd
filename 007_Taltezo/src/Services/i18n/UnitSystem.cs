/*
 * Unit system presets numbered from Metric 0; Unknown is last, 9.
 */
namespace Taltezo.Services.i18n
{
	public enum UnitSystem
	{
		Metric,
		Imperial,
		Nautical,
		Nautical_c,
		Metric_km,
		Imperial_mi,
		Nautical_ft,
		Nautical_m,
		Nautical_f,
		Unknown
	}
}
