/*
 * Holds the editable settings of a radio link: link type, frequency, name and timeout, each
 * tracked for changes, plus a vessel ID kept in one shared nested object. Load reads the link's
 * own parameters and then the vessel ID from the external "Vcu" container. Save writes back only
 * changed values and then the vessel ID, and both methods return false if either part fails. The
 * static helpers check frequencies against the TDMA bands and convert link types to and from the
 * numeric codes used in storage.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	internal class RadioLinkProperties : SharedProperties
	{
		private readonly DirtyValue<ERadioLinkType> _type;
		private readonly DirtyValue<double> _frequency;
		private readonly DirtyValue<string> _name;
		private readonly DirtyValue<int> _timeOut;

		public RadioLinkProperties()
		{
			_type = new DirtyValue<ERadioLinkType>();
			_frequency = new DirtyValue<double>();
			_name = new DirtyValue<string>();
			_timeOut = new DirtyValue<int>();
		}

		public DirtyValue<ERadioLinkType> Type
		{
			get { return _type; }
		}

		public DirtyValue<double> Frequency
		{
			get { return _frequency; }
		}

		public DirtyValue<string> Name
		{
			get { return _name; }
		}

		public DirtyValue<int> TimeOut
		{
			get { return _timeOut; }
		}

		public override bool IsDisabled
		{
			// A link of type None counts as disabled even when the shared settings say it is
			// enabled.
			get { return Type.Value == ERadioLinkType.None || base.IsDisabled; }
		}

		public override bool AllowUserEdit
		{
			get { return true; }
		}

		public override NetworkDirection Direction
		{
			get { return NetworkDirection.InOut; }
		}

		public static bool UserCanChangeFrequency(TaltezoProduct product)
		{
			// Frequency is editable for any product that is not DARPS, and for DARPS only on a
			// slave.
			return !(TaltezoProductUtils.IsDARPS(product)) || TaltezoProductUtils.IsDARPSSlave(product);
		}

		/// <summary>
		/// Each TDMA type has its own band. A frequency inside the band is checked against the 12.5
		/// grid; one outside it fails, with adjustedFrequency set to the band's lower edge, so
		/// TDMA_455 with 450000 gives 453200. Every other type fails too, and the frequency is
		/// passed back unchanged.
		/// </summary>
		public static bool ValidateFrequencyForType(ERadioLinkType type, double frequency, out double adjustedFrequency)
		{
			bool isOk = false;

			switch (type)
			{
				case ERadioLinkType.TDMA_450:
					if (frequency >= 450000d && frequency <= 453187d)
						isOk = ValidateFrequency(frequency, out adjustedFrequency);
					else
						adjustedFrequency = 450000d;
					break;
				case ERadioLinkType.TDMA_455:
					if (frequency >= 453200d && frequency <= 456387d)
						isOk = ValidateFrequency(frequency, out adjustedFrequency);
					else
						adjustedFrequency = 453200d;
					break;
				case ERadioLinkType.TDMA_860:
					if (frequency >= 868012d && frequency <= 871200d)
						isOk = ValidateFrequency(frequency, out adjustedFrequency);
					else
						adjustedFrequency = 868012d;
					break;
				default:
					adjustedFrequency = frequency;
					break;
			}

			return isOk;
		}

		private static bool ValidateFrequency(double frequency, out double adjustedFrequency)
		{
			// Snaps down to a multiple of 12.5 and accepts exact grid points or the integers next
			// to one. 450013 leaves 0.5, giving 450012.5, whose ceiling matches, so it passes;
			// 450020 also gives 450012.5, but matches neither floor nor ceiling, so it fails.
			double decimalPart = frequency%12.5;
			adjustedFrequency = frequency - decimalPart;

			return frequency == adjustedFrequency 
				|| frequency == Math.Floor(adjustedFrequency)
				|| frequency == Math.Ceiling(adjustedFrequency);
		}

		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool success = base.Load(container, externals, out error);
			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						Type.InitialValue = ParseRadioLinkType(param.Value.ToString());
						break;
					case "Frequency":
						// Frequency is read as an integer, so a stored value that is not a plain
						// integer loads as 0.
						Frequency.InitialValue = StringToInteger(param.Value.ToString());
						break;
					case "Name":
						Name.InitialValue = ValueToDisplay(param.Value.ToString());
						break;
					case "Timeout":
						TimeOut.InitialValue = StringToInteger(param.Value.ToString());
						break;
				}
			}

			// Runs after the link's own parameters; a missing "Vcu" container makes the whole
			// result false.
			success &= RadioLinkSharedProperties.Instance.LoadVesselID(externals);

			return success;
		}

		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool success = base.Save(container, externals);
			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						// Writes only when changed and different from what is stored; unlike Name,
						// these entries keep their dirty flags after saving.
						if (!Type.IsDirty || ValueIsEqual(param, Type.Value)) continue;
						param.Value = ERadioLinkTypeToString(Type.Value);
						break;
					case "Frequency":
						// Midpoints round away from zero, so 450012.5 is saved as 450013.
						int frequency = (int) Math.Round(Frequency.Value, MidpointRounding.AwayFromZero);
						if (!Frequency.IsDirty || ValueIsEqual<double>(param, frequency)) continue;
						param.Value = frequency.ToString(ENFormat.FrameworkCulture);
						break;
					case "Name":
						if (!Name.IsDirty) continue;
						param.Value = ValueToConfig(Name.Value);
						Name.ResetDirtyFlag();
						break;
					case "Timeout":
						if (!TimeOut.IsDirty || ValueIsEqual(param, TimeOut.Value)) continue;
						param.Value = TimeOut.Value.ToString(ENFormat.FrameworkCulture);
						break;
				}
			}

			// The vessel ID is saved through the shared object, so every RadioLinkProperties
			// instance writes the same value.
			success &= RadioLinkSharedProperties.Instance.SaveVesselID(externals);

			return success;
		}

		/// <summary>
		/// Reads the numeric storage codes "1" to "8", ignoring case and surrounding spaces;
		/// anything else, "0" included, gives None. ERadioLinkTypeToString performs the reverse
		/// mapping.
		/// </summary>
		public static ERadioLinkType ParseRadioLinkType(string typeString)
		{
			switch (typeString.ToLower().Trim())
			{
				case "1":
					return ERadioLinkType.TDMA_450;
				case "2":
					return ERadioLinkType.MBR;
				case "3":
					return ERadioLinkType.MBR_NoAck;
				case "4":
					return ERadioLinkType.Generic;
				case "5":
					return ERadioLinkType.AIS;
				case "6":
					return ERadioLinkType.Buffer;
				case "7":
					return ERadioLinkType.TDMA_455;
				case "8":
					return ERadioLinkType.TDMA_860;
				default:
					return ERadioLinkType.None;
			}
		}

		public static string ERadioLinkTypeToString(ERadioLinkType type)
		{
			switch (type)
			{
				case ERadioLinkType.TDMA_450:
					return "1";
				case ERadioLinkType.MBR:
					return "2";
				case ERadioLinkType.MBR_NoAck:
					return "3";
				case ERadioLinkType.Generic:
					return "4";
				case ERadioLinkType.AIS:
					return "5";
				case ERadioLinkType.Buffer:
					return "6";
				case ERadioLinkType.TDMA_455:
					return "7";
				case ERadioLinkType.TDMA_860:
					return "8";
				default:
					// None, and any value outside the listed members, is stored as "0".
					return "0";
			}
		}

		public static string ERadioLinkTypeToFriendlyString(ERadioLinkType type)
		{
			// The default branch is written first but only runs for values not listed below, so
			// None shows as "NONE".
			switch (type)
			{
				default:
					return "NONE";
				case ERadioLinkType.TDMA_450:
					return "TDMA 450";
				case ERadioLinkType.MBR:
					return "MBR";
				case ERadioLinkType.MBR_NoAck:
					return "MBR no ack";
				case ERadioLinkType.Generic:
					return "Other";
				case ERadioLinkType.AIS:
					return "AIS";
				case ERadioLinkType.Buffer:
					return "Buffer";
				case ERadioLinkType.TDMA_455:
					return "TDMA 455";
				case ERadioLinkType.TDMA_860:
					return "TDMA 860";
			}
		}
		
		private static int StringToInteger(string candidate)
		{
			int value = 0;
			// When parsing fails TryParse sets value to 0, so text that is not an integer becomes
			// 0.
			Int32.TryParse(candidate, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value);
			return value;
		}

		/// <summary>
		/// A single, lazily created instance holds the vessel ID for all radio links, so loading
		/// one link overwrites the value loaded by another.
		/// </summary>
		private class RadioLinkSharedProperties
		{
			private readonly DirtyValue<int> _vesselID;
			private static RadioLinkSharedProperties _instance;

			public RadioLinkSharedProperties()
			{
				_vesselID = new DirtyValue<int>();
			}

			public DirtyValue<int> VesselID
			{
				get { return _vesselID; }
			}

			public static RadioLinkSharedProperties Instance
			{
				get
				{
					if (_instance == null)
						_instance = new RadioLinkSharedProperties();

					return _instance;
				}
			}


			public bool LoadVesselID(IDictionary<string, IStorageContainer> externals)
			{
				bool success = false;
				IStorageContainer container = FindVcuContainer(externals);
				if (container != null)
				{
					// success stays false when the container is absent; otherwise GetInteger
					// reports whether "VesselId" was read, with 0 as the fallback.
					VesselID.InitialValue = container.GetInteger("VesselId", 0, out success);
				}

				return success;
			}

			public bool SaveVesselID(IDictionary<string, IStorageContainer> externals)
			{
				// An unchanged vessel ID counts as saved; a changed one fails if no "Vcu"
				// container exists.
				if (VesselID.IsDirty)
				{
					IStorageContainer container = FindVcuContainer(externals);
					return container != null && container.SetInteger("VesselId", VesselID.Value);
				}

				return true;
			}

			private static IStorageContainer FindVcuContainer(IDictionary<string, IStorageContainer> externals)
			{
				if (externals != null && externals.ContainsKey("Vcu"))
					return externals["Vcu"];

				return null;
			}
		}

		/// <summary>
		/// The numeric values equal the storage codes used by ParseRadioLinkType and
		/// ERadioLinkTypeToString.
		/// </summary>
		public enum ERadioLinkType
		{
			None = 0,
			TDMA_450 = 1,
			MBR = 2,
			MBR_NoAck = 3,
			Generic = 4,
			AIS = 5,
			Buffer = 6,
			TDMA_455 = 7,
			TDMA_860 = 8,
		}
	}
}
