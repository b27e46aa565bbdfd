/*
 * Converts speeds between meters per second and the speed unit selected in
 * ENFormat.FrameworkCulture. ParseSpeed reads a culture-formatted number in the selected unit and
 * converts it to meters per second. FormatSpeed converts the other way and formats the result with
 * a digit mask, and Unit gives the abbreviation to show beside it. A unit that a switch does not
 * handle raises ArgumentException in all three methods.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion {
  public class Speed {
    public static double ParseSpeed(string candiate) {
      double val;

      // The number is read as entered in the selected unit; with Knots selected, "10" becomes
      // about 5.144 m/s.
      val = ENFormat.StringToDouble(candiate);
      switch (ENFormat.FrameworkCulture.Units.Speed) {
        case SpeedUnit.FeetPerSecond:
          return (Units.Ft2m(val));

        case SpeedUnit.MetersPerSecond:
          return (val);

        case SpeedUnit.Knots:
          return (Units.Knots2mps(val));

        case SpeedUnit.KilometersPerHour:
          return (Units.Kmph2mps(val));

        case SpeedUnit.MilesPerHour:
          return (Units.Mph2mps(val));

        default:
          throw new ArgumentException("Unknown unit system");
      }
    }

    public static string FormatSpeed(double meters_sec) {

      return (FormatSpeed(meters_sec, 1));
    }
    public static string FormatSpeed(double meters_sec, int ndigits) {
      string mask;

      // Mask example: ndigits 2 gives "#0.00", while 0 or a negative count gives "#0" with no
      // decimals.
      mask = "#0";
      if (ndigits > 0) {
         mask += ".";
         mask += new string('0', ndigits);
      }

      // NaN skips the unit conversion and is formatted by Strings.FormatNaN with the same mask.
      if (Double.IsNaN(meters_sec))
        return (Strings.FormatNaN(mask));

      switch (ENFormat.FrameworkCulture.Units.Speed) {
        case SpeedUnit.FeetPerSecond:
          return (ENFormat.DoubleToString(Units.M2ft(meters_sec), mask));

        case SpeedUnit.MetersPerSecond:
          return (ENFormat.DoubleToString(meters_sec, mask));

        case SpeedUnit.Knots:
          return (ENFormat.DoubleToString(Units.Mps2Knots(meters_sec), mask));

        case SpeedUnit.KilometersPerHour:
          return (ENFormat.DoubleToString(Units.Mps2kmph(meters_sec), mask));

        case SpeedUnit.MilesPerHour:
          return (ENFormat.DoubleToString(Units.Mps2mph(meters_sec), mask));

        default:
          throw new ArgumentException("Unknown unit system");
      }
    }

    /// <summary>
    /// The argument is ignored; the result depends only on the selected unit.
    /// </summary>
    public static string Unit(double not_used) {

      switch (ENFormat.FrameworkCulture.Units.Speed) {
        case SpeedUnit.FeetPerSecond:
          return ("ft/s");
        case SpeedUnit.Knots:
          return ("kn");
        case SpeedUnit.MetersPerSecond:
          return ("m/s");
        case SpeedUnit.KilometersPerHour:
          return ("km/h");
        case SpeedUnit.MilesPerHour:
          return ("mph");
        default:
          throw new ArgumentException("Unknown unit system");
      }
    }
  }
}
