/*
 * Implicit values run from Date 0 to DayAndTime 7 in declaration order.
 */
namespace Taltezo.Services.Utils
{
	public enum TimeTaggedFileFormat
	{
		Date,
		DateHour,
		DateHourMinute,
		DateAndTime,
		Day, DayHour, DayHourMinute, DayAndTime
	}
}
