using System;

namespace Taltezo.Services.Conversion
{
  /// <summary>
  /// This is the different representations of time which will be used by functions in the utility.
  /// Internal representation will always be DateTime.Value
  /// 
  /// <param name="SystemTimeFormat">Using System.Globalization.CultureInfo.CurrentCulture</param>
  /// <param name="ISOTimeFormat">HH:mm:ss</param>
  /// <param name="USTimeFormat">hh:mm:ss tt</param> //am or pm
  /// </summary>
  public enum TimeFormat
  {
    /// <summary>
    /// SystemTimeFormat uses the current culture, so its output changes between machines.
    /// </summary>
    SystemTimeFormat,
    ISOTimeFormat,
    USTimeFormat
  }
}
