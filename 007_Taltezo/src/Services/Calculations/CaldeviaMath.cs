/*
 * Collects numeric constants and thin static wrappers around Math and the Units conversions, under
 * C-style names such as fabs, atan2 and SQR. MOD, SIN2COS, ATANH, ATAN20 and SQR compute something
 * themselves. The other methods forward directly to Math or Units.
 */
using System;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Calculations {
  public class CaldeviaMath {

    public const double EPS = 0.00000000005;

    public const double SQRT_TOL = 0.000000000001;

    /// <summary>
    /// PI_4 and PI_2 use PI, which is declared below; the order of constant declarations within a
    /// class does not matter in C#.
    /// </summary>
    public const double PI_4 = (PI / 4.0);

    public const double PI_2 = (PI / 2.0);

    public const double PI = 3.14159265358979323846;

    public const double TWO_PI = 6.28318530717958647693;

    public const int MAX_LOOPS = 5;

    public static double MOD(double y, double x) {
      // This is a floored modulo, so the result takes the sign of x, unlike the % operator.
      // Example: MOD(-1, 2π) = -1 - 2π·floor(-0.159) = 2π - 1 ≈ 5.283, while -1 % 2π is -1.
      return (y - x * Math.Floor((y) / x));
    }

    public static double SIN2COS(double c) {
      // Gives sqrt(1 - c²), which turns a sine into a cosine or the reverse. The result is NaN
      // when |c| > 1.
      return (Math.Sqrt(1.0 - Math.Pow(c, 2.0)));
    }

    /** 
     	 *	Calculate inverse hyperbolic tangent for y 
     	 */
    public static double ATANH(double y) {
      // Defined for |y| < 1; y = 1 divides by zero and yields infinity. Example: ATANH(0.5) =
      // 0.5·ln 3 ≈ 0.549.
      return 0.5 * Math.Log((1.0 + y) / (1.0 - y));
    }

    public static double atan2(double y, double x) {
      return (Math.Atan2(y, x));
    }

    /**
     * Fake double float version of C++ atan2()
     */
    public static double ATAN20(double y, double x) {
      // When both arguments are zero, including negative zeros, the result is 0, whereas
      // Math.Atan2 gives ±π when x is -0.0.
      if (y == 0 && x == 0)
        return 0.0;
      return (Math.Atan2(y, x));
    }


    public static double RAD2M(double x) {
      return (Units.Rad2m(x));
    }

    public static double M2RAD(double x) {
      return (Units.M2Rad(x));
    }

    public static double RAD2NM(double x) {
      return (Units.RadToNmi(x));
    }

    public static double NM2RAD(double x) {
      return (Units.NmiToRad(x));
    }

    public static double SQR(double val) {
      return (val * val);
    }

    public static double fabs(double x) {
      return (Math.Abs(x));
    }

    public static double MAX(double x, double y) {
      return (Math.Max(x, y));
    }

    public static double cos(double d) {
      return Math.Cos(d);
    }


    public static double sin(double d) {
      return (Math.Sin(d));
    }

    public static double sqrt(double x) {
      return (Math.Sqrt(x));
    }

    public static double pow(double x, double y) {
      return (Math.Pow(x, y));
    }

    public static double asin(double d) {
      return (Math.Asin(d));
    }

    public static double acos(double d) {
      return (Math.Acos(d));
    }

    public static double tan(double d) {
      return (Math.Tan(d));
    }

    public static double atan(double d) {
      return (Math.Atan(d));
    }

    public static double log(double d) {
      return (Math.Log(d));
    }

    public static double exp(double d) {
      return (Math.Exp(d));
    }

  }
}
