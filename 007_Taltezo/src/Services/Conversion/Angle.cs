using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion {
  /// <summary>
  /// Angles are held in radians and shown in the user's configured angle unit.
  /// </summary>
  public class Angle {
    public static string FormatAngle(double rad, int ndigits) {
      return FormatAngle(rad, ndigits > 0 ? "#0." + new string('0', ndigits) : "#0");
    }

    public static string FormatAngle(double rad, string format) {
      return FormatAngle(rad, format, ENFormat.FrameworkCulture.Units.Angle);
    }

    public static string FormatAngle(double rad, string format, AngleUnit unit) {
      if (Double.IsNaN(rad))
        return Strings.FormatNaN(format);
      return ENFormat.DoubleToString(unit == AngleUnit.Degrees ? Units.RadToDeg(rad) : rad, format);
    }

    /// <summary>
    /// A heading is shown between 0 and 360 degrees (0 and 2 pi radians).
    /// </summary>
    public static string FormatHeading(double rad) {
      return FormatHeading(rad, "000.0");
    }

    public static string FormatHeading(double rad, string format) {
      return FormatAngle(Double.IsNaN(rad) ? rad : Units.NormalizeHeading(rad), format);
    }

    /// <summary>
    /// Reads text in the configured angle unit and returns radians (NaN when unreadable).
    /// </summary>
    public static double ParseAngle(string text) {
      double val = ENFormat.StringToDouble(text);
      return ENFormat.FrameworkCulture.Units.Angle == AngleUnit.Degrees ? Units.DegToRad(val) : val;
    }

    public static double ParseAngle(string text, int ndigits) {
      return ParseAngle(ENFormat.DoubleToString(ENFormat.StringToDouble(text, ndigits)));
    }

    public static string Unit() {
      return ENFormat.FrameworkCulture.Units.Angle == AngleUnit.Degrees ? "°" : "rad";
    }

    /// <summary>
    /// The argument is ignored; the label depends only on the configured unit.
    /// </summary>
    public static string Unit(double not_used) {
      return Unit();
    }
  }
}
