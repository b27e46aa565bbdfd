/*
 * Converts temperatures between Celsius, the stored unit, and the unit chosen in
 * ENFormat.FrameworkCulture.Units. Each method switches on that setting and throws
 * ArgumentException for any unit other than Celsius or Fahrenheit.
 */
using System;
using Taltezo.Services.i18n;
using Taltezo.Services.Calculations;

namespace Taltezo.Services.Conversion
{
    public static class Temperature
    {
        public static double ParseTemperature(string candiate)
        {
            // Parsing uses ENFormat.NumberFormat rather than the current culture; a null or
            // non-numeric string makes Double.Parse throw before the unit is checked.
            double value = Double.Parse(candiate, ENFormat.NumberFormat);
            switch (ENFormat.FrameworkCulture.Units.Temperature)
            {
                case TemperatureUnit.Celsius:
                    return value;
                case TemperatureUnit.Fahrenheit:
                    return Units.FahrenheitToCelsius(value);
                default:
                    throw new ArgumentException("Unknown unit system");
            }
        }

        /// <summary>
        /// Convert temperature to users unit
        /// </summary>
        /// <param name="celsius">The temperature in celsius</param>
        /// <returns>The temperature in the users unit</returns>
        public static string FormatTemperature(double celsius)
        {
            // NaN is shown as a placeholder instead of a number, and the unit setting is not
            // consulted.
            if (Double.IsNaN(celsius)) return "---";
            switch (ENFormat.FrameworkCulture.Units.Temperature)
            {
                case TemperatureUnit.Celsius:
                    // Both units are formatted with the same one-decimal pattern.
                    return ENFormat.DoubleToString(celsius, "#0.0");
                case TemperatureUnit.Fahrenheit:
                    return ENFormat.DoubleToString(Units.CelsiusToFahrenheit(celsius), "#0.0");
                default:
                    throw new ArgumentException("Unknown unit system");
            }
        }
        /// <summary>
        /// Get the users unit for temperatures
        /// </summary>
        /// <param name="celsius">Not used</param>
        /// <returns>The unit string</returns>
        public static string Unit(double celsius)
        {
            // The argument is ignored; only the configured unit decides the symbol.
            switch (ENFormat.FrameworkCulture.Units.Temperature)
            {
                case TemperatureUnit.Celsius:
                    return "°C";
                case TemperatureUnit.Fahrenheit:
                    return "°F";
                default:
                    throw new ArgumentException("Unknown unit system");
            }
        }
    }
}
