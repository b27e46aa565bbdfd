using System;

namespace Taltezo.Services.Conversion
{
  /// <summary>
  /// This is the different representations of date which will be used by functions in the utility.
  /// Internal representation will always be seconds with the value DateTime.MinValue (00:00:00 01.01.001) as datum
  /// 
  /// <param name="SystemDate">Normal logging format yyyy-MM-dd HH:mm:ss</param>
  /// <param name="ISODate">Used by ISODateTimeFormatter</param>
  /// <param name="USDate">American date with 4 digit year example 08/26/2006</param>
  /// <param name="USShortDate">American date with 2 digit year example 08/26/06</param>
  /// <param name="LittleEndian">European time format, example dd.MM.yyyy i.e. 26.08.2006</param>
  /// <param name="LittleEndianShort">European date format with 2 digit year, dd.MM.yy i.e. 26.08.06</param>
  /// </summary>
  public enum DateFormat
  {
    /// <summary>
    /// The values are stored as configuration and follow declaration order, so new formats go at
    /// the end.
    /// </summary>
    SystemDate,
    ISODate,
    USDate,
    /// <summary>
    /// American date format mm/dd/yy i.e. 08/26/07
    /// </summary>
    USShortDate,
    /// <summary>
    /// European(dd.mm.yyyy) date format i.e 26.08.2007
    /// </summary>
    LittleEndian,
    /// <summary>
    /// European date format with 2 digit year. i.e. 26.08.07
    /// </summary>
    LittleEndianShort
  }
}
