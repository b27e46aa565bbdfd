/*
 * Converts distances held in metres to and from seven display units, and formats them with the
 * unit symbol. FormatDistance reads the configured short distance unit from
 * ENFormat.FrameworkCulture, converts through ToUnit and formats with a mask built from the digit
 * count. Unit gives the symbol for a unit. ToUnit, FromUnit and Unit each throw ArgumentException
 * on a unit outside their cases.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion {
  /// <summary>
  /// Distances are held in metres and shown in the user's configured short distance unit.
  /// </summary>
  public class Distance {
    public static string FormatDistance(double meters) {
      return FormatDistance(meters, 1);
    }

    public static string FormatDistance(double meters, int ndigits) {
      // The digit count gives the decimal places: 2 gives "#0.00", while 0 or a negative count
      // gives "#0", a whole number.
      string mask = ndigits > 0 ? "#0." + new string('0', ndigits) : "#0";
      // NaN is caught before conversion and formatted by Strings.FormatNaN with the same mask.
      if (Double.IsNaN(meters))
        return Strings.FormatNaN(mask);
      return ENFormat.DoubleToString(ToUnit(meters, ENFormat.FrameworkCulture.Units.ShortDistance), mask);
    }

    public static double ToUnit(double meters, DistanceUnit unit) {
      switch (unit) {
        case DistanceUnit.Meters: return meters;
        case DistanceUnit.Feet: return Units.M2ft(meters);
        case DistanceUnit.Cables: return Units.M2Cables(meters);
        case DistanceUnit.Fathoms: return Units.M2Fathoms(meters);
        case DistanceUnit.NauticalMiles: return Units.M2nm(meters);
        case DistanceUnit.Kilometers: return Units.M2km(meters);
        case DistanceUnit.Miles: return Units.M2mile(meters);
        default: throw new ArgumentException("Unknown unit system");
      }
    }

    /// <summary>
    /// Has the same seven cases as ToUnit, each calling the conversion back to metres.
    /// </summary>
    public static double FromUnit(double value, DistanceUnit unit) {
      switch (unit) {
        case DistanceUnit.Meters: return value;
        case DistanceUnit.Feet: return Units.Ft2m(value);
        case DistanceUnit.Cables: return Units.Cables2M(value);
        case DistanceUnit.Fathoms: return Units.Fathoms2M(value);
        case DistanceUnit.NauticalMiles: return Units.Nm2m(value);
        case DistanceUnit.Kilometers: return Units.Km2m(value);
        case DistanceUnit.Miles: return Units.Mile2m(value);
        default: throw new ArgumentException("Unknown unit system");
      }
    }

    /// <summary>
    /// Only feet, fathoms and miles count as imperial, so cables and nautical miles give false.
    /// </summary>
    public static bool IsImperial(DistanceUnit unit) {
      return unit == DistanceUnit.Feet || unit == DistanceUnit.Fathoms || unit == DistanceUnit.Miles;
    }

    /// <summary>
    /// The argument is ignored, and the symbol is that of the configured short distance unit.
    /// </summary>
    public static string Unit(double not_used) {
      return Unit(ENFormat.FrameworkCulture.Units.ShortDistance);
    }

    public static string Unit(DistanceUnit unit) {
      switch (unit) {
        case DistanceUnit.Meters: return "m";
        case DistanceUnit.Feet: return "ft";
        case DistanceUnit.Cables: return "cbl";
        case DistanceUnit.Fathoms: return "ftm";
        case DistanceUnit.NauticalMiles: return "NM";
        case DistanceUnit.Kilometers: return "km";
        case DistanceUnit.Miles: return "mi";
        default: throw new ArgumentException("Unknown unit system");
      }
    }
  }
}
