/*
 * Holds the editable settings of a DGNSS correction link, each as a DirtyValue that separates the
 * loaded value from later edits, and maps them to and from storage parameters. Static helpers
 * convert the link format, the roll-byte order and the 6-of-8 option between enum values, numeric
 * storage codes and display text. Load reads parameters into initial values, and Save writes back
 * only changed values, into parameters already present in the container. An RTCM link from the
 * matching supplier can pair with a DGPS 464 radio. Edits to Type or Supplier, enabling and
 * disabling each register or release the radio through RadioManager, and every pairing change
 * raises Dgps464RadioUpdated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using static Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation.CommunicationModel;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	public class DgnssProperties : SharedProperties
	{
		/// <summary>
		/// Stored in AntennaID when the loaded antenna text is not an integer. Save writes
		/// NAVENGINE_NOT_DEFINED in its place.
		/// </summary>
		public const int NO_ANTENNA_ID = -1;

		private DirtyValue<string> _name;
		private DirtyValue<bool> _shortRange;
		private DirtyValue<string> _supplier;
		private DirtyValue<int> _timeout;
		private DirtyValue<EDGNSSType> _type;
		/// <summary>
		/// Type taken from Type.Value right after loading. Enable restores it when the current type
		/// is NONE.
		/// </summary>
		private EDGNSSType _initialType;
		private DirtyValue<int> _ggaInterval;
		private DirtyValue<bool> _linkConfiguresIalaReceiver;
		private DirtyValue<int> _antennaID;
		/// <summary>
		/// Radio currently paired with this link, or null. Only RegisterWithRadio sets it and only
		/// UnregisterRadio clears it.
		/// </summary>
		private Dgps464Properties _radio;

		public event EventHandler<Dgps464RadioEventArgs> Dgps464RadioUpdated;

		public DgnssProperties()
		{
			_name = new DirtyValue<string>();
			_shortRange = new DirtyValue<bool>();
			_supplier = new DirtyValue<string>();
			// Supplier and Type together decide whether a radio is supported, so a change to
			// either one re-runs OnUpdateDgps464RadioStatus.
			_supplier.ValueChanged += OnUpdateDgps464RadioStatus;
			_timeout = new DirtyValue<int>();
			_type = new DirtyValue<EDGNSSType>();
			_type.ValueChanged += OnUpdateDgps464RadioStatus;
			_ggaInterval = new DirtyValue<int>();
			_linkConfiguresIalaReceiver = new DirtyValue<bool>();
			_antennaID = new DirtyValue<int>();
		}

		public DirtyValue<string> Name { get { return _name; } }

		public DirtyValue<bool> ShortRange { get { return _shortRange; } }

		public DirtyValue<string> Supplier { get { return _supplier; } }

		public DirtyValue<int> AntennaID { get { return _antennaID; } }

		public DirtyValue<int> Timeout { get { return _timeout; } }

		public DirtyValue<EDGNSSType> Type { get { return _type; } }

		public DirtyValue<int> GgaInterval { get { return _ggaInterval; } }

		private DirtyValue<bool> ConfiguresIALAReceiver { get { return _linkConfiguresIalaReceiver; } }

		public Dgps464Properties Radio { get { return _radio; } }

		public IDgps464RadioManager RadioManager { get; set; }

		public override bool IsDisabled
		{
			// A link whose format is NONE counts as disabled, even when the base state is enabled.
			get { return Type.Value == EDGNSSType.NONE || base.IsDisabled; }
		}

		public static EDGNSSType ParseDGNSSType(string dgnssTypeString)
		{
			// Matching ignores case after trimming. Any other text, including empty text, yields
			// NONE, and a null string throws on ToLower.
			switch (dgnssTypeString.ToLower().Trim())
			{
				case "rtcm2": return EDGNSSType.RTCM2;
				case "cmr": return EDGNSSType.CMR;
				case "hp/xp/g2": return EDGNSSType.HPXPG2;
				case "ais": return EDGNSSType.AIS;
				case "rtcm3": return EDGNSSType.RTCM3;
				default: return EDGNSSType.NONE;
			}
		}

		public static EDGNSSType ParseDGNSSTypeNumber(string dgnssTypeNumberString)
		{
			// The numeric codes equal the enum values, so EDGNSSTypeToString output reads back to
			// the same type, for example '5' to RTCM3 and '0' to NONE.
			switch (dgnssTypeNumberString.ToLower().Trim())
			{
				case "1": return EDGNSSType.RTCM2;
				case "2": return EDGNSSType.CMR;
				case "3": return EDGNSSType.HPXPG2;
				case "4": return EDGNSSType.AIS;
				case "5": return EDGNSSType.RTCM3;
				default: return EDGNSSType.NONE;
			}
		}

		public static string EDGNSSTypeToString(EDGNSSType dgnssType)
		{
			switch (dgnssType)
			{
				case EDGNSSType.RTCM2: return "1";
				case EDGNSSType.CMR: return "2";
				case EDGNSSType.HPXPG2: return "3";
				case EDGNSSType.AIS: return "4";
				case EDGNSSType.RTCM3: return "5";
				default: return "0";
			}
		}

		public static string EDGNSSTypeToFriendlyString(EDGNSSType dgnssType)
		{
			switch (dgnssType)
			{
				case EDGNSSType.RTCM2: return "RTCM v2";
				case EDGNSSType.CMR: return "CMR";
				case EDGNSSType.HPXPG2: return "HP/XP/G2";
				case EDGNSSType.AIS: return "AIS";
				case EDGNSSType.RTCM3: return "RTCM v3";
				default: return "NONE";
			}
		}

		public static ERollBytes ParseERollBytesNumber(string rollBytesString)
		{
			switch (rollBytesString.ToLower().Trim())
			{
				case "0": return ERollBytes.LSB_FIRST;
				case "1": return ERollBytes.MSB_FIRST;
				default: return ERollBytes._UNKNOWN;
			}
		}

		public static ERollBytes ParseERollBytes(string rollBytesString)
		{
			// Input is lower-cased before matching, so text from ERollBytesToFriendlyString, such
			// as 'MSB first (roll ON)', parses back to the same value.
			switch (rollBytesString.ToLower().Trim())
			{
				case "lsb first (roll off)": return ERollBytes.LSB_FIRST;
				case "msb first (roll on)": return ERollBytes.MSB_FIRST;
				default: return ERollBytes._UNKNOWN;
			}
		}

		public static string ERollBytesToString(ERollBytes rollBytes)
		{
			switch (rollBytes)
			{
				case ERollBytes.LSB_FIRST: return "0";
				case ERollBytes.MSB_FIRST: return "1";
				default: return "";
			}
		}

		public static string ERollBytesToFriendlyString(ERollBytes rollBytes)
		{
			switch (rollBytes)
			{
				case ERollBytes.LSB_FIRST: return "LSB first (roll OFF)";
				case ERollBytes.MSB_FIRST: return "MSB first (roll ON)";
				default: return "";
			}
		}

		public static E6of8 Parse6of8(string sixOfEight)
		{
			switch (sixOfEight.ToLower().Trim())
			{
				case "6/8": return E6of8.SIX_OF_EIGHT;
				case "8/8": return E6of8.EIGHT_OF_EIGHT;
				default: return E6of8._UNKNOWN;
			}
		}

		public static E6of8 Parse6of8Number(string sixOfEight)
		{
			// The codes follow the enum values: '0' is eight of eight and '1' is six of eight.
			switch (sixOfEight.ToLower().Trim())
			{
				case "0": return E6of8.EIGHT_OF_EIGHT;
				case "1": return E6of8.SIX_OF_EIGHT;
				default: return E6of8._UNKNOWN;
			}
		}

		public static string E6of8ToString(E6of8 sixOfEight)
		{
			switch (sixOfEight)
			{
				case E6of8.SIX_OF_EIGHT: return "1";
				case E6of8.EIGHT_OF_EIGHT: return "0";
				default: return string.Empty;
			}
		}

		public static string E6of8ToFriendlyString(E6of8 sixOfEight)
		{
			switch (sixOfEight)
			{
				case E6of8.SIX_OF_EIGHT: return "6/8";
				case E6of8.EIGHT_OF_EIGHT: return "8/8";
				default: return "";
			}
		}

		public static bool SupportsDgps464(EDGNSSType type, string supplier)
		{
			// Only RTCM links from supplier "NORROTRO" (any case) can pair with a radio.
			return IsRtcm(type) && string.Equals(supplier, "NORROTRO", StringComparison.OrdinalIgnoreCase);
		}

		public static bool IsRtcm(EDGNSSType type)
		{
			return type == EDGNSSType.RTCM2 || type == EDGNSSType.RTCM3;
		}

		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			// Base parameters load first. The base result is what gets returned, and parsing
			// problems below never change it.
			bool result = base.Load(container, externals, out error);

			foreach (IStorageParameter parameter in container.Parameters)
			{
				string text = parameter.Value.ToString();
				// Identifiers are matched case-sensitively here, whereas Save lower-cases them
				// before matching.
				switch (parameter.Identifier)
				{
					case "Antenna":
						int antenna;
						if (int.TryParse(text, NumberStyles.Integer, ENFormat.FrameworkCulture, out antenna))
						{
							AntennaID.InitialValue = antenna;
						}
						else
						{
							// Unparseable antenna text falls back to the sentinel. An unparseable
							// Timeout is left unchanged, and an unparseable GGA interval becomes
							// 0.
							AntennaID.InitialValue = NO_ANTENNA_ID;
						}
						break;
					case "Name":
						Name.InitialValue = ValueToDisplay(text);
						break;
					case "ShortRange":
						ShortRange.InitialValue = ParseUtilities.ParseBooleanFromString(text);
						break;
					case "Supplier":
						Supplier.InitialValue = text;
						break;
					case "Timeout":
						int timeout;
						if (int.TryParse(text, NumberStyles.Integer, ENFormat.FrameworkCulture, out timeout))
						{
							Timeout.InitialValue = timeout;
						}
						break;
					case "Type":
						Type.InitialValue = ParseDGNSSTypeNumber(text);
						_initialType = Type.Value;
						break;
					case "IalaConfig":
						ConfiguresIALAReceiver.InitialValue = ParseUtilities.ParseBooleanFromString(text);
						break;
					case "NmeaGgaInterval":
						int interval;
						if (int.TryParse(text, NumberStyles.Integer, ENFormat.FrameworkCulture, out interval))
						{
							GgaInterval.InitialValue = interval;
						}
						else
						{
							GgaInterval.InitialValue = 0;
						}
						break;
				}
			}

			// The direction is always set to inbound after loading, whatever the container held.
			Direction = NetworkDirection.In;
			return result;
		}

		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			// Only parameters already in the container are updated; Save adds none.
			bool result = base.Save(container, externals);

			foreach (IStorageParameter parameter in container.Parameters)
			{
				switch (parameter.Identifier.ToLower())
				{
					case "antenna":
						// Antenna, Timeout and the GGA interval are also skipped when ValueIsEqual
						// reports that the stored value already matches. In that case their dirty
						// flag stays set.
						if (AntennaID.IsDirty && !ValueIsEqual(parameter, AntennaID.Value))
						{
							// The sentinel -1 is written as NAVENGINE_NOT_DEFINED rather than as a
							// number.
							parameter.Value = AntennaID.Value == NO_ANTENNA_ID
								? NAVENGINE_NOT_DEFINED
								: AntennaID.Value.ToString(ENFormat.FrameworkCulture);
							AntennaID.ResetDirtyFlag();
						}
						break;
					case "name":
						if (Name.IsDirty)
						{
							parameter.Value = ValueToConfig(Name.Value);
							Name.ResetDirtyFlag();
						}
						break;
					case "shortrange":
						if (ShortRange.IsDirty)
						{
							parameter.Value = ParseUtilities.BooleanToString(ShortRange.Value);
							ShortRange.ResetDirtyFlag();
						}
						break;
					case "supplier":
						if (Supplier.IsDirty)
						{
							parameter.Value = Supplier.Value;
							Supplier.ResetDirtyFlag();
						}
						break;
					case "timeout":
						if (Timeout.IsDirty && !ValueIsEqual(parameter, Timeout.Value))
						{
							parameter.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
							Timeout.ResetDirtyFlag();
						}
						break;
					case "type":
						if (Type.IsDirty)
						{
							parameter.Value = EDGNSSTypeToString(Type.Value);
							Type.ResetDirtyFlag();
						}
						break;
					case "ialaconfig":
						if (ConfiguresIALAReceiver.IsDirty)
						{
							parameter.Value = ParseUtilities.BooleanToString(ConfiguresIALAReceiver.Value);
							ConfiguresIALAReceiver.ResetDirtyFlag();
						}
						break;
					case "nmeaggainterval":
						if (GgaInterval.IsDirty && !ValueIsEqual(parameter, GgaInterval.Value))
						{
							parameter.Value = GgaInterval.Value.ToString(ENFormat.FrameworkCulture);
							GgaInterval.ResetDirtyFlag();
						}
						break;
				}
			}

			return result;
		}

		public override bool AllowUserEdit
		{
			get { return true; }
		}

		public override bool Enable(out string message)
		{
			message = string.Empty;
			// With no format set, the format from loading is restored. If the link was loaded
			// without a format, enabling fails with a message.
			if (Type.Value == EDGNSSType.NONE)
			{
				if (_initialType != EDGNSSType.NONE)
				{
					Type.Value = _initialType;
				}
				else
				{
					message = "Interface cannot be enabled before link format is set";
					return false;
				}
			}

			// base.Enable replaces any message. On success a radio pairing is attempted, and its
			// outcome does not affect the return value.
			if (base.Enable(out message))
			{
				RegisterWithFirstAvailableRadio();
				return true;
			}
			return false;
		}

		public override bool Disable(out string message)
		{
			message = string.Empty;
			// A link that is already disabled, which includes one with format NONE, returns true
			// without calling the base or releasing its radio.
			if (IsDisabled)
			{
				return true;
			}

			bool disabled = base.Disable(out message);
			if (disabled)
			{
				ReleaseRadio();
			}
			return disabled;
		}

		public bool RegisterWithRadio(Dgps464Properties radio, bool newRegistration)
		{
			bool registered = false;
			// Pairing needs no radio already held on this link, a non-null radio, and a supported
			// type and supplier.
			if (_radio == null && radio != null && SupportsDgps464(Type.Value, Supplier.Value))
			{
				// A new registration pairs with any radio. Otherwise the radio's LinkId must equal
				// this link's InterfaceName, ignoring case, so a radio that already names this
				// link can pair without a new registration.
				if (newRegistration || string.Equals(InterfaceName, radio.LinkId, StringComparison.OrdinalIgnoreCase))
				{
					_radio = radio;
					// The back-link keeps each side pointing at the other until UnregisterRadio
					// clears both.
					_radio.Link = this;
					registered = true;
					OnDgps464RadioUpdated(new Dgps464RadioEventArgs(radio));
				}
			}
			return registered;
		}

		public Dgps464Properties UnregisterRadio()
		{
			if (_radio == null)
			{
				return null;
			}

			string message;
			Dgps464Properties radio = _radio;
			// The radio is disabled before both links are cleared. The event carries the released
			// radio so listeners know which one changed.
			radio.Disable(out message);
			_radio.Link = null;
			_radio = null;
			OnDgps464RadioUpdated(new Dgps464RadioEventArgs(radio));
			return radio;
		}

		public bool RegisterWithFirstAvailableRadio()
		{
			// Returns true at once when a radio is held. Otherwise RadioManager must be assigned,
			// because it is called whenever the type and supplier support a radio.
			return _radio != null || (SupportsDgps464(Type.Value, Supplier.Value) && RadioManager.RegisterWithFirstAvailableRadio(this));
		}

		public void ReleaseRadio()
		{
			if (_radio != null)
			{
				// The manager is asked only when a radio is held, so releasing an unpaired link
				// does nothing.
				RadioManager.ReleaseRadio(this);
			}
		}

		protected override void OnPortSetupChanged(object sender, EventArgs e)
		{
			base.OnPortSetupChanged(sender, e);
			SerialPortSetup serialSetup = PortSetup.Value as SerialPortSetup;
			// The IALA flag is true only for a serial port named 'IALA', in any case. Any other
			// setup, including a non-serial one, clears it.
			ConfiguresIALAReceiver.Value = serialSetup != null
				&& string.Equals(serialSetup.SerialPortKey.PortName, "IALA", StringComparison.OrdinalIgnoreCase);
		}

		private bool SaveDgps464ConfigSettings(IDictionary<string, IStorageContainer> externals)
		{
			// Returns false when the externals lack a 'Dgps464' container and true when no radio
			// is paired. Otherwise it returns the paired radio's own Save result.
			if (!externals.ContainsKey("Dgps464"))
			{
				return false;
			}

			IStorageContainer container = externals["Dgps464"];
			if (_radio != null)
			{
				return _radio.Save(container, null);
			}
			return true;
		}

		private void OnUpdateDgps464RadioStatus(object sender, EventArgs e)
		{
			// A link that now supports a radio tries to pair and warns the user when none is free.
			// One that no longer supports a radio releases it.
			if (SupportsDgps464(Type.Value, Supplier.Value))
			{
				if (!RegisterWithFirstAvailableRadio())
				{
					CaldeviaMessageBox.Show("No DGPS 464 radio link is available", "Radio is unavailable", MessageButtons.OK, MessageIcons.Warning);
				}
			}
			else
			{
				ReleaseRadio();
			}
		}

		private void OnDgps464RadioUpdated(Dgps464RadioEventArgs e)
		{
			if (Dgps464RadioUpdated != null)
			{
				Dgps464RadioUpdated(this, e);
			}
		}

		public enum E6of8
		{
			/// <summary>
			/// The numeric values match the storage codes used by Parse6of8Number and
			/// E6of8ToString.
			/// </summary>
			_UNKNOWN = -1,
			EIGHT_OF_EIGHT = 0,
			SIX_OF_EIGHT = 1,
		}

		public enum EDGNSSType
		{
			/// <summary>
			/// Values 1 to 5 are the numeric codes stored under 'Type'.
			/// </summary>
			NONE = 0,
			RTCM2 = 1,
			CMR = 2,
			HPXPG2 = 3,
			AIS = 4,
			RTCM3 = 5,
		}

		public enum ERollBytes
		{
			_UNKNOWN = -1,
			LSB_FIRST = 0,
			MSB_FIRST = 1,
		}
	}
}
