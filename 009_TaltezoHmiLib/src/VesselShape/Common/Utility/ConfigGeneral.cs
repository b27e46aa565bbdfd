using System;
using System.Globalization;
using Taltezo.Services.i18n;
using Taltezo.Services.Configuration.Configlib;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
	/// <summary>
	/// A class that contains utility functions used only by the plugin that
	/// handles configurable plugins configuration dialogs
	/// </summary>
	public static class ConfigGeneral
	{
		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist or the parsing fails, NaN is
		/// returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <returns>The double value of the parameter</returns>
		public static double GetDoubleParam(ConfigContext context, string paramName)
		{
			bool foundParam;
			// NaN marks "missing or unparsable". Callers must test it with Double.IsNaN, because
			// NaN never compares equal to itself.
			return GetDoubleParam(context, paramName, Double.NaN, out foundParam);
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist or the parsing fails, the default
		/// value is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="bResult">Boolean that is flagged if finding the parameter is succesful</param>
		/// <returns>The double value of the parameter</returns>
		public static double GetDoubleParam(ConfigContext context, string paramName, double defaultValue, out bool bResult)
		{
			// The flag stays false unless the parameter exists.
			bResult = false;
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam != null)
			{
				try
				{
					// The flag is set before parsing, so a parameter that exists but holds text
					// that cannot be parsed returns the default with the flag still true. The flag
					// means "found", not "parsed".
					bResult = true;
					// Only FormatException falls back to the default. Any other exception from the
					// conversion reaches the caller.
					return ENFormat.StringToDouble(currentParam.Value);
				}
				catch (FormatException)
				{
					return defaultValue;
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist or the parsing fails, Int32.MinValue is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <returns>The int value of the parameter</returns>
		public static int GetIntegerParam(ConfigContext context, string paramName)
		{
			bool foundParam;
			// Int32.MinValue is the sentinel, so a stored value of exactly Int32.MinValue cannot
			// be told apart from a missing one. Use the overload with the flag when that matters.
			return GetIntegerParam(context, paramName, Int32.MinValue, out foundParam);
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist or the parsing fails, the default value is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="bResult">Boolean that is flagged if finding the parameter is succesful</param>
		/// <returns>The int value of the parameter</returns>
		public static int GetIntegerParam(ConfigContext context, string paramName, int defaultValue, out bool bResult)
		{
			bResult = false;
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam != null)
			{
				try
				{
					bResult = true;
					// Int32.Parse throws OverflowException for values outside the int range, for
					// example "3000000000". That exception is not caught here and reaches the
					// caller.
					return Int32.Parse(currentParam.Value, NumberStyles.Integer, ENFormat.FrameworkCulture);
				}
				catch (FormatException)
				{
					return defaultValue;
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist an empty string is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <returns>The string value of the parameter</returns>
		public static string GetStringParam(ConfigContext context, string paramName)
		{
			bool result;
			// An empty default cannot be told apart from a parameter that is stored as empty text.
			return GetStringParam(context, paramName, string.Empty, out result);
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist the default value is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <returns>The string value of the parameter</returns>
		public static string GetStringParam(ConfigContext context, string paramName, string defaultValue, out bool bResult)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam != null)
			{
				bResult = true;
				return currentParam.Value;
			}
			bResult = false;
			return defaultValue;
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist false is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <returns>The bool value of the parameter</returns>
		public static bool GetBooleanParam(ConfigContext context, string paramName)
		{
			bool result;
			return GetBooleanParam(context, paramName, false, out result);
		}

		/// <summary>
		/// Given the context container and a string, returns a parameter value from
		/// the container list. If it does not exist the default value is returned
		/// </summary>
		/// <param name="context">The ConfigContext object that contains the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="bResult">Boolean that is flagged if finding the parameter is succesful</param>
		/// <returns>The bool value of the parameter</returns>
		public static bool GetBooleanParam(ConfigContext context, string paramName, bool defaultValue, out bool bResult)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam != null)
			{
				bResult = true;
				// bool.Parse accepts "True" or "False" in any case, with surrounding whitespace.
				// Any other text throws FormatException, which is not caught here.
				return bool.Parse(currentParam.Value);
			}
			bResult = false;
			return defaultValue;
		}

		/// <summary>
		/// Given the context container, a string and a double, sets a parameter.
		/// If the parameter already exists in the container list the parameter is updated
		/// </summary>
		/// <param name="context">The ConfigContext object to contain the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="value">The double value containing the value of the parameter</param>
		/// <returns>Returns true if the parameter is set, false if unsuccesful</returns>
		public static bool SetDoubleParam(ConfigContext context, string paramName, double value)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			// The "0.0000" pattern keeps four decimals, so 1.23456 is stored as 1.2346 and reads
			// back rounded.
			string currentValue = ENFormat.DoubleToString(value, "0.0000");
			// The lookup decides between updating and adding. The update result is passed back as
			// returned.
			if (currentParam != null)
			{
				//update
				return ConfigWrapper.Instance.SetParamByName(paramName, currentValue, context);
			}
			//add new:
			var newParam = ConfigWrapper.Instance.AddParam(paramName, currentValue, context);
			return (newParam != null);
		}

		/// <summary>
		/// Given the context container, a string and an int, sets a parameter.
		/// If the parameter already exists in the container list the parameter is updated
		/// </summary>
		/// <param name="context">The ConfigContext object to contain the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="value">The int value containing the value of the parameter</param>
		/// <returns>Returns true if the parameter is set, false if unsuccesful</returns>
		public static bool SetIntegerParam(ConfigContext context, string paramName, int value)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			// Written in the invariant culture, for example -42 becomes "-42".
			string currentValue = value.ToString(CultureInfo.InvariantCulture);
			if (currentParam != null)
			{
				//update
				return ConfigWrapper.Instance.SetParamByName(paramName, currentValue, context);
			}
			//add new:
			var newParam = ConfigWrapper.Instance.AddParam(paramName, currentValue, context);
			return (newParam != null);
		}

		/// <summary>
		/// Given the context container, a string and a string, sets a parameter.
		/// If the parameter already exists in the container list the parameter is updated
		/// </summary>
		/// <param name="context">The ConfigContext object to contain the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="value">The string value containing the value of the parameter</param>
		/// <returns>Returns true if the parameter is set, false if unsuccesful</returns>
		public static bool SetStringParam(ConfigContext context, string paramName, string value)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam != null)
			{
				//update
				return ConfigWrapper.Instance.SetParamByName(paramName, value, context);
			}
			//add new:
			var newParam = ConfigWrapper.Instance.AddParam(paramName, value, context);
			return (newParam != null);
		}

		/// <summary>
		/// Given the context container, a string and a bool, sets a parameter.
		/// If the parameter already exists in the container list the parameter is updated
		/// </summary>
		/// <param name="context">The ConfigContext object to contain the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="value">The bool value containing the value of the parameter</param>
		/// <returns>Returns true if the parameter is set, false if unsuccesful</returns>
		public static bool SetBooleanParam(ConfigContext context, string paramName, bool value)
		{
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			// bool.ToString gives "True" or "False" whatever culture is passed, and
			// GetBooleanParam reads those back.
			string currentValue = value.ToString(ENFormat.FrameworkCulture);

			if (currentParam != null)
			{
				//update
				return ConfigWrapper.Instance.SetParamByName(paramName, currentValue, context);
			}
			//add new:
			var newParam = ConfigWrapper.Instance.AddParam(paramName, currentValue, context);
			return (newParam != null);
		}

		/// <summary>
		/// Given the context container, a string and a string, adds a parameter
		/// to the container list if it does not already exist
		/// </summary>
		/// <param name="context">The ConfigContext object to contain the parameter</param>
		/// <param name="paramName">The name of the parameter</param>
		/// <param name="value">The string value of the parameter</param>
		/// <returns>Returns true if the parameter was added, false if it already exists or adding failed</returns>
		public static bool AddStringParam(ConfigContext context, string paramName, string value)
		{
			// This never overwrites an existing value. A parameter that already exists gives
			// false, the same as a failed add.
			ConfigParam currentParam = ConfigWrapper.Instance.GetParamByName(paramName, context);
			if (currentParam == null)
			{
				var newParam = ConfigWrapper.Instance.AddParam(paramName, value, context);
				return (newParam != null);
			}
			return false;
		}

		/// <summary>
		/// Given a container and a name, this function creates a new context within the container list. If the
		/// context already exists, the original context is returned.
		/// </summary>
		/// <param name="contextName">The name of the context to add</param>
		/// <param name="container">The ConfigContext object that should contain the new context</param>
		/// <returns>The new ConfigContext object, or the already existing one</returns>
		public static ConfigContext GetOrCreateContext(string contextName, ConfigContext container)
		{
			// With a null container nothing is looked up or created, and null is returned.
			if (container != null)
			{
				ConfigContext result = ConfigWrapper.Instance.GetContextByName(contextName, container);
				if (result == null)
				{
					result = ConfigWrapper.Instance.AddContext(contextName, container);
				}

				return result;
			}
			return null;
		}

		/// <summary>
		/// Returns a string interpretation of the erroCode
		/// </summary>
		/// <param name="errorCode">The error code within the cfgLib to translate</param>
		/// <returns>A string interpretation of the errorCode</returns>
		public static string ConfigErrorCodeToString(Config.ErrorCode errorCode)
		{
			// Codes not listed below give an empty string rather than a message.
			string result = string.Empty;
			switch (errorCode)
			{
				case Config.ErrorCode.NoError:
					result = "No error";
					break;
				case Config.ErrorCode.NotInitialized:
					result = "Configuration library not initialized";
					break;
				case Config.ErrorCode.AlreadyInit:
					result = "Configuration library already initialized";
					break;
				case Config.ErrorCode.ParamAttrIssue:
					result = "There is an error connected with a parameter";
					break;
				case Config.ErrorCode.Connection:
					result = "Connection to the server could not be established";
					break;
				case Config.ErrorCode.InvalidServer:
					result = "Invalid server. Check the address and port";
					break;
				case Config.ErrorCode.DataTransfer:
					result = "An error occured while transferring data";
					break;
				case Config.ErrorCode.ContextExists:
					result = "An attempt was made to add a new context with an existing name";
					break;
				case Config.ErrorCode.NoSuchContext:
					result = "Context was not found";
					break;
				case Config.ErrorCode.UnknownError:
					result = "Unknown error";
					break;
				case Config.ErrorCode.TimedOut:
					result = "The requested action timed out";
					break;
				case Config.ErrorCode.Communication:
					result = "There was a problem with the communication between client and server";
					break;
				case Config.ErrorCode.ParamWrongType:
					result = "A parameter is of wrong type";
					break;
				case Config.ErrorCode.ParamErroneousValue:
					result = "A parameter has an erronomous value";
					break;
				case Config.ErrorCode.IllegalAction:
					result = "An attempt to perform an illegal action was detected";
					break;
			}
			return result;
		}

		/// <summary>
		/// Given the MetaInfoTypeId returns the respective Type in .Net
		/// </summary>
		/// <param name="configType">The MetaInfoTypeId as defined by the cfglib dll</param>
		/// <returns>The translated System.Type</returns>
		public static System.Type ConvertMetaInfoType(Config.MetaInfoTypeId configType)
		{
			// Meta types not listed below give null.
			Type convertedType = null;
			switch (configType)
			{
				case Config.MetaInfoTypeId.BOOL:
					convertedType = typeof(bool);
					break;
				case Config.MetaInfoTypeId.DOUBLE:
					convertedType = typeof(double);
					break;
				case Config.MetaInfoTypeId.INTEGER:
					convertedType = typeof(int);
					break;
				case Config.MetaInfoTypeId.STRING:
					convertedType = typeof(string);
					break;
			}
			return convertedType;
		}
	}
}
