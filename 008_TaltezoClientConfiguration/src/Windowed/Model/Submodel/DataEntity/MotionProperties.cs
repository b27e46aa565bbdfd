/*
 * Maps motion data formats to display strings and back, and adds motion-specific settings to the
 * shared interface properties, persisted through a storage container. Load lets the base class
 * read the common parameters first, then matches each identifier case-insensitively. Plain
 * properties are set directly; the dirty-tracked priorities and statistics flag get initial
 * values. Save also runs the base save first and writes every plain value each time, but writes a
 * dirty-tracked value only when it differs from the stored text, then clears its flag. Parsing
 * depends on the description strings, so the two methods must stay in step.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	/// <summary>
	/// Parsing and display share one string table, so text parses back only if it equals a
	/// description, ignoring case.
	/// </summary>
	internal static class MotionDataFormatConversion
	{
		public static MotionDataFormatType ParseMotionDataFormatTypeShort(string nmeaType)
		{
			// Scans every enum member in order; for example "seapath binary 22" matches
			// SeapathBinary22. A null argument throws on the Equals call.
			foreach (MotionDataFormatType rt in Enum.GetValues(typeof(MotionDataFormatType)))
			{
				if (nmeaType.Equals(MotionDataFormatTypeToString(rt), StringComparison.OrdinalIgnoreCase))
					return rt;
			}

			// Text that matches no description falls back to Unknown instead of throwing.
			return MotionDataFormatType.Unknown;
		}

		/// <summary>
		/// Delegates to the description, so short names and display texts are the same strings.
		/// </summary>
		public static string MotionDataFormatTypeToString(MotionDataFormatType motionDataFormat)
		{
			return GetMotionDataFormatDescription(motionDataFormat);
		}

		public static string GetMotionDataFormatDescription(MotionDataFormatType motionDataFormat)
		{
			switch (motionDataFormat)
			{
				case MotionDataFormatType.SeapathBinary22: return "Seapath Binary 22";
				case MotionDataFormatType.SeapathBinary27: return "Seapath Binary 27";
				case MotionDataFormatType.VMMMru: return "VMM MRU";
				case MotionDataFormatType.VMMMru6DofStatus: return "VMM MRU + status + 6DOF";
				case MotionDataFormatType.VMMMruStatus: return "VMM MRU + status";
				case MotionDataFormatType.MRUNormal: return "MRU Normal *";
				case MotionDataFormatType.SeapathBinary3: return "Seapath Binary 3 *";
				case MotionDataFormatType.EM3000: return "EM3000 *";
				case MotionDataFormatType.PSXN: return "PSXN *";
				// Members with no case here, such as Unknown, display as "(n/a)".
				default: return "(n/a)";
			}
		}
	}

    /// <summary>
    /// The direction is fixed when the object is built, not taken from the port setup.
    /// </summary>
    public class MotionProperties : SharedProperties
    {
	    #region Creation

	    private NetworkDirection _direction;

	    public MotionProperties(NetworkDirection direction)
	    {
		    _direction = direction;
		    // The dirty-tracked values are created here, so Load can set their initial values and
		    // Save can read IsDirty with no null checks.
		    NavPriority = new DirtyValue<int>();
		    TimePriority = new DirtyValue<int>();
		    LogStatistics = new DirtyValue<bool>();
	    }

	    #endregion Creation

	    #region INetworkInterface-implementation

	    public override NetworkDirection Direction
	    {
		    get { return _direction; }
	    }

	    #endregion INetworkInterface-implementation

	    /// <summary>
	    /// These four are plain properties with no dirty tracking, so Save writes them every time.
	    /// </summary>
	    public Boolean IgnoreCRC { get; set; }

	    public decimal DataTimeout { get; set; }

	    public decimal ReadTimeOut { get; set; }

	    public MotionDataFormatType MotionDataFormat { get; set; }

	    public DirtyValue<int> NavPriority { get; private set; }

	    public DirtyValue<int> TimePriority { get; private set; }

	    public DirtyValue<bool> LogStatistics { get; private set; }

	    #region IStorableEntity-implementation

	    public override Boolean Load(IStorageContainer container, IDictionary<String, IStorageContainer> externals, out String error)
	    {
		    // The base result and error are passed through unchanged. A malformed format, timeout
		    // or flag value throws from Convert instead of returning false.
		    var result = base.Load(container, externals, out error);

		    foreach (IStorageParameter parameter in container.Parameters)
		    {
			    if (parameter != null)
			    {
				    // Identifiers are lowercased, so matching is case-insensitive here, unlike the
				    // base class switch.
				    switch (parameter.Identifier.ToString().ToLower())
				    {
					    case "dataformat":
						    // The number is cast without a range check; an undefined number gives
						    // an enum value with no description, shown as "(n/a)".
						    MotionDataFormat = (MotionDataFormatType)Convert.ToInt32(parameter.Value, ENFormat.FrameworkCulture);
						    break;
					    case "readtimeout":
						    ReadTimeOut = Convert.ToDecimal(parameter.Value, ENFormat.FrameworkCulture);
						    break;
					    case "datatimeout":
						    DataTimeout = Convert.ToDecimal(parameter.Value, ENFormat.FrameworkCulture);
						    break;
					    case "ignorecrc":
						    // Only the integer 1 means true; 0, 2 or any other integer gives
						    // false.
						    IgnoreCRC = Convert.ToInt32(parameter.Value, ENFormat.FrameworkCulture) == 1;
						    break;
					    case "navpriority":
						    int propertyValue;
						    // TryParse makes non-integer text load as priority 0 instead of
						    // throwing.
						    if (Int32.TryParse(parameter.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out propertyValue))
						    {
							    NavPriority.InitialValue = propertyValue;
						    }
						    else
						    {
							    NavPriority.InitialValue = 0;
						    }
						    break;
					    case "timesyncpriority":
						    int propertyValue2;
						    if (Int32.TryParse(parameter.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out propertyValue2))
						    {
							    TimePriority.InitialValue = propertyValue2;
						    }
						    else
						    {
							    TimePriority.InitialValue = 0;
						    }
						    break;
					    case "logstatistics":
						    LogStatistics.InitialValue = Convert.ToInt32(parameter.Value, ENFormat.FrameworkCulture) == 1;
						    break;
				    }
			    }
		    }

		    return result;
	    }

	    public override Boolean Save(IStorageContainer container, IDictionary<String, IStorageContainer> externals)
	    {
		    // The base class writes the shared parameters first, and its result is returned
		    // unchanged.
		    var result = base.Save(container, externals);

		    PortSetup portSetup = null;
		    // Only an Ethernet interface with a UDP setup exports address and port. Otherwise
		    // udpPortSetup is null, and those parameters keep their stored text.
		    if (IOType == InterfaceType.Ethernet)
		    {
			    portSetup = this.PortSetup.Value;
		    }
			UdpPortSetup udpPortSetup = portSetup as UdpPortSetup;

		    if (MotionDataFormat != MotionDataFormatType.SeapathBinary22)
		    {	// disallow ignore crc if not seapath22
			    // This changes the in-memory property as well, so after Save IgnoreCRC reads false
			    // for any other format.
			    IgnoreCRC = false;
		    }

		    foreach (IStorageParameter parameter in container.Parameters)
		    {
			    switch (parameter.Identifier.ToString().ToLower())
				{
					// The enum is stored as its integer, matching the cast in Load.
					case "dataformat": parameter.Value = Convert.ToInt32(MotionDataFormat, ENFormat.FrameworkCulture).ToString(); break;
					case "readtimeout": parameter.Value = ReadTimeOut.ToString(ENFormat.FrameworkCulture); break;
					case "datatimeout": parameter.Value = DataTimeout.ToString(ENFormat.FrameworkCulture); break;
					// Writing "1" or "0" keeps Load's equals-1 test consistent.
					case "ignorecrc": parameter.Value = IgnoreCRC ? "1" : "0"; break;
					case "udpaddress":
						if (udpPortSetup != null) { parameter.Value = udpPortSetup.RemoteIp; }
						break;
					case "udpport":
						if (udpPortSetup != null)
						{
							// An inbound interface stores its local listening port; Out and InOut
							// both take the remote port.
							parameter.Value = (
								Direction == NetworkDirection.In ? udpPortSetup.UdpPortKey.LocalPort : udpPortSetup.UdpPortKey.RemotePort
							);
						}
						break;
					// Stores the enum member name, for example "Ethernet".
					case "interfacetype": parameter.Value = IOType.ToString(); break;
					case "navpriority":
						// Example: stored "3" and a dirty value of 3 means no write, and the dirty
						// flag stays set. Unparsable stored text counts as unequal and is
						// overwritten.
						if (NavPriority.IsDirty && (!ValueIsEqual(parameter, NavPriority.Value)))
						{
							parameter.Value = NavPriority.Value.ToString(ENFormat.FrameworkCulture);
							NavPriority.ResetDirtyFlag();
						}
						break;
					case "timesyncpriority":
						if (TimePriority.IsDirty && (!ValueIsEqual(parameter, TimePriority.Value)))
						{
							parameter.Value = TimePriority.Value.ToString(ENFormat.FrameworkCulture);
							TimePriority.ResetDirtyFlag();
						}
						break;
					case "logstatistics":
						// Converting stored "1" or "0" to bool fails inside ValueIsEqual, so a
						// dirty flag always leads to a rewrite here.
						if (LogStatistics.IsDirty && (!ValueIsEqual(parameter, LogStatistics.Value)))
						{
							parameter.Value = (LogStatistics.Value ? "1" : "0");
							LogStatistics.ResetDirtyFlag();
						}
						break;
				}
		    }

		    return result;
	    }

	    #endregion IStorableEntity-implementation

	    public override bool AllowUserEdit
	    {
			get { return true; }
	    }
    }
}
