using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common.Constants;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	/// <summary>
	/// A model describing HpXp G2
	/// </summary>
	public class HpXpG2Model : IHpXpG2Model
	{
		/// <summary>
		/// The raw configuration integer is kept here. Only 0 and 3 map to a known mode; any other
		/// stored value reads back as Unknown.
		/// </summary>
		private DirtyValue<int> _modeAsInteger;
		private DirtyValue<bool> _useGlonass;
		private DirtyValue<bool> _rejectNonConvergedFixes;
		private DirtyValue<bool> _g2ExtendedModeEnabledReceiver1;
		private DirtyValue<bool> _g2ExtendedModeEnabledReceiver2;
		private DirtyValue<int> _primaryLink;

		/// <summary>
		/// Constructs a new instance of this model and initializes all internal fields to the default value
		/// </summary>
		public HpXpG2Model()
		{
			_modeAsInteger = new DirtyValue<int>();
			_useGlonass = new DirtyValue<bool>();
			_rejectNonConvergedFixes = new DirtyValue<bool>();
			_g2ExtendedModeEnabledReceiver1 = new DirtyValue<bool>();
			_g2ExtendedModeEnabledReceiver2 = new DirtyValue<bool>();
			_primaryLink = new DirtyValue<int>();
		}

		#region IHpXpG2Properties interface

		/// <summary>
		/// The active mode, whether HpXpG2 is disabled or enabled
		/// </summary>
		public HpXpG2Mode Mode
		{
			get { return ConvertHpXpG2Mode(_modeAsInteger.Value); }
			// Setting Unknown leaves the stored integer untouched, so an unrecognised value loaded
			// from configuration is kept as it was.
			set { if (value != HpXpG2Mode.Unknown) { _modeAsInteger.Value = ConvertHpXpG2Mode(value); } }
		}

		/// <summary>
		/// Shows whether the use of Glonass is active
		/// </summary>
		public bool UseGlonass
		{
			get { return _useGlonass.Value; }
			set { _useGlonass.Value = value; }
		}

		/// <summary>
		/// Indicates whether to reject non-converged fixes
		/// </summary>
		public bool RejectNonConvergedFixes
		{
			get { return _rejectNonConvergedFixes.Value; }
			set { _rejectNonConvergedFixes.Value = value; }
		}

		/// <summary>
		/// Indicates whether G2 extended mode is enabled for receiver one
		/// </summary>
		public bool G2ExtendedEnabledForReceiver1
		{
			get { return _g2ExtendedModeEnabledReceiver1.Value; }
			set { _g2ExtendedModeEnabledReceiver1.Value = value; }
		}

		/// <summary>
		/// Indicates whether G2 extended mode is enabled for receiver two
		/// </summary>
		public bool G2ExtendedEnabledForReceiver2
		{
			get { return _g2ExtendedModeEnabledReceiver2.Value; }
			set { _g2ExtendedModeEnabledReceiver2.Value = value; }
		}

		/// <summary>
		/// The id of the DgnssLink, shows what link contains the HpXpG2.
		/// </summary>
		public int PrimaryLink
		{
			get { return _primaryLink.Value; }
			set { _primaryLink.Value = value; }
		}

		/// <summary>
		/// Predicate for whether a specific product supports HpXpG2
		/// </summary>
		/// <param name="product">Product to query</param>
		/// <returns>True if given product support HpXp G2</returns>
		public bool SupportsHpXpG2(TaltezoProduct product)
		{
			// HpXp G2 support follows the product's L2 support.
			return TaltezoProductUtils.SupportsL2(product);
		}

		/// <summary>
		/// Predicate for whether a specific product supports Glonass
		/// </summary>
		/// <param name="product">Product to query</param>
		/// <returns>True if given product support Glonass</returns>
		public bool SupportsGlonass(TaltezoProduct product)
		{
			return TaltezoProductUtils.SupportsGlonass(product);
		}

		/// <summary>
		/// Predicate for whether given product can use HpXpG2 normal mode.
		/// HPXP2 is only capable of HpXpG2 basic mode, whereas Seapath is able to support HpXpG2 normal mode.
		/// </summary>
		/// <param name="product">Product to query</param>
		/// <returns>True if given product may enable HpXpG2 normal mode</returns>
		public bool MayChangeG2Mode(TaltezoProduct product)
		{
			// Only Seapath products may change the G2 mode. Every other product gets false.
			if (TaltezoProductUtils.IsSeapath(product))
				return true;
			return false;
		}

		#endregion // IHpXpG2Properties interface

		/// <summary>
		/// Loads this model from given storage container
		/// </summary>
		/// <param name="storageContainer">Storage container to load from</param>
		/// <returns>True on success, false on failure</returns>
		public bool Load(IStorageContainer storageContainer)
		{
			bool success = false;
			if (storageContainer != null)
			{
				success = true;

				bool operationSuccess;
				// A missing key falls back to the given default and clears operationSuccess.
				_modeAsInteger.InitialValue = storageContainer.GetInteger("Enable", 0, out operationSuccess);
				success &= operationSuccess;

				int useGlonass = storageContainer.GetInteger("UseGlonass", 0, out operationSuccess);
				success &= operationSuccess;
				int rejectNonConverged = storageContainer.GetInteger("UseSolutionStatus", 0, out operationSuccess);
				success &= operationSuccess;
				int g2Mode0 = storageContainer.GetInteger("ClockOrbMode0", 0, out operationSuccess);
				success &= operationSuccess;
				int g2Mode1 = storageContainer.GetInteger("ClockOrbMode1", 0, out operationSuccess);
				// -1 marks that no primary link is stored.
				int primaryLink = storageContainer.GetInteger("PrimaryLink", -1, out operationSuccess);
				//No need to check for success here. If PrimaryGnssLink does not exist we use the first DgnssLink as Primary

				_useGlonass.InitialValue = (useGlonass == 1);
				_rejectNonConvergedFixes.InitialValue = (rejectNonConverged == 1);
				// Extended mode is stored as ClockOrbMode 10. Any other value, including 0, loads
				// as disabled. Save writes 10 or 0.
				_g2ExtendedModeEnabledReceiver1.InitialValue = (g2Mode0 == 10);
				_g2ExtendedModeEnabledReceiver2.InitialValue = (g2Mode1 == 10);
				_primaryLink.InitialValue = primaryLink;
			}
			return success;
		}
        /// <summary>
        /// Load ids of DgnssLinks that contain HPXPG2.
        /// </summary>
        /// <param name="container">container.</param>
        /// <returns>Arrray of Ids.</returns>
        public int[] LoadDgnssLinks(IStorageContainer container)
        {
            var ids = new List<int>();
            string message;

            // Only children whose identifier starts with "DgnssLink" are looked at, ignoring case.
            // A link counts only if it loads, its name parses to an id, it is not disabled and its
            // type is HPXPG2. The result follows ChildContainers order and is empty when nothing
            // matches.
            foreach(var c in container.ChildContainers)
            {
                if (c.Identifier.StartsWith("DgnssLink", StringComparison.OrdinalIgnoreCase))
                {
                    message = "";
                    var props = new DgnssProperties();
                    int linkId;
                    // Ids are zero-based, so "DgnssLink1" is added as 0.
                    if(props.Load(c, null, out message)
                        && DgnssLinkUtil.StringToId(c.Identifier, out linkId) 
                        && !props.IsDisabled
                        && props.Type.Value == DgnssProperties.EDGNSSType.HPXPG2)
                    {
                        ids.Add(linkId);
                    }
                    
                }
            }
            return ids.ToArray();
        }
		/// <summary>
		/// Saves this model in a given storage container
		/// </summary>
		/// <param name="storageContainer">Storage container to save to</param>
		/// <returns>True on success, false on failure</returns>
		public bool Save(IStorageContainer storageContainer)
		{
			bool success = false;
			if (storageContainer != null)
			{
				bool success1 = true;
				bool success2 = true;
				bool success3 = true;

				// Only dirty fields are written, and each dirty flag is reset right after its
				// write.
				if (_modeAsInteger.IsDirty)
				{
					success1 = storageContainer.SetInteger("Enable", _modeAsInteger.Value);
					_modeAsInteger.ResetDirtyFlag();
				}
				
				if (_useGlonass.IsDirty)
				{
					success2 = storageContainer.SetInteger("UseGlonass", _useGlonass.Value ? 1 : 0);
					_useGlonass.ResetDirtyFlag();
				}

				if (_rejectNonConvergedFixes.IsDirty)
				{
					success3 = storageContainer.SetInteger("UseSolutionStatus", _rejectNonConvergedFixes.Value ? 1 : 0);
					_rejectNonConvergedFixes.ResetDirtyFlag();
				}

				if (_g2ExtendedModeEnabledReceiver1.IsDirty)
				{
					int value = (_g2ExtendedModeEnabledReceiver1.Value ? 10 : 0);
					// The ClockOrbMode keys and PrimaryLink are written only when the stored value
					// differs, so unchanged entries are not rewritten.
					if (ValueComparison.ValueHasChanged(value, storageContainer, "ClockOrbMode0"))
					{
						success &= storageContainer.SetInteger("ClockOrbMode0", value);
					}
					_g2ExtendedModeEnabledReceiver1.ResetDirtyFlag();
				}

				if (_g2ExtendedModeEnabledReceiver2.IsDirty)
				{
					int value = (_g2ExtendedModeEnabledReceiver2.Value ? 10 : 0);
					if (ValueComparison.ValueHasChanged(value, storageContainer, "ClockOrbMode1"))
					{
						storageContainer.SetInteger("ClockOrbMode1", value);
					}
					_g2ExtendedModeEnabledReceiver2.ResetDirtyFlag();
				}

				if (_primaryLink.IsDirty)
				{
					int value = _primaryLink.Value;
					if (ValueComparison.ValueHasChanged(value, storageContainer, "PrimaryLink"))
					{
						storageContainer.SetInteger("PrimaryLink", value);
					}
					_primaryLink.ResetDirtyFlag();
				}
				// Fields that were not dirty count as successful writes here.
				success = (success1 && success2 && success3);
			}
			return success;
		}

		/// <summary>
		/// Maps a stored integer to a mode: 0 is Off, 3 is Normal, and anything else is Unknown.
		/// </summary>
		private static HpXpG2Mode ConvertHpXpG2Mode(int candidate)
		{
			switch (candidate)
			{
				case 0:
				{
					return HpXpG2Mode.Off;
				}
				case 3:
				{
					return HpXpG2Mode.Normal;
				}
				default:
				{
					return HpXpG2Mode.Unknown;
				}
			}
		}

		/// <summary>
		/// Inverse mapping: Off is 0 and Normal is 3. Unknown gives 255, but the Mode setter never
		/// passes Unknown in.
		/// </summary>
		private static int ConvertHpXpG2Mode(HpXpG2Mode candidate)
		{
			
			switch (candidate)
			{
				case HpXpG2Mode.Off:
				{
					return 0;
				}
				case HpXpG2Mode.Normal:
				{
					return 3;
				}
				default:
				{
					return 255;
				}
			}
		}
	}

    /// <summary>
    /// Helper class for dealing with DgnssLinks
    /// </summary>
    public class DgnssLinkUtil
    {
        /// <summary>
        /// Convert Id to a LinkName.
        /// </summary>
        /// <param name="linkId">id.</param>
        /// <returns>Storagecontainer identifier as string.</returns>
        public static string IdToString(int linkId)
        {
            // Link names are one-based while ids are zero-based, so id 0 becomes "DgnssLink1".
            return string.Format("DgnssLink{0}", linkId + 1);
        }

        /// <summary>
        /// Convert Link name to id.
        /// </summary>
        /// <param name="linkName">linkname.</param>
        /// <param name="linkId">id.</param>
        /// <returns>bool indicating if convertion is OK.</returns>
        public static bool StringToId(string linkName, out int linkId)
        {
            linkId = -1;
            int conv;
            // Strips the "DgnssLink" prefix and parses the rest, so "DgnssLink3" gives id 2. If
            // parsing fails, linkId stays -1.
            if (int.TryParse(linkName.Replace("DgnssLink", "").Trim(), out conv))
            {
                linkId = conv - 1;
                return true;
            }
            return false;
        }
    }
}
