using System;
using System.Collections.Generic;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using SensorVariableMapper = Taltezo.Services.Sensors.SensorVariableMapper;

namespace Taltezo.ClientConfiguration.Common
{
	/// <summary>
	/// Helper class when converting between internal types and their text representations.
	/// </summary>
	public static class Converter
	{
		/// <summary>
		/// Convert a value to a string suitable for viewing on the screen.
		/// </summary>
		public static string ConvertMeasurementForView(ISensorVariable source, StatisticType statistic, double value)
		{
			// A null source gives an empty string rather than an exception.
			var returnValue = string.Empty;

			if (source != null)
			{
				// Period statistics are plain seconds, so the variable's own unit is ignored.
				if (statistic == StatisticType.AveragePeriod || statistic == StatisticType.Period)
				{
					returnValue = ENFormat.DoubleToString(value, "0.0");
				}
				else
				{
					// Radian-based units go through Angle formatting with one decimal, and all
					// other units are shown with two decimals.
					switch (source.DefaultUnit)
					{
						case SensorUnit.Radian:
							returnValue = Angle.FormatAngle(value, 1);
							break;
						case SensorUnit.RadiansPerSecond:
							returnValue = Angle.FormatAngle(value, 1);
							break;
						case SensorUnit.RadiansPerSecondSquared:
							returnValue = Angle.FormatAngle(value, 1);
							break;
						default:
							returnValue = ENFormat.DoubleToString(value, "0.00");
							break;
					}
				}
			}

			return returnValue;
		}

		public static bool NeedsConversion(ISensorVariable previousType, ISensorVariable newType)
		{
			// Both sides are treated as real-time, so only the unit families decide the result.
			return NeedsConversion(previousType, StatisticType.RealTime, newType, StatisticType.RealTime);
		}

		public static bool NeedsConversion(ISensorVariable previousType, StatisticType previousStatisticType, ISensorVariable newType, StatisticType newStatisticType)
		{
			if (previousType != null && newType != null)
			{
				switch (previousType.DefaultUnit)
				{
					case SensorUnit.Deg:
					case SensorUnit.DegreesPerSecond:
					case SensorUnit.DegreesPerSecondSquared:
						// A degree-based previous type leaves the switch and reaches the final
						// return false, whatever the new type is.
						break;
					case SensorUnit.Radian:
					case SensorUnit.RadiansPerSecond:
					case SensorUnit.RadiansPerSecondSquared:
						switch (newType.DefaultUnit)
						{
							case SensorUnit.Radian:
							case SensorUnit.RadiansPerSecond:
							case SensorUnit.RadiansPerSecondSquared:
								// Within the same radian family a conversion is needed only when
								// exactly one side is a period statistic. For example, Radian
								// RealTime to RadiansPerSecond Period gives true, while RealTime
								// to RealTime gives false.
								return IsVariableIndependentStatisticType(previousStatisticType) ^ IsVariableIndependentStatisticType(newStatisticType);
							default:
								// Moving to a different unit family needs a conversion unless both
								// sides are period statistics, since those are shown in seconds
								// either way.
								return !IsVariableIndependentStatisticType(previousStatisticType) || !IsVariableIndependentStatisticType(newStatisticType);
						}
					case SensorUnit.Length:
					case SensorUnit.Speed:
					case SensorUnit.Acceleration:
						switch (newType.DefaultUnit)
						{
							case SensorUnit.Length:
							case SensorUnit.Speed:
							case SensorUnit.Acceleration:
								return IsVariableIndependentStatisticType(previousStatisticType) ^ IsVariableIndependentStatisticType(newStatisticType);
							default:
								return !IsVariableIndependentStatisticType(previousStatisticType) || !IsVariableIndependentStatisticType(newStatisticType);
						}
					case SensorUnit.Temperature:
						if (newType.DefaultUnit == SensorUnit.Temperature)
						{
							return IsVariableIndependentStatisticType(previousStatisticType) ^ IsVariableIndependentStatisticType(newStatisticType);
						}
						// Leaving Temperature for any other unit follows the same rule as a change
						// of family: false only when both statistics are period types.
						return !IsVariableIndependentStatisticType(previousStatisticType) || !IsVariableIndependentStatisticType(newStatisticType);
				}
			}
			// Null types, and previous units not listed above, never report a need for conversion.
			return false;
		}

		/// <summary>
		/// Parse user input values.
		/// </summary>
		public static double ParseUserInput(ISensorVariable type, StatisticType statistic, string value)
		{
			// NaN is the result for null or empty text or a null type, so callers must test with
			// double.IsNaN.
			var returnValue = double.NaN;

			if (!string.IsNullOrEmpty(value) && type != null)
			{
				// This matches ConvertMeasurementForView, where period statistics are read as
				// plain numbers.
				if (statistic == StatisticType.AveragePeriod || statistic == StatisticType.Period)
				{
					returnValue = ENFormat.StringToDouble(value);
				}
				else
				{
					switch (type.DefaultUnit)
					{
						case SensorUnit.Radian:
							returnValue = Angle.ParseAngle(value);
							break;
						case SensorUnit.RadiansPerSecond:
							returnValue = AngularSpeed.ParseSpeed(value);
							break;
						case SensorUnit.RadiansPerSecondSquared:
							returnValue = AngularAcceleration.ParseAcceleration(value);
							break;
						default:
							returnValue = ENFormat.StringToDouble(value);
							break;
					}
				}
			}

			return returnValue;
		}

		private static SensorUnit ConvertToMru5Unit(string unit)
		{
			var returnValue = SensorUnit.Undef;
			// unit must not be null. Matching ignores case, so "[Deg C]" maps to Temperature.
			switch (unit.ToLowerInvariant())
			{
				case "[rad]":
					returnValue = SensorUnit.Radian;
					break;
				case "[rad/s]":
					returnValue = SensorUnit.RadiansPerSecond;
					break;
				case "[rad/s2]":
					returnValue = SensorUnit.RadiansPerSecondSquared;
					break;
				case "[m]":
					returnValue = SensorUnit.Length;
					break;
				case "[m/s]":
					returnValue = SensorUnit.Speed;
					break;
				case "[m/s2]":
					returnValue = SensorUnit.Acceleration;
					break;
				case "[deg c]":
					returnValue = SensorUnit.Temperature;
					break;
				// Any text that is not listed maps to Undef.
				default:
					returnValue = SensorUnit.Undef;
					break;
			}
			return returnValue;
		}
		/// <summary>
		/// Get the unit string corresponding to the MRU data source type.
		/// </summary>
		/// <param name="source">The source to get unit string for.</param>
		/// <param name="statistic">The statistic type.</param>
		/// <param name="value">The value.</param>
		/// <returns>Unit string (Ex. "m/s", "deg/s").</returns>
		public static string GetUnitStringForView(ISensorVariable source, StatisticType statistic, double value)
		{
			return GetUnitStringForView(source, statistic, value, false);
		}

		/// <summary>
		/// Get the unit string corresponding to the MRU data source type.
		/// </summary>
		/// <param name="source">The source to get unit string for.</param>
		/// <param name="statistic">The statistic type.</param>
		/// <param name="value">The value.</param>
		/// <param name="forceSI">Get Unit as SI regardless of deg/deg/s for Euler or rad/rad/s for motion type.</param>
		/// <returns>Unit string (Ex. "m/s", "deg/s").</returns>
		public static string GetUnitStringForView(ISensorVariable source, StatisticType statistic, double value, bool forceSI)
		{
			// source must not be null, because unlike the formatting method there is no null check
			// here.
			var unit = source.DefaultUnit;

			// Period statistics always get seconds, and forceSI is ignored for them.
			if (statistic == StatisticType.AveragePeriod || statistic == StatisticType.Period)
			{
				unit = SensorUnit.Second;
			}
			else 
			{
				// By default radian units are shown as their degree counterparts, while forceSI
				// maps degree units back to radians. Other units pass through unchanged.
				if (forceSI == false)
				{
					switch (source.DefaultUnit)
					{
						case SensorUnit.Radian:
							unit = SensorUnit.Deg;
							break;
						case SensorUnit.RadiansPerSecond:
							unit = SensorUnit.DegreesPerSecond;
							break;
						case SensorUnit.RadiansPerSecondSquared:
							unit = SensorUnit.DegreesPerSecondSquared;
							break;
					}
				}
				else
				{
					switch (source.DefaultUnit)
					{
						case SensorUnit.Deg:
							unit = SensorUnit.Radian;
							break;
						case SensorUnit.DegreesPerSecond:
							unit = SensorUnit.RadiansPerSecond;
							break;
						case SensorUnit.DegreesPerSecondSquared:
							unit = SensorUnit.RadiansPerSecondSquared;
							break;
					}
				}
			}

			return Mru5pLookup.GetUnitText(unit);
		}

		/// <summary>
		/// Get the MRU data source type corresponding to the ID.
		/// </summary>
		/// <param name="id">The ID.</param>
		/// <returns>Mru data source type.</returns>
		public static ISensorVariable GetVariableById(ushort id)
		{
			return SensorVariableMapper.GetVariable(id);
		}
		/// <summary>
		/// Get a dictionary of all supported MRU data source types, with source ID as key and name as value.
		/// </summary>
		/// <returns>Dictionary of data source types.</returns>
		public static IDictionary<ushort, string> GetMeasurementTypes()
		{
			var returnValue = new Dictionary<ushort, string>();

			var variables = SensorVariableMapper.GetVariables();

			foreach (var variable in variables)
			{
				// Dictionary.Add throws on a repeated Id, so the first variable with a given Id
				// keeps its name.
				try
				{
					returnValue.Add(variable.Id, variable.Name);
				}
				catch (ArgumentException)
				{
					//Ignore. Duplicated item with the same name.
				}
			}

			// Add a "null value" for Off
			if (!returnValue.ContainsKey(0))
			{
				returnValue.Add(0, "Off");
			}

			return returnValue;
		}

		/// <summary>
		/// Get a dictionary of all supported MRU data source types, with source ID as key and name as value.
		/// </summary>
		/// <param name="sensorType">Filter for sensor types.</param>
		/// <returns>Dictionary of data source types.</returns>
		public static IDictionary<ushort, string> GetMeasurementTypes(SensorType sensorType)
		{
			var returnValue = new Dictionary<ushort, string>();

			var variables = SensorVariableMapper.GetVariables(sensorType);

			foreach (var variable in variables)
			{
				try
				{
					// Duplicates are skipped before Add, so the catch is not reached for them.
					// Variables that are not Visible are left out, unlike in the unfiltered
					// overload.
					if (!returnValue.ContainsKey(variable.Id) && variable.Visible)
					{
						returnValue.Add(variable.Id, variable.Name);
					}
				}
				catch (ArgumentException)
				{
					//Ignore. Duplicated item with the same name.
				}
			}

			// Add a "null value" for Off
			if (!returnValue.ContainsKey(0))
			{
				returnValue.Add(0, "Off");
			}

			return returnValue;
		}

		/// <summary>
		/// Get a dictionary of all supported MRU measurement (statistical) types.
		/// </summary>
		/// <param name="disableStatistics">Disable statistics.</param>
		/// <returns>Dictionary of measurement types.</returns>
		public static IDictionary<StatisticType, string> GetMeasurementValueTypes(bool disableStatistics)
		{
			var returnValue = new Dictionary<StatisticType, string>();

			if (disableStatistics)
			{
				// The single entry uses the enum name rather than the friendly "Real time".
				returnValue.Add(StatisticType.RealTime, StatisticType.RealTime.ToString());
			}
			else
			{
				// Every enum value is listed, including Undef, in declaration order of the enum.
				var values = Enum.GetValues(typeof(StatisticType));
				foreach (StatisticType statisticType in values)
				{
					returnValue.Add(statisticType, ConvertToFriendlyName(statisticType));
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Converts and MRU data source type to its friendly name (string representation).
		/// </summary>
		/// <param name="mruDataSource">The source.</param>
		/// <returns>String representation.</returns>
		public static string ConvertToFriendlyName(ISensorVariable mruDataSource)
		{
			if (mruDataSource != null)
			{
				return mruDataSource.Name;
			}
			return string.Empty;
		}

		/// <summary>
		/// Converts a MRU measurement type to its short name (string representation).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>String representation.</returns>
		public static string ConvertToShortName(StatisticType type)
		{
			var returnValue = string.Empty;
			switch (type)
			{
				case StatisticType.Average:
					returnValue = "Avg";
					break;
				case StatisticType.Max:
					returnValue = "Max";
					break;
				case StatisticType.Min:
					returnValue = "Min";
					break;
				case StatisticType.RealTime:
					returnValue = "RT";
					break;
				case StatisticType.RMS:
					returnValue = "RMS";
					break;
				case StatisticType.StandardDeviation:
					returnValue = "Stdev";
					break;
				case StatisticType.Period:
					returnValue = "Period";
					break;
				case StatisticType.Peak:
					returnValue = "Peak";
					break;
				case StatisticType.Undefined:
					returnValue = "Undef";
					break;
				default:
					// Values without a short name, such as MeanPeriod, fall back to the enum name.
					returnValue = type.ToString();
					break;
			}

			return returnValue;
		}

		/// <summary>
		/// Converts a MRU measurement type to its friendly name (string representation).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>String representation.</returns>
		public static string ConvertToFriendlyName(StatisticType type)
		{
			var ret = string.Empty;
			switch (type)
			{
				case StatisticType.Average:
					ret = "Average";
					break;
				case StatisticType.Max:
					ret = "Max";
					break;
				case StatisticType.Min:
					ret = "Min";
					break;
				case StatisticType.RealTime:
					ret = "Real time";
					break;
				case StatisticType.RMS:
					ret = "RMS";
					break;
				case StatisticType.StandardDeviation:
					ret = "St dev";
					break;
				case StatisticType.Period:
					ret = "Period";
					break;
				case StatisticType.Peak:
					ret = "Peak";
					break;
				case StatisticType.Undefined:
				default:
					ret = type.ToString();
					break;
			}

			return ret;
		}

		/// <summary>
		/// Determines whether this instance needs radian conversion.
		/// </summary>
		/// <param name="mruDataSource">The MRU data source.</param>
		/// <returns>
		///   <c>true</c> if the specified MRU data source needs radian conversion; otherwise, <c>false</c>.
		/// </returns>
		public static bool NeedsRadianConversion(ISensorVariable mruDataSource)
		{
			return NeedsRadianConversion(mruDataSource, StatisticType.RealTime);
		}

		/// <summary>
		/// Determines whether this instance needs radian conversion.
		/// </summary>
		/// <param name="mruDataSource">The MRU data source.</param>
		/// <param name="statisticType">the statistic type.</param>
		/// <returns>
		///   <c>true</c> if the specified MRU data source needs radian conversion; otherwise, <c>false</c>.
		/// </returns>
		public static bool NeedsRadianConversion(ISensorVariable mruDataSource, StatisticType statisticType)
		{
			// Period statistics are in seconds, so no radian conversion applies; this check also
			// runs before mruDataSource is used.
			if (IsVariableIndependentStatisticType(statisticType))
			{
				return false;
			}

			// mruDataSource must not be null once the statistic is not a period type.
			switch (mruDataSource.DefaultUnit)
			{
				case SensorUnit.Radian:
				case SensorUnit.RadiansPerSecond:
				case SensorUnit.RadiansPerSecondSquared:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// MeanPeriod and Period values are shown in seconds no matter which variable they come
		/// from.
		/// </summary>
		public static bool IsVariableIndependentStatisticType(StatisticType type)
		{
			switch (type)
			{
				case StatisticType.AveragePeriod:
				case StatisticType.Period:
					return true;
				default:
					return false;
			}
		}
	}
}
