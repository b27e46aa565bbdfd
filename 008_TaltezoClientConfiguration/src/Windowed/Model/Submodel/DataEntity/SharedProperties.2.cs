/*
 * Base for interface property objects, holding dirty-tracked port setup, description, cable id and
 * enabled flag next to plain name, type and direction fields. Load copies storage parameters into
 * initial values and flags empty ones; Save writes back only the values marked dirty and then
 * clears their flags. Port setup validity, checked by CheckPortSetupInvalidity, decides whether
 * Enable succeeds and whether IsDisabled reports true. Static helpers turn enums into display text
 * and format the port setup string that Save stores.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public abstract class SharedProperties : ISharedProperties
    {
        #region Static Methods

        /// <summary>
        /// Sentinel stored in configuration for an empty value: ValueToDisplay maps it, in any
        /// letter case, to an empty string, and ValueToConfig maps null or empty back to it.
        /// </summary>
        public const string NAVENGINE_NOT_DEFINED = "Not defined";

	    /// <summary>
		/// Converts a NetworkDirection into a string
		/// </summary>
		/// <param name="networkDirection">NetworkDirection</param>
		/// <returns>String</returns>
		public static string NetworkDirectionToString(NetworkDirection networkDirection)
		{
			// Enum values not listed below fall through and return the empty string.
			string ret = string.Empty;
			switch (networkDirection)
			{
				case NetworkDirection.In:
					ret = "In";
					break;
				case NetworkDirection.Out:
					ret = "Out";
					break;
				case NetworkDirection.InOut:
					ret = "In/Out";
					break;
			}
			return ret;
		}

		/// <summary>
		/// Converts a InterfaceType into a string
		/// </summary>
		/// <param name="interfaceType">Interface Type</param>
		/// <returns>String</returns>
		public static string InterfaceTypeToString(InterfaceType interfaceType)
		{
			// Enum values not listed below, such as Undefined, return the empty string.
			string ret = string.Empty;
			switch (interfaceType)
			{
				case InterfaceType.Serial:
					ret = "Serial";
					break;
				case InterfaceType.Ethernet:
                    ret = "Ethernet";
					break;
				case InterfaceType.Analog:
					ret = "Analog";
					break;
		    }
			return ret;
		}

        #endregion

        #region Constructors

        public SharedProperties()
        {
            // Starts from an UndefinedPortSetup; both the initial-value and the current-value
            // events go to OnPortSetupChanged, so subclasses hear about loads and edits alike.
            _portSetup = new DirtyValue<PortSetup>(new UndefinedPortSetup("none"));
            _portSetup.InitialValueChanged += OnPortSetupChanged;
            _portSetup.ValueChanged += OnPortSetupChanged;
            _description = new DirtyValue<string>();
            _cableID = new DirtyValue<string>();
            _enabled = new DirtyValue<bool>();
            HasErrors = false;
        }

        /// <summary>
        /// Copy constructor: builds new DirtyValue wrappers seeded with the original's current
        /// values instead of sharing the original's wrappers.
        /// </summary>
        protected SharedProperties(SharedProperties original)
        {
            _portSetup = new DirtyValue<PortSetup>(original.PortSetup.Value);
            _portSetup.InitialValueChanged += OnPortSetupChanged;
            _portSetup.ValueChanged += OnPortSetupChanged;
            _description = new DirtyValue<string>(original.Description.Value);
            _cableID = new DirtyValue<string>(original.CableID.Value);
            // Seeded from IsDisabled, not the raw flag, so copying an enabled interface whose port
            // setup is invalid gives a copy that starts disabled.
            _enabled = new DirtyValue<bool>(!original.IsDisabled);
            _interfaceName = original.InterfaceName;
            _displayName = original.DisplayName;
            _ioType = original.IOType;
            // Reads the field directly, bypassing any override of the virtual Direction property.
            _direction = original._direction;
            HasErrors = original.HasErrors;
        }
        #endregion

        #region Variables

        private string _interfaceName;
        private string _displayName;
        private InterfaceType _ioType;
        private DirtyValue<PortSetup> _portSetup;
        private DirtyValue<string> _description;
        private NetworkDirection _direction;
        private DirtyValue<string> _cableID;
        private DirtyValue<bool> _enabled;

        #endregion

        #region Properties

        /// <summary>
        /// Static, so one product setting is shared by every instance; ReadOnlyPortSetup depends on
        /// it.
        /// </summary>
        public static TaltezoProduct Product { get; set; } 

        public abstract bool AllowUserEdit
        {
            get;            
        }

        /// <summary>
        /// Get or sets the name of the network device.
        /// </summary>
        public string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
		}

        /// <summary>
        /// Get or sets the name of the network device.
        /// </summary>
        public string DisplayName
        {
            // Falls back to InterfaceName when no display name is set; for example, with no
            // DisplayName parameter loaded it shows the container identifier.
            get 
            {
                if (string.IsNullOrEmpty(_displayName))
                    return InterfaceName;

                return _displayName; 
            }
            protected set { _displayName = value; }
        }

        public DirtyValue<string> Description
		{
			get { return _description; }
		}

		public virtual DirtyValue<PortSetup> PortSetup
		{
			get { return _portSetup; }
		}

        public virtual NetworkDirection Direction
		{
			get { return _direction; }
            set { _direction = value; }
		}

        public InterfaceType IOType
		{
			get { return _ioType; }
            set { _ioType = value; }
		}

        public virtual string Info
        {
            get { return String.Empty; }
        }

        public DirtyValue<string> CableID
        {
            get { return _cableID; }
        }

        public virtual SharedProperties LinkedProperties
        {
            get
            {
                return null;
            }
        }

        public virtual string LinkedMessage
        {
            get
            {
                return String.Empty;
            }
        }

        public bool IsUndefinedPortSetup { get; set; }

        public bool Exclude { get; set; }

        /// <summary>
        /// True when the flag is off or the port setup is invalid, so an enabled interface with an
        /// undefined port setup still reports disabled.
        /// </summary>
        public virtual bool IsDisabled
        {
            get
            {
                string message;
                return !_enabled.Value || CheckPortSetupInvalidity(out message);
            }
        }

        /// <summary>
        /// For products that are neither VMS nor HMS, MRU and GNSS sensors are locked; an undefined
        /// port setup locks any product. Example: product VMS, MRU sensor, defined setup gives
        /// false.
        /// </summary>
        public virtual bool ReadOnlyPortSetup
        {
            get
            {
                bool readOnly = false;
                if (!TaltezoProductUtils.IsVMS(Product) && !TaltezoProductUtils.IsHMS(Product))
                {
                    readOnly = IsMruSensor || IsGnssSensor;
                }
                return readOnly || IsUndefinedPortSetup;
            }
        }

        public virtual bool IsMruSensor
        {
            get { return false; }
        }

        public virtual bool IsGnssSensor
        {
            get { return false; }
        }

        /// <summary>
        /// Enable refuses while the port setup is invalid, returning the check's message and
        /// leaving the flag unchanged; Disable always succeeds.
        /// </summary>
        public virtual bool Enable(out string message)
        {
            if (!CheckPortSetupInvalidity(out message))
            {
                message = string.Empty;
                _enabled.Value = true;
                return true;
            }
            return false;
        }

        public virtual bool Disable(out string message)
        {
            message = string.Empty;
            _enabled.Value = false;
            return true;
        }

        public bool HasErrors { get; set; }

        /// <summary>
        /// Only a serial setup whose port key is None counts; non-serial setups give false.
        /// </summary>
        protected bool IsPortNameNone
		{
			get
			{
				bool ret = false;
                var serialPortSetup = PortSetup.Value as SerialPortSetup;
				if (serialPortSetup != null && 
					serialPortSetup.SerialPortKey.IsNone)
					ret = true;
				return ret;
			}
		}

        protected bool IsPortSetupInvalid
        {
            get
            {
                string message;
                return CheckPortSetupInvalidity(out message);
            }
        }

        protected bool EnableFlagStatus
        {
            get
            {
                return _enabled.Value;
            }
            set
            {
                _enabled.Value = value;
            }
        }
        #endregion

        /// <summary>
        /// Check that the port setup is valid
        /// </summary>
        /// <param name="message">The error message</param>
        /// <returns>True if invalid, otherwise false</returns>
        protected bool CheckPortSetupInvalidity(out string message)
        {
            message = string.Empty;
            bool ret = false;

            // Serial interfaces are invalid when the setup is not serial, is None, or has an
            // unknown electrical interface on a port that the mapper marks as user-defined.
            if (IOType == InterfaceType.Serial)
            {
                var serialPortSetup = PortSetup.Value as SerialPortSetup;
                if (serialPortSetup == null)
                {
                    message = "Interface is not configured as serial port";
                    ret = true;
                }
                else if (PortSetup.Value.IsNone)
                {
                    message = "The interface's port setup is undefined";
                    ret = true;
                }
                else if (serialPortSetup.ElectricalInterface ==
                         SerialPortSetup.EElectricalInterface.Unknown)
                {
                    // An unknown electrical interface is an error only when the mapper reports the
                    // "user" type for this port name, compared ignoring case; otherwise it passes.
                    string electricType =
                        NavEngineInterfaceMapper.Instance.GetElectricType(serialPortSetup.SerialPortKey.PortName);
                    if (string.Equals(electricType, "user", StringComparison.OrdinalIgnoreCase))
                    {
                        message = "Electrical interface must be specified";
                        ret = true;
                    }
                }
                else
                    ret = false;
            }
            else
            {
                // Non-serial interfaces are invalid when the setup is None or an
                // UndefinedPortSetup, or when the type itself is Undefined.
                ret = PortSetup.Value.IsNone || PortSetup.Value is UndefinedPortSetup ||
                      IOType == InterfaceType.Undefined;
                if (ret)
                    message = "The interface's port setup is undefined";
            }
            return ret;
        }

        /// <summary>
        /// Checks every parameter for an empty value and still loads the rest; when several are
        /// empty, error keeps only the last message, but success stays false.
        /// </summary>
        public virtual bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool success = true;
		    error = String.Empty;

			foreach (IStorageParameter parameter in container.Parameters)
			{
                // Only Description and CableId may be empty by default; subclasses widen this
                // through AcceptEmpty.
                if ((String.IsNullOrEmpty((String)parameter.Value) && !AcceptEmpty(parameter)))
				{
                    error = ConstructErrorMessage(container, parameter);
					success = false;
				}

				switch (parameter.Identifier)
				{
					case "Description":
						// A stored "Not defined" shows as an empty description.
						Description.InitialValue = ValueToDisplay(parameter.Value.ToString());
						break;
                    case "PortSetup":
                        // IOType is derived from PortSetup.Value, so it must follow the
                        // InitialValue assignment.
                        var networkInterfaceInfo = ParseUtilities.ParseNetworkInterface(parameter.Value.ToString());
                        PortSetup.InitialValue = networkInterfaceInfo.PortSetup;
                        IsUndefinedPortSetup = networkInterfaceInfo.IsUndefined;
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

		    // Assigned after the loop, so InterfaceName always becomes the container identifier,
		    // which DisplayName falls back to.
		    InterfaceName = container.Identifier;
			return success;
		}

        /// <summary>
        /// Identifiers are compared ignoring case, so "cableid" is accepted as well.
        /// </summary>
        protected virtual bool AcceptEmpty(IStorageParameter parameter)
        {
            return String.Equals(parameter.Identifier, "Description", StringComparison.OrdinalIgnoreCase) || String.Equals(parameter.Identifier, "CableId", StringComparison.OrdinalIgnoreCase);
        }

		/// <summary>
		/// A null container returns false; otherwise only parameters already in the container are
		/// updated, clean values are skipped, and the result is true.
		/// </summary>
		public virtual bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
		    if (container == null)
				return false;

		    bool success = true;
		    foreach (IStorageParameter parameter in container.Parameters)
		    {
		        switch (parameter.Identifier)
		        {
		            case "Description":
                        if (!Description.IsDirty)
		                    continue;
		                // After writing, the flag is reset so that a second Save with no new edits
		                // writes nothing.
		                parameter.Value = ValueToConfig(Description.Value);
		                Description.ResetDirtyFlag();
		                break;
                    case "PortSetup":
                        if (!PortSetup.IsDirty)
		                    continue;
                        // Formatted by PreparePortSetupForSave, which decides whether the "async "
                        // prefix is added.
                        parameter.Value = PreparePortSetupForSave(this);
		                PortSetup.ResetDirtyFlag();
		                break;
		            case "CableId":
                        if (!CableID.IsDirty)
		                    continue;
                        parameter.Value = ValueToConfig(CableID.Value);
		                CableID.ResetDirtyFlag();
		                break;
                    case "Enable":
		                if (!_enabled.IsDirty)
		                    continue;
                        parameter.Value = ParseUtilities.BooleanToString(_enabled.Value);
		                _enabled.ResetDirtyFlag();
		                break;
                }
            }
            InterfaceName = container.Identifier;
            return success;
		}

        /// <summary>
        /// Example: "not defined" becomes an empty string; any other text is returned unchanged.
        /// </summary>
        protected static string ValueToDisplay(string value)
        {
            if (String.Equals(value, NAVENGINE_NOT_DEFINED, StringComparison.OrdinalIgnoreCase))
                return String.Empty;
            return value;
        }

        /// <summary>
        /// Example: null or an empty string becomes "Not defined", so the stored parameter is never
        /// empty.
        /// </summary>
        protected static string ValueToConfig(string value)
        {
            if (String.IsNullOrEmpty(value))
                return NAVENGINE_NOT_DEFINED;
            return value;
        }

        protected string ConstructErrorMessage(IStorageContainer container, IStorageParameter parameter)
        {
           // Example: container "Gyro1" and parameter "PortSetup" give "Input/Output: Possible
           // error in parameter Gyro1.PortSetup."
           return String.Format("Input/Output: Possible error in parameter {0}.{1}.", container.Identifier, parameter.Identifier); 
        }

        /// <summary>
        /// A null value returns false; otherwise the stored value is converted to T with the
        /// framework culture, and only FormatException and InvalidCastException are turned into
        /// false.
        /// </summary>
        protected static bool ValueIsEqual<T>(IStorageParameter parameter, T value)
		{
            bool ret = false;
            if (value != null)
            {
            try
            {
                ret = ((T)Convert.ChangeType(parameter.Value, typeof(T), ENFormat.FrameworkCulture)).Equals(value);
            }
            catch (FormatException) { /* Ignore and return false */ }
            catch (InvalidCastException) { /* Ignore and return false */ }
            }                                                    
            return ret;
		}

        public static string PreparePortSetupForSave(SharedProperties properties)
        {
            string value = String.Empty;
            // Any IOType not listed below leaves the result as the empty string.
            switch (properties.IOType)
            {
                case InterfaceType.Serial:
                    // MRU, GNSS, interface names starting with "nmea" in any case, and None setups
                    // are stored without the "async " prefix; for example "NMEA_In" gets no
                    // prefix.
                    if (properties.IsMruSensor || properties.IsGnssSensor || properties.InterfaceName.ToLower().StartsWith("nmea") || properties.PortSetup.Value.IsNone)
                    {
                        value = PortSetupAsyncPrefix(properties.PortSetup.Value, false);
                    }
                    else
                    {
                        value = PortSetupAsyncPrefix(properties.PortSetup.Value, true);
                    }
                    break;
                case InterfaceType.Undefined:
                case InterfaceType.Ethernet:
                case InterfaceType.Analog:
                    value = properties.PortSetup.Value.ToConfigString();
                    break;
            }
            return value;
        }

        /// <summary>
        /// Empty hook that subclasses override to react to port setup changes from either Load or
        /// edits.
        /// </summary>
        protected virtual void OnPortSetupChanged(object sender, EventArgs e)
        {
        }

        private static string PortSetupAsyncPrefix(PortSetup portSetup, bool prefix)
        {
            string value;
            // The prefix is applied only when it is requested and the setup really is a
            // SerialPortSetup; every other setup gets its plain config string.
            if (portSetup is SerialPortSetup)
            {
                if (prefix)
                    value = "async " + portSetup.ToConfigString();
                else
                    value = portSetup.ToConfigString();
            }
            else
                value = portSetup.ToConfigString();
            return value;
        }
    }
}
