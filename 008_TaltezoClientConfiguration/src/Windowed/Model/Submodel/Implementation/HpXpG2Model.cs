/*
 * Keeps the HpXpG2 settings as dirty-tracked values. Load sets each one through InitialValue from
 * integer keys, the properties change Value, and Save writes only the values flagged dirty and
 * then resets their flags. Several settings are stored in a different shape from how they are
 * shown: the mode as 0 or 3, GLONASS as one bit of a system mask, and the extended G2 mode as a
 * clock/orbit mode of 10. LoadDgnssLinks separately lists the DGNSS links whose formats include
 * XPG2 or DEM3710.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System.Collections.Generic;

	using Taltezo.ClientConfiguration.Common;
	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Common.Utility;
	using Taltezo.HmiLib.VesselShape.Model;
	using Taltezo.Services.Utils;

	public class HpXpG2Model : IHpXpG2Model {

		private DirtyValue<int> _modeAsInteger;

		private DirtyValue<bool> _useGlonass;

		private DirtyValue<bool> _rejectNonConvergedFixes;

		private DirtyValue<bool> _g2ExtendedModeEnabledReceiver1;

		private DirtyValue<bool> _g2ExtendedModeEnabledReceiver2;

		private DirtyValue<int> _primaryLink;

		/// <summary>
		/// The whole UseSystems mask as last read or written. It is kept so that a GLONASS change
		/// alters only bit 0x02 and preserves the other bits.
		/// </summary>
		private int _useSystems;

		public HpXpG2Model() {
			_modeAsInteger = new DirtyValue<int>();
			_useGlonass = new DirtyValue<bool>();
			_rejectNonConvergedFixes = new DirtyValue<bool>();
			_g2ExtendedModeEnabledReceiver1 = new DirtyValue<bool>();
			_g2ExtendedModeEnabledReceiver2 = new DirtyValue<bool>();
			_primaryLink = new DirtyValue<int>();
		}

		#region IHpXpG2Model Members

		/// <summary>
		/// Setting Unknown is ignored, so the stored mode is not replaced with the 0xff that
		/// ConvertHpXpG2Mode gives for it. Any stored value other than 0 or 3 reads back as
		/// Unknown.
		/// </summary>
		public HpXpG2Mode Mode {
			get { return ConvertHpXpG2Mode(_modeAsInteger.Value); }
			set {
				if (value != HpXpG2Mode.Unknown) {
					_modeAsInteger.Value = ConvertHpXpG2Mode(value);
				}
			}
		}

		public bool UseGlonass {
			get { return _useGlonass.Value; }
			set { _useGlonass.Value = value; }
		}

		public bool RejectNonConvergedFixes {
			get { return _rejectNonConvergedFixes.Value; }
			set { _rejectNonConvergedFixes.Value = value; }
		}

		public bool G2ExtendedEnabledForReceiver1 {
			get { return _g2ExtendedModeEnabledReceiver1.Value; }
			set { _g2ExtendedModeEnabledReceiver1.Value = value; }
		}

		public bool G2ExtendedEnabledForReceiver2 {
			get { return _g2ExtendedModeEnabledReceiver2.Value; }
			set { _g2ExtendedModeEnabledReceiver2.Value = value; }
		}

		public int PrimaryLink {
			get { return _primaryLink.Value; }
			set { _primaryLink.Value = value; }
		}

		public bool SupportsHpXpG2(TaltezoProduct product) {
			return TaltezoProductUtils.SupportsL2(product);
		}

		public bool SupportsGlonass(TaltezoProduct product) {
			return TaltezoProductUtils.SupportsGlonass(product);
		}

		/// <summary>
		/// Only products that the utility identifies as Seapath may change the G2 mode.
		/// </summary>
		public bool MayChangeG2Mode(TaltezoProduct product) {
			if (TaltezoProductUtils.IsSeapath(product)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only if Enable, UseSystems, UseSolutionStatus and ClockOrbMode0 were read.
		/// ClockOrbMode1 and PrimaryLink may be absent, in which case they fall back to 0 and -1.
		/// </summary>
		public bool Load(IStorageContainer storageContainer) {
			bool isLoaded = false;
			if (storageContainer != null) {
				isLoaded = true;
				bool success = false;
				_modeAsInteger.InitialValue = storageContainer.GetInteger("Enable", 0, out success);
				isLoaded &= success;
				_useSystems = storageContainer.GetInteger("UseSystems", 1, out success);
				isLoaded &= success;
				int useRtk = storageContainer.GetInteger("UseSolutionStatus", 0, out success);
				isLoaded &= success;
				int g2ModeReceiver0 = storageContainer.GetInteger("ClockOrbMode0", 0, out success);
				isLoaded &= success;
				int g2ModeReceiver1 = storageContainer.GetInteger("ClockOrbMode1", 0, out success);
				int primaryLink = storageContainer.GetInteger("PrimaryLink", -1, out success);
				_useGlonass.InitialValue = ((_useSystems & 0x02) != 0) ? true : false;
				_rejectNonConvergedFixes.InitialValue = (useRtk == 1) ? true : false;
				// Only a clock/orbit mode of exactly 10 counts as extended; any other stored value
				// reads as disabled.
				_g2ExtendedModeEnabledReceiver1.InitialValue = (g2ModeReceiver0 == 10) ? true : false;
				_g2ExtendedModeEnabledReceiver2.InitialValue = (g2ModeReceiver1 == 10) ? true : false;
				_primaryLink.InitialValue = primaryLink;
			}
			return isLoaded;
		}

		/// <summary>
		/// The container must not be null, because its child containers are walked directly. A
		/// child is listed only if its identifier starts with DgnssLink, it loads, its id parses
		/// from the identifier, it is not disabled, and its formats include XPG2 or DEM3710. Its
		/// label is its name, or its interface name when the name is empty. Two children with the
		/// same id make Dictionary.Add throw.
		/// </summary>
		public IDictionary<int, string> LoadDgnssLinks(IStorageContainer container) {
			Dictionary<int, string> links = new Dictionary<int, string>();
			foreach (IStorageContainer sc in container.ChildContainers) {
				if (sc.Identifier.StartsWith("DgnssLink", System.StringComparison.OrdinalIgnoreCase)) {
					string reason = "";
					DgnssProperties properties = new DgnssProperties();
					int id;
					if (properties.Load(sc, null, out reason) &&
							DgnssProperties.StringToId(sc.Identifier, out id) &&
							!properties.IsDisabled) {
						if ((properties.Formats.Value & DgnssProperties.EDGNSSType.XPG2) != 0 ||
								(properties.Formats.Value & DgnssProperties.EDGNSSType.DEM3710) != 0) {
							links.Add(id, string.IsNullOrEmpty(properties.Name.Value) ? properties.InterfaceName : properties.Name.Value);
						}
					}
				}
			}
			return links;
		}

		public bool Save(IStorageContainer storageContainer) {
			bool isSaved = false;
			if (storageContainer != null) {
				bool success = true;
				bool success2 = true;
				bool success3 = true;

				if (_modeAsInteger.IsDirty) {
					success = storageContainer.SetInteger("Enable", _modeAsInteger.Value);
					_modeAsInteger.ResetDirtyFlag();
				}

				// Example: a stored mask of 5 is written as 7 when GLONASS is turned on, and
				// returns to 5 when it is turned off again.
				if (_useGlonass.IsDirty) {
					if (_useGlonass.Value) {
						_useSystems |= 0x02;
					} else {
						_useSystems &= ~0x02;
					}
					success2 = storageContainer.SetInteger("UseSystems", _useSystems);
					_useGlonass.ResetDirtyFlag();
				}

				if (_rejectNonConvergedFixes.IsDirty) {
					success3 = storageContainer.SetInteger("UseSolutionStatus", _rejectNonConvergedFixes.Value ? 1 : 0);
					_rejectNonConvergedFixes.ResetDirtyFlag();
				}

				if (_g2ExtendedModeEnabledReceiver1.IsDirty) {
					// Writes 10 or 0, and skips the write when the container already holds that
					// value.
					int value = _g2ExtendedModeEnabledReceiver1.Value ? 10 : 0;
					if (ValueComparison.ValueHasChanged(value, storageContainer, "ClockOrbMode0")) {
						isSaved &= storageContainer.SetInteger("ClockOrbMode0", value);
					}
					_g2ExtendedModeEnabledReceiver1.ResetDirtyFlag();
				}

				if (_g2ExtendedModeEnabledReceiver2.IsDirty) {
					int value = _g2ExtendedModeEnabledReceiver2.Value ? 10 : 0;
					if (ValueComparison.ValueHasChanged(value, storageContainer, "ClockOrbMode1")) {
						// this is not always settable, if IODT32 is not released
						storageContainer.SetInteger("ClockOrbMode1", value);
					}
					_g2ExtendedModeEnabledReceiver2.ResetDirtyFlag();
				}

				if (_primaryLink.IsDirty) {
					int value = _primaryLink.Value;
					if (ValueComparison.ValueHasChanged(value, storageContainer, "PrimaryLink")) {
						// this is not always settable, older IODT does not support it.
						storageContainer.SetInteger("PrimaryLink", value);
					}
					_primaryLink.ResetDirtyFlag();
				}

				// Only the Enable, UseSystems and UseSolutionStatus writes decide the result; the
				// clock/orbit mode and primary link writes do not.
				isSaved = success && success2 && success3;
			}
			return isSaved;
		}

		#endregion

		private static HpXpG2Mode ConvertHpXpG2Mode(int candidate) {
			switch (candidate) {
				case 0:
					return HpXpG2Mode.Off;
				case 3:
					return HpXpG2Mode.Normal;
				default:
					return HpXpG2Mode.Unknown;
			}
		}

		private static int ConvertHpXpG2Mode(HpXpG2Mode candidate) {
			switch (candidate) {
				case HpXpG2Mode.Off:
					return 0;
				case HpXpG2Mode.Normal:
					return 3;
				default:
					return 0xff;
			}
		}
	}
}
