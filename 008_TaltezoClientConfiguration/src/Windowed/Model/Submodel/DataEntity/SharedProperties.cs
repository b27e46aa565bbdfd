/*
 * Base for every interface property set. It holds the dirty-tracked port setup, description, cable
 * id and enabled flag, plus a plain name and I/O type, and reads or writes them through a storage
 * container. Load sets initial values, flags empty parameters that AcceptEmpty rejects, and
 * derives the I/O type from the parsed port setup; subclasses call it first and then read their
 * own parameters. Save writes only dirty fields and clears their flags, storing empty texts as the
 * "Not defined" marker that Load turns back into empty. An interface counts as disabled when its
 * flag is off or the port setup check fails.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	public abstract class SharedProperties : ISharedProperties
	{
		/// <summary>
		/// Stored in place of an empty description or cable id; ValueToDisplay maps it back to
		/// empty, ignoring case.
		/// </summary>
		public const string NAVENGINE_NOT_DEFINED = "Not defined";

		private string _interfaceName;
		private string _displayName;
		private InterfaceType _ioType;

		private readonly DirtyValue<PortSetup> _portSetup;
		private readonly DirtyValue<String> _description;
		private readonly DirtyValue<String> _cableID;
		private readonly DirtyValue<Boolean> _enabled;

		public abstract NetworkDirection Direction { get; }

		public abstract Boolean AllowUserEdit { get; }

		#region Construction

		public SharedProperties()
		{
			// A new instance starts with an undefined setup rather than null, so it counts as
			// invalid (and disabled) until a real port setup is assigned.
			_portSetup = new DirtyValue<PortSetup>(new UndefinedPortSetup("none"));
			// Changes to both the initial and the current value go to one virtual hook, which does
			// nothing here.
			_portSetup.InitialValueChanged += this.OnPortSetupChanged;
			_portSetup.ValueChanged += this.OnPortSetupChanged;
			_description = new DirtyValue<String>();
			_cableID = new DirtyValue<String>();
			_enabled = new DirtyValue<Boolean>();
			HasErrors = false;
		}

		protected SharedProperties(SharedProperties original)
		{
			_portSetup = new DirtyValue<PortSetup>(original.PortSetup.Value);
			_portSetup.InitialValueChanged += this.OnPortSetupChanged;
			_portSetup.ValueChanged += this.OnPortSetupChanged;
			_description = new DirtyValue<string>(original.Description.Value);
			_cableID = new DirtyValue<string>(original.CableID.Value);
			// Current values are copied, not initial ones. The flag comes from !IsDisabled, so an
			// enabled original with an invalid port setup gives a copy whose flag is false.
			_enabled = new DirtyValue<Boolean>(!original.IsDisabled);
			_interfaceName = original.InterfaceName;
			_displayName = original.DisplayName;
			_ioType = original.IOType;
			HasErrors = original.HasErrors;
		}

		#endregion Construction

		#region Conversion methods

		public static string NetworkDirectionToString(NetworkDirection networkDirection)
		{
			string retVal = String.Empty;

			// Any other direction, such as Undefined, maps to an empty string.
			switch (networkDirection)
			{
				case NetworkDirection.In:
					retVal = "In";
					break;
				case NetworkDirection.Out:
					retVal = "Out";
					break;
				case NetworkDirection.InOut:
					retVal = "In/Out";
					break;
			}

			return retVal;
		}

		public static string InterfaceTypeToString(InterfaceType interfaceType)
		{
			string retVal = String.Empty;

			// Any other type, such as Undefined, maps to an empty string.
			switch (interfaceType)
			{
				case InterfaceType.Serial:
					retVal = "Serial";
					break;
				case InterfaceType.Ethernet:
					retVal = "Ethernet";
					break;
				case InterfaceType.Analog:
					retVal = "Analog";
					break;
			}
			return retVal;
		}

		#endregion Conversion methods

		#region INetworkInterface implementation

		/// <summary>
		/// Static, so one product value is shared by every instance; ReadOnlyPortSetup reads it.
		/// </summary>
		public static Taltezo.Services.Utils.TaltezoProduct Product { get; set; }

		public String InterfaceName
		{
			get { return _interfaceName; }
			set { _interfaceName = value; }
		}

		public String DisplayName
		{
			get
			{
				// Falls back to InterfaceName when no display name was loaded, or when it is
				// empty.
				if (String.IsNullOrEmpty(_displayName))
				{
					return InterfaceName;
				}

				return _displayName;
			}
			protected set { _displayName = value; }
		}

		public DirtyValue<String> Description { get { return _description; } }

		public virtual DirtyValue<PortSetup> PortSetup { get { return _portSetup; } }

		public InterfaceType IOType
		{
			get { return _ioType; }
			set { _ioType = value; }
		}

		public virtual String Info { get { return String.Empty; } }

		public DirtyValue<String> CableID { get { return _cableID; } }

		public virtual SharedProperties LinkedProperties { get { return null; } }

		public virtual String LinkedMessage { get { return String.Empty; } }

		public Boolean IsUndefinedPortSetup { get; set; }

		public Boolean Exclude { get; set; }

		public virtual Boolean IsDisabled
		{
			get
			{
				String message;
				// Reports disabled when the flag is off or the setup is invalid, so an enabled
				// interface with a bad setup still reads as disabled.
				return !_enabled.Value || CheckPortSetupInvalidity(out message);
			}
		}

		public virtual Boolean ReadOnlyPortSetup
		{
			get
			{
				Boolean res = false;
				// Never read-only for VMM or HMS products. Otherwise it is read-only only for MRU
				// or GNSS sensors, and this class answers false for both.
				if (!(TaltezoProductUtils.IsVMM(Product) || TaltezoProductUtils.IsHMS(Product)))
				{
					res = IsMruSensor || IsGnssSensor;
				}
				return res;
			}
		}

		public virtual Boolean IsMruSensor
		{
			get { return false; }
		}

		public virtual Boolean IsGnssSensor
		{
			get { return false; }
		}

		public String PortSetupMessage
		{
			get
			{
				if (PortSetup.Value != null)
				{
					return PortSetup.Value.Message;
				}
				return String.Empty;
			}
		}

		public virtual Boolean Enable(out String message)
		{
			// Enabling is refused when the setup is invalid, leaving the flag unchanged and
			// returning the validity message; disabling always succeeds.
			if (!CheckPortSetupInvalidity(out message))
			{
				message = String.Empty;
				_enabled.Value = true;
				return true;
			}
			return false;
		}

		public virtual Boolean Disable(out String message)
		{
			message = String.Empty;
			_enabled.Value = false;
			return true;
		}

		public Boolean HasErrors { get; set; }

		#endregion INetworkInterface implementation

		#region Protected methods

		protected Boolean IsPortNameNone
		{
			get
			{
				SerialPortSetup serialPortSetup = PortSetup.Value as SerialPortSetup;
				return (serialPortSetup != null) && serialPortSetup.SerialPortKey.IsNone;
			}
		}

		protected Boolean IsPortSetupInvalid
		{
			get
			{
				String message;
				return CheckPortSetupInvalidity(out message);
			}
		}

		protected Boolean EnableFlagStatus
		{
			get { return _enabled.Value; }
			set { _enabled.Value = value; }
		}

		protected NetworkDirection ConfiguredDirection
		{
			get
			{
				// Follows the port setup's own direction, unlike the fixed Direction; no setup, or
				// an unmatched direction, gives Undefined.
				if (PortSetup != null && PortSetup.Value != null)
				{
					HmiLib.Network.PortDirection direction = PortSetup.Value.Direction;
					switch (direction)
					{
						case HmiLib.Network.PortDirection.In: return NetworkDirection.In;
						case HmiLib.Network.PortDirection.Out: return NetworkDirection.Out;
						case HmiLib.Network.PortDirection.InOut: return NetworkDirection.InOut;
						default: return NetworkDirection.Undefined;
					}
				}
				return NetworkDirection.Undefined;
			}
		}

		protected Boolean CheckPortSetupInvalidity(out String message)
		{
			message = String.Empty;
			Boolean invalidity = false;

			// A serial interface needs a serial setup that is not None. An unknown electrical
			// interface fails only when the mapper reports the port's electric type as "user".
			if (IOType == InterfaceType.Serial)
			{
				SerialPortSetup serialSetup = PortSetup.Value as SerialPortSetup;
				if (serialSetup == null)
				{
					message = "Interface is not configured as serial port";
					invalidity = true;
				}
				else if (PortSetup.Value.IsNone)
				{
					message = "The interface's port setup is undefined";
					invalidity = true;
				}
				else if (serialSetup.ElectricalInterface == SerialPortSetup.EElectricalInterface.Unknown)
				{
					// Asks the singleton mapper about the port name; any other answer, null
					// included, leaves the setup valid.
					string electricTypeForPort = Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetElectricType(serialSetup.SerialPortKey.PortName);
					if (StringComparer.OrdinalIgnoreCase.Equals(electricTypeForPort, "user"))
					{
						message = "Electrical interface must be specified";
						invalidity = true;
					}
				}
				else
				{
					invalidity = false;
				}
			}
			else
			{
				// Non-serial interfaces fail when the setup is None, an UndefinedPortSetup, or the
				// I/O type itself is Undefined.
				invalidity = PortSetup.Value.IsNone || PortSetup.Value is UndefinedPortSetup || (IOType == InterfaceType.Undefined);
				if (invalidity)
				{
					message = "The interface's port setup is undefined";
				}
			}
			return invalidity;
		}

		#endregion Protected methods

		#region IStorableEntity-implementation

		public virtual Boolean Load(IStorageContainer container, IDictionary<String, IStorageContainer> externals, out String error)
		{
			Boolean result = true;
			error = string.Empty;

			foreach (IStorageParameter parameter in container.Parameters)
			{
				// The empty check does not skip the switch below. Each later failure overwrites
				// error, so only the last bad parameter is reported while result stays false.
				if (String.IsNullOrEmpty((String)parameter.Value) && !AcceptEmpty(parameter))
				{
					error = ConstructErrorMessage(container, parameter);
					result = false;
				}

				switch (parameter.Identifier)
				{
					case "Description":
						// The "Not defined" marker loads as empty text.
						Description.InitialValue = ValueToDisplay(parameter.Value.ToString());
						break;
					case "PortSetup":
						// The stored text yields both the setup and an undefined flag; IOType is
						// then derived from the loaded setup, so without this parameter IOType
						// keeps its default.
						var parsedInterface = ParseUtilities.ParseNetworkInterface(parameter.Value.ToString());
						PortSetup.InitialValue = parsedInterface.PortSetup;
						IsUndefinedPortSetup = parsedInterface.IsUndefined;
						IOType = ParseUtilities.FindIOTypeFromPortSetup(PortSetup.Value);
						break;
					case "DisplayName":
						DisplayName = parameter.Value.ToString();
						break;
					case "CableId":
						CableID.InitialValue = ValueToDisplay(parameter.Value.ToString());
						break;
					case "Enable":
						_enabled.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
						break;
				}
			}

			// The name comes from the container identifier, not from any parameter.
			InterfaceName = container.Identifier;

			return result;
		}

		protected virtual Boolean AcceptEmpty(IStorageParameter parameter)
		{
			// Only these two may be empty here; subclasses widen the list, as the "Messages"
			// override does.
			return StringComparer.OrdinalIgnoreCase.Equals(parameter.Identifier, "Description") ||
				StringComparer.OrdinalIgnoreCase.Equals(parameter.Identifier, "CableId");
		}

		public virtual Boolean Save(IStorageContainer container, IDictionary<String, IStorageContainer> externals)
		{
			// A null container returns false and leaves every dirty flag set.
			if (container != null)
			{
				Boolean result = true;

				foreach (IStorageParameter parameter in container.Parameters)
				{
					switch (parameter.Identifier)
					{
						case "Description":
							// Each field is written only when dirty, and its flag is cleared
							// straight after, so a second Save with no edits writes nothing.
							if (Description.IsDirty)
							{
								parameter.Value = ValueToConfig(Description.Value);
								Description.ResetDirtyFlag();
							}
							break;
						case "PortSetup":
							if (PortSetup.IsDirty)
							{
								// Goes through PreparePortSetupForSave so serial setups get the
								// async prefix where it applies.
								parameter.Value = PreparePortSetupForSave(this);
								PortSetup.ResetDirtyFlag();
							}
							break;
						case "CableId":
							if (CableID.IsDirty)
							{
								parameter.Value = ValueToConfig(CableID.Value);
								CableID.ResetDirtyFlag();
							}
							break;
						case "Enable":
							if (_enabled.IsDirty)
							{
								parameter.Value = ParseUtilities.BooleanToString(_enabled.Value);
								_enabled.ResetDirtyFlag();
							}
							break;
					}
				}

				InterfaceName = container.Identifier;

				return result;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Converts the value to string to be shown in the GUI
		/// </summary>
		/// <param name="value">Value to convert</param>
		/// <returns>string to show in GUI</returns>
		protected static String ValueToDisplay(String value)
		{
			// Example: "not defined" and "Not defined" both display as empty; any other text, null
			// included, is returned unchanged.
			if (StringComparer.OrdinalIgnoreCase.Equals(value, NAVENGINE_NOT_DEFINED))
			{
				return String.Empty;
			}

			return value;
		}

		/// <summary>
		/// Converts the value to string that should be stored
		/// </summary>
		/// <param name="value">Value to convert</param>
		/// <returns>string to store</returns>
		protected static String ValueToConfig(String value)
		{
			// Null and empty both become "Not defined", the inverse of ValueToDisplay.
			if (String.IsNullOrEmpty(value))
			{
				return NAVENGINE_NOT_DEFINED;
			}
			return value;
		}

		protected String ConstructErrorMessage(IStorageContainer container, IStorageParameter parameter)
		{
			// Example: container "Port1" and parameter "PortSetup" give "Input/Output: Possible
			// error in parameter Port1.PortSetup.".
			return String.Format("Input/Output: Possible error in parameter {0}.{1}.",
				container.Identifier, parameter.Identifier);
		}

		protected static Boolean ValueIsEqual<T>(IStorageParameter parameter, T value)
		{
			Boolean res = false;

			// A null value counts as unequal. Example: stored "5" equals 5; stored "abc" raises
			// FormatException, and a null stored int raises InvalidCastException, both giving
			// false.
			if (value != null)
			{
				try
				{
					res = ((T)Convert.ChangeType(parameter.Value, typeof(T), ENFormat.FrameworkCulture)).Equals(value);
				}
				catch (FormatException)
				{ // Failed to convert from string to value. Mark equal == false, i.e. make sure parameter is updated
				}
				catch (InvalidCastException)
				{ // Cannot cast from string to value. Mark equal == false, i.e. make sure parameter is updated
				}
			}

			return res;
		}

		public static String PreparePortSetupForSave(SharedProperties properties)
		{
			string portSetupStr = String.Empty;

			// A serial setup is saved with "async " in front unless the interface is an MRU or
			// GNSS sensor or the port is None. Undefined, Ethernet and Analog use the plain config
			// string; any other type saves empty.
			switch (properties.IOType)
			{
				case InterfaceType.Serial:
					if (properties.IsMruSensor || properties.IsGnssSensor || properties.PortSetup.Value.IsNone)
					{
						portSetupStr = PortSetupAsyncPrefix(properties.PortSetup.Value, false);
					}
					else
					{
						portSetupStr = PortSetupAsyncPrefix(properties.PortSetup.Value, true);
					}
					break;
				case InterfaceType.Undefined:
				case InterfaceType.Ethernet:
				case InterfaceType.Analog:
					portSetupStr = properties.PortSetup.Value.ToConfigString();
					break;
			}
			return portSetupStr;
		}

		/// <summary>
		/// Empty hook, run on any change to the port setup's initial or current value.
		/// </summary>
		protected virtual void OnPortSetupChanged(object sender, EventArgs e)
		{
		}

		private static string PortSetupAsyncPrefix(PortSetup portSetup, bool prefix)
		{
			string retVal = String.Empty;
			// A null setup gives an empty string, and the prefix is added only to serial setups.
			if (portSetup != null)
			{
				if (portSetup is SerialPortSetup)
				{
					if (prefix)
					{
						retVal = "async " + portSetup.ToConfigString();
					}
					else
					{
						retVal = portSetup.ToConfigString();
					}
				}
				else
				{
					retVal = portSetup.ToConfigString();
				}
			}
			return retVal;
		}

		#endregion IStorableEntity-implementation
	}
}
