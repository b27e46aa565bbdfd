using System;
using System.Collections.Generic;
using System.Globalization;

using Taltezo.HmiLib;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	/// <summary>
	/// Concrete implementation of the shared property set to cater for serializing and deserializing 
	/// seapath analog interface data from storage containers (parameter-based)
	/// </summary>
	public class SeapathAnalogProperties : SharedProperties
	{

		/// <summary>
		/// Represents the enum List which can be used in this class
		/// </summary>
		/// <remarks>
		/// Format is derived from Seapath connection configuration tool, which converts it into 
		/// an int value (ordinal "index" of the values) and writes it to file. So when loading
		/// we translate that int into the corresponding enum (ie We could not have more values 
		/// defined pr. branch, as we have today!)
		/// </remarks>
		public enum AnalogOutput
		{
			/// <summary>
			/// Each value is stored in file as its ordinal int, so inserting or reordering members
			/// changes the meaning of saved files; add new members only at the end.
			/// </summary>
			Disabled = 0,
			Roll,
			Pitch,
			Heave,
			Mod_roll,
			Sin_mod_roll,
			Sin_pitch,
			Constant,
			Heave_velocity
		}

		#region Private class declarations

		private const string CHANNEL_PATTERN = @"^#?AnalogOut(?<ChannelNumber>\d+)$";

		#endregion


		#region Public property declarations

		/// <summary>
		/// The node on the target machine to which the analog interface should connect to (for retrieving motion information)
		/// </summary>
		public string MeasurementPoint { get; set; }

		/// <summary>
		/// The type of information to be expected on the analog interface
		/// </summary>
		/// <remarks>
		/// Ideally we would have at lease two lists of enum types, that ensured natural grouping of configuration options. 
		/// Ie. when picking roll the post setup should specify min and max roll values, when picking pitch min and max pictch 
		/// values and so on
		/// </remarks>
		public string Variable { get; set; }
		
		public override bool IsDisabled
		{
			// Variable holds the stored ordinal string, so "disabled" here means Variable is
			// exactly "0"; a null Variable falls through to the base check.
			get { return (string.Equals(Variable, AnalogFormatToString(AnalogOutput.Disabled), StringComparison.OrdinalIgnoreCase) || base.IsDisabled); }
		}

		public override NetworkDirection Direction
		{
			get { return NetworkDirection.Out; }
		}

		public override bool Enable(out string message)
		{
			// Checked before base.Enable so that a refused enable leaves the base state untouched.
			if (string.Equals(Variable, AnalogFormatToString(AnalogOutput.Disabled), StringComparison.OrdinalIgnoreCase))
			{
				message = "Analog interface cannot be enabled when variable is set to disabled.";
				return false;
			}

			return base.Enable(out message);
		}
		#endregion


		#region Private property declarations

		private SeapathAnalogPortSetup InternalPortSetup
		{
			// Null when the port setup is not an analog one, for example the UndefinedPortSetup
			// that Load sets on failure.
			get { return PortSetup.Value as SeapathAnalogPortSetup; }
		}

		#endregion


		#region Overridden properties

		/// <summary>
		/// Prevent user from modifying the channel number of physical interfaces.
		/// </summary>
		public override bool AllowUserEdit
		{
			get { return false; }
		}

		#endregion


		#region Public methods

		/// <summary>
		/// Overriden to control seapath specific storage container deserialization
		/// </summary>
		/// <param name="container">The container from which to load</param>
		/// <param name="externals">All known external containers</param>
		/// <param name="error">String containing error messages upon unsuccessful return</param>
		/// <returns>True if loaded successfully</returns>
		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool result = false;

			//Invoking local load first, to ensure the containers type and name is queried.
			if (base.Load(container, externals, out error))
			{
				result = true;

				// Left empty when the container lacks the parameter, which sends Load down the
				// undefined port setup branch.
				string gain = string.Empty;

				string offset = string.Empty;

				// Unknown identifiers are ignored; if an identifier repeats, its last value wins.
				foreach (IStorageParameter storageParameter in container.Parameters)
				{
					switch (storageParameter.Identifier)
					{
						case "Output":
							// Stored unvalidated, so any text from file, including an ordinal
							// outside AnalogOutput, is kept as is.
							Variable = storageParameter.Value.ToString();
							break;
						case "MeasPoint":
							MeasurementPoint = storageParameter.Value.ToString();
							break;
						case "Gain":
							gain = storageParameter.Value.ToString();
							break;
						case "Offset":
							offset = storageParameter.Value.ToString();
							break;
						default: break;
					}
				}

				if (String.IsNullOrEmpty(gain) == false && String.IsNullOrEmpty(offset) == false)
				{
					// Space separated with a trailing "v"; gain "1.00" and offset "0.5" give
					// "<identifier> 1.00 0.5 v".
					SeapathAnalogPortSetup analogPort = SeapathAnalogPortSetup.Parse(container.Identifier + " " + gain + " " + offset + " v");

					if (analogPort != null)
					{
						PortSetup.InitialValue = analogPort;
					}
					else
					{
						// Variable and MeasurementPoint are already assigned at this point, and
						// the interface name and type below are still set, so a false result still
						// leaves a partly loaded entity.
						result = false;
						error = "SeapathAnalogProperties: Post setup is undefined";
						PortSetup.InitialValue = new UndefinedPortSetup("none");
					}
				}
				else
				{
					result = false;
					error = "SeapathAnalogProperties: Post setup is undefined";
					PortSetup.InitialValue = new UndefinedPortSetup("none");
				}

				//	Since we are dealing with Analog outputs
				InterfaceName = container.Identifier;
				IOType = InterfaceType.Analog;
			}
			return result;
		}

		/// <summary>
		/// Overriden to control seapath specific storage container serialization 
		/// </summary>
		/// <param name="container">The container to be saved</param>
		/// <param name="externals">All known external containers</param>
		/// <returns>True if saved succesfully.</returns>
		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool result = false;

			if (base.Save(container, externals))
			{
				result = true;

				// Read once; when null, the stored Gain and Offset parameters are left untouched.
				SeapathAnalogPortSetup analogPort = InternalPortSetup;

				//Repopulate the fields from this dataentity
				foreach (IStorageParameter storageParameter in container.Parameters)
				{

					switch (storageParameter.Identifier)
					{
						case "Output":
							storageParameter.Value = Variable;
							break;
						case "MeasPoint":
							storageParameter.Value = MeasurementPoint;
							break;
						case "Gain":
						{
							// Written only when different, so an unchanged value keeps its stored
							// text.
							if (analogPort != null && ValueIsEqual(storageParameter, analogPort.Gain) == false)
							{
								// NaN means the model has no gain, so the stored value is copied
								// back into the port setup instead. With "0.00#", 2 becomes "2.00"
								// and 0.125 stays "0.125".
								if (double.IsNaN(analogPort.Gain) == false)
								{
									//Write it back
									storageParameter.Value = ENFormat.DoubleToString(analogPort.Gain, "0.00#");
								}
								else
								{
									analogPort.Gain = ENFormat.StringToDouble(storageParameter.Value.ToString());
								}
							}
							break;
						}
						case "Offset":
						{
							// Same rule as Gain: write a real offset back, or fill a NaN offset
							// from storage.
							if (analogPort != null && ValueIsEqual(storageParameter, analogPort.Offset) == false)
							{
								if (double.IsNaN(analogPort.Offset) == false)
								{
									//Write it back
									storageParameter.Value = ENFormat.DoubleToString(analogPort.Offset, "0.00#");
								}
								else
								{
									analogPort.Offset = ENFormat.StringToDouble(storageParameter.Value.ToString());
								}
							}
							break;
						}
						default: break;
					}
				}
			}

			return result;
		}

		#endregion


		#region Static methods

		/// <summary>
		/// Initializes a dictionary containing known supported formats (analog output)
		/// </summary>
		/// <remarks>
		/// Ideally we would have at lease two dictionaries, that ensured natural grouping of configuration options. 
		/// Ie. when picking roll the post setup should specify min and max roll values, when picking pitch min and max pictch 
		/// values and so on
		/// </remarks>
		/// <returns>Dictionary for combobox source</returns>
		public static IDictionary<string, string> CreateFormatDictionary()
		{
			// Keys are friendly names and values are stored ordinal strings. Add throws on a
			// duplicate key, so friendly names must stay unique.
			IDictionary<string, string> result = new Dictionary<string, string>();

			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Disabled), AnalogFormatToString(AnalogOutput.Disabled));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Constant), AnalogFormatToString(AnalogOutput.Constant));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Heave), AnalogFormatToString(AnalogOutput.Heave));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Heave_velocity), AnalogFormatToString(AnalogOutput.Heave_velocity));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Mod_roll), AnalogFormatToString(AnalogOutput.Mod_roll));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Pitch), AnalogFormatToString(AnalogOutput.Pitch));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Roll), AnalogFormatToString(AnalogOutput.Roll));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Sin_mod_roll), AnalogFormatToString(AnalogOutput.Sin_mod_roll));
			result.Add(AnalogFormatToFriendlyString(AnalogOutput.Sin_pitch), AnalogFormatToString(AnalogOutput.Sin_pitch));

			return result;
		}

		/// <summary>
		/// Formats string as AnalogOutput if possible, returns disabled if not
		/// </summary>
		/// <param name="candidate"></param>
		/// <returns>The AnalogOutput value</returns>
		public static AnalogOutput ParseAnalogOutputFromString(string candidate)
		{
			AnalogOutput result = AnalogOutput.Disabled;

			int parsed = 0;

			// Null or non-numeric text gives Disabled. A number outside the enum is cast unchecked
			// and yields an unnamed AnalogOutput value.
			if (int.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out parsed))
			{
				result = (AnalogOutput) parsed;
			}

			return result;
		}

		/// <summary>
		/// Formats the AnalogOutput as string.
		/// </summary>
		/// <param name="candidate">The AnalogOutput candidate</param>
		/// <returns>SeaPath files compatible string</returns>
		public static string AnalogFormatToString(AnalogOutput candidate)
		{
			// For example, Heave gives "3".
			return ((int) candidate).ToString(ENFormat.FrameworkCulture);
		}

		/// <summary>
		/// Formats the AnalogOutput as user friendly string.
		/// </summary>
		/// <param name="candidate">The AnalogOutput candidate.</param>
		/// <returns>Friendly user readable format compatible string</returns>
		public static string AnalogFormatToFriendlyString(AnalogOutput candidate)
		{
			// Values outside the named members give an empty string.
			string result = string.Empty;

			switch (candidate)
			{
				case AnalogOutput.Disabled:
					result = "Disabled";
					break;
				case AnalogOutput.Roll:
					result = "Roll";
					break;
				case AnalogOutput.Pitch:
					result = "Pitch";
					break;
				case AnalogOutput.Heave:
					result = "Heave";
					break;
				case AnalogOutput.Mod_roll:
					result = "Mod. roll";
					break;
				case AnalogOutput.Sin_mod_roll:
					result = "sin(mod. roll)";
					break;
				case AnalogOutput.Sin_pitch:
					result = "sin(-pitch)";
					break;
				case AnalogOutput.Constant:
					result = "Constant";
					break;
				case AnalogOutput.Heave_velocity:
					result = "Heave velocity";
					break;
			}

			return result;
		}

		/// <summary>
		/// Determines whether [the specified output] [supports in multiple point setups and what is thereby required].
		/// </summary>
		/// <param name="output">The output.</param>
		/// <returns>
		/// <c>true</c> if [the specified output] [supports multiple monitoring points]; otherwise, <c>false</c>.
		/// </returns>
		public static bool SupportsMultipleMonitoringPoints(string output)
		{
			// Unparseable output is treated as Disabled and so returns false.
			AnalogOutput selection = ParseAnalogOutputFromString(output);

			switch (selection)
			{
				case AnalogOutput.Heave_velocity:
				case AnalogOutput.Heave:
					return true;
				default:
					break;
			}

			return false;
		}

		#endregion
	}
}
