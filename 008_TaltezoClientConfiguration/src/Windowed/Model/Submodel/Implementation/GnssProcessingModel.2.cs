/*
 * Holds GNSS processing settings as dirty-tracked values and moves them between storage containers
 * and the configuration UI. LoadData reads height aiding, aided height, elevation mask,
 * ionospheric activity and integrity limit from a container identified as Processing. It can also
 * read the RTK search mode from an Rtk entry in the externals. Loaded values become initial
 * values, and the properties set current values. SaveData writes back only values that are dirty
 * and differ from what the container holds, combining each write result into a single success
 * flag.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.VesselShape.Common.Utility;


namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	public class GnssProcessingModel : IGnssProcessingModel
	{
		private DirtyValue<HeightAidingType> _aidMode;
		private DirtyValue<double> _aidedHeight;
		private DirtyValue<double> _elevationMaskAngle;
		private DirtyValue<double> _integrityAccLim;
		private DirtyValue<IonoActivityLevel> _ionoActivityLevel;
		private DirtyValue<RtkSearchMode> _rtkSearchMode;
		/// <summary>
		/// Maps each offered height aiding mode to its display text. The constructor fills it once,
		/// with Off and Filter only.
		/// </summary>
		private Dictionary<HeightAidingType, string> _dataSet;

		#region Converters

		/// <summary>
		/// 0, 1 and 2 map to Normal, Medium and High; any other number, such as 5, falls back to
		/// Normal.
		/// </summary>
		private IonoActivityLevel ConvertIonoActivityLevel(int candidate)
		{
			IonoActivityLevel cLevel = IonoActivityLevel.Normal;

			switch (candidate)
			{
				case 0:
					cLevel = IonoActivityLevel.Normal;
					break;
				case 1:
					cLevel = IonoActivityLevel.Medium;
					break;
				case 2:
					cLevel = IonoActivityLevel.High;
					break;
				default:
					cLevel = IonoActivityLevel.Normal;
					break;
			}

			return cLevel;
		}

		/// <summary>
		/// Reverse of the integer conversion above; an enum value outside the three cases is
		/// written as 0, the same as Normal.
		/// </summary>
		private int ConvertIonoActivityLevel(IonoActivityLevel candidate)
		{
			int value = 0;

			switch (candidate)
			{
				case IonoActivityLevel.Normal:
					value = 0;
					break;
				case IonoActivityLevel.Medium:
					value = 1;
					break;
				case IonoActivityLevel.High:
					value = 2;
					break;
				default:
					value = 0;
					break;
			}
			return value;
		}

		/// <summary>
		/// 0, 1 and 2 map to SAFE, NORMAL and FAST; anything else, including negative numbers,
		/// becomes SAFE.
		/// </summary>
		private RtkSearchMode ConvertRtkSearchMode(int candidate)
		{
			RtkSearchMode cMode = RtkSearchMode.SAFE;

			switch (candidate)
			{
				case 0:
					cMode = RtkSearchMode.SAFE;
					break;
				case 1:
					cMode = RtkSearchMode.NORMAL;
					break;
				case 2:
					cMode = RtkSearchMode.FAST;
					break;
				default:
					cMode = RtkSearchMode.SAFE;
					break;
			}

			return cMode;
		}

		private int ConvertRtkSearchMode(RtkSearchMode candidate)
		{
			int value = 0;

			switch (candidate)
			{
				case RtkSearchMode.SAFE:
					value = 0;
					break;
				case RtkSearchMode.NORMAL:
					value = 1;
					break;
				case RtkSearchMode.FAST:
					value = 2;
					break;
				default:
					value = 0;
					break;
			}

			return value;
		}

		/// <summary>
		/// A stored 0 means enabled and every other integer means disabled. The reverse conversion
		/// writes 1 for disabled.
		/// </summary>
		private bool ConvertEnableRangeRateCorrection(int candidate)
		{
			if (candidate == 0)
			{
				return true;
			}

			return false;
		}

		private int ConvertEnableRangeRateCorrection(bool candidate)
		{
			if (candidate)
			{
				return 0;
			}

			return 1;
		}       

		#endregion Converters

		public GnssProcessingModel()
		{
			_aidMode = new DirtyValue<HeightAidingType>();
			_aidedHeight = new DirtyValue<double>();
			_elevationMaskAngle = new DirtyValue<double>();
			_integrityAccLim = new DirtyValue<double>();
			_ionoActivityLevel = new DirtyValue<IonoActivityLevel>();
			_rtkSearchMode = new DirtyValue<RtkSearchMode>();

			_dataSet = new Dictionary<HeightAidingType, string>(2);
			_dataSet.Add(HeightAidingType.Off, TextConverters.HeightAidingModeToString(HeightAidingType.Off));
			_dataSet.Add(HeightAidingType.Filter, TextConverters.HeightAidingModeToString(HeightAidingType.Filter));

		}

		#region Properties

		public HeightAidingType AidModeSetting
		{
			get { return _aidMode.Value; }
			set
			{
				_aidMode.Value = value;
			}
		}

		public double AidedHeight
		{
			get { return _aidedHeight.Value; }
			set
			{
				_aidedHeight.Value = value;
			}
		}

		public double ElevationMaskAngle
		{
			get { return _elevationMaskAngle.Value; }
			set
			{
				_elevationMaskAngle.Value = value;
				
			}
		}

		public IonoActivityLevel IonoActivityLevel
		{
			get { return _ionoActivityLevel.Value; }
			set
			{
				_ionoActivityLevel.Value = value;
			}
		}

		public double IntegrityAccLimit
		{
			get { return _integrityAccLim.Value; }
			set
			{
				_integrityAccLim.Value = value;
			}
		}

		public RtkSearchMode RtkSearchMode
		{
			get { return _rtkSearchMode.Value; }
			set
			{
				_rtkSearchMode.Value = value;
			}
		}

		public IDictionary<HeightAidingType, string> HeightAidingModeDataSet
		{
			get { return _dataSet; }
		}

		#endregion


		#region Load and save

		/// <summary>
		/// Returns false whenever the container is not Processing (compared case-insensitively),
		/// because isValid starts false and later steps only AND into it. Inside that branch, the
		/// first read assigns rather than ANDs to set the baseline. A missing or bad key clears the
		/// result but still stores the given default, such as 10 for GpsElevationMask. With
		/// loadRtk, a missing Rtk external also fails the load.
		/// </summary>
		public bool LoadData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, bool loadRtk)
		{
			bool isValid = false;

			if (string.Equals(storageContainer.Identifier, "Processing", StringComparison.InvariantCultureIgnoreCase))
			{
				bool isOkFiled = false;

                _aidMode.InitialValue = TextConverters.ParseHeightAidingMode(storageContainer.GetInteger("HeightAiding", 0, out isOkFiled));
                
				isValid = isOkFiled;
				_aidedHeight.InitialValue = storageContainer.GetDouble("AidedHeight", 0, out isOkFiled);
				isValid &= isOkFiled;
				_elevationMaskAngle.InitialValue = storageContainer.GetDouble("GpsElevationMask", 10, out isOkFiled);
				isValid &= isOkFiled;
				_ionoActivityLevel.InitialValue = ConvertIonoActivityLevel(storageContainer.GetInteger("IonoActivityMode", 0, out isOkFiled));
				isValid &= isOkFiled;
				_integrityAccLim.InitialValue = storageContainer.GetDouble("IntegrityAccLimit", 10, out isOkFiled);
				isValid &= isOkFiled;
			}

			if (loadRtk)
			{
				if (externals.ContainsKey("Rtk"))
				{
					bool isOkFiled = false;
					IStorageContainer rtkContainer = externals["Rtk"];

					// A missing SearchMode key defaults to 0, which converts to SAFE.
					_rtkSearchMode.InitialValue = ConvertRtkSearchMode(rtkContainer.GetInteger("SearchMode", 0, out isOkFiled));
					isValid &= isOkFiled;
				}
				else
				{
					isValid = false;
				}
			}
			return isValid;
		}

		public bool SaveData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, bool saveRtk)
		{
			// The result starts false, so a container other than Processing always yields false,
			// and the RTK step below can only AND into it.
			bool isSuccess = false;

			if (string.Equals(storageContainer.Identifier, "Processing", StringComparison.InvariantCultureIgnoreCase))
			{

				// The height aiding block sets the baseline. It is true when the value is clean or
				// unchanged, otherwise the SetInteger result, and later writes only AND into it.
				if (_aidMode.IsDirty)
				{
					int saveTarget = TextConverters.HeightAidingModeToInt(_aidMode.Value);

					if (Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(saveTarget, storageContainer, "HeightAiding"))
					{
						isSuccess = storageContainer.SetInteger("HeightAiding", saveTarget);
					}
					else
					{
						isSuccess = true;
					}

					_aidMode.ResetDirtyFlag();
				}
				else
				{
					isSuccess = true;
				}

				// For these doubles the dirty flag is reset only when a write happens, so a dirty
				// value equal to the stored one stays dirty. Height aiding, ionospheric level and
				// search mode reset whenever they are dirty.
				if (_aidedHeight.IsDirty && Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(_aidedHeight.Value, storageContainer, "AidedHeight"))
				{
					isSuccess &= storageContainer.SetDouble("AidedHeight", _aidedHeight.Value);
					_aidedHeight.ResetDirtyFlag();
				}

				if (_elevationMaskAngle.IsDirty && Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(_elevationMaskAngle.Value, storageContainer, "GpsElevationMask"))
				{
					isSuccess &= storageContainer.SetDouble("GpsElevationMask", _elevationMaskAngle.Value);
					_elevationMaskAngle.ResetDirtyFlag();
				}

				if (_integrityAccLim.IsDirty && Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(_integrityAccLim.Value, storageContainer, "IntegrityAccLimit"))
				{
					isSuccess &= storageContainer.SetDouble("IntegrityAccLimit", _integrityAccLim.Value);
					_integrityAccLim.ResetDirtyFlag();
				}

				if (_ionoActivityLevel.IsDirty)
				{
					int saveTarget = ConvertIonoActivityLevel(_ionoActivityLevel.Value);

					if (Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(saveTarget, storageContainer, "IonoActivityMode"))
					{
						isSuccess &= storageContainer.SetInteger("IonoActivityMode", saveTarget);
					}

					_ionoActivityLevel.ResetDirtyFlag();
				}
			}

			// A missing Rtk external fails the save even when the search mode is not dirty, though
			// Processing values may already have been written by then.
			if (saveRtk)
			{
				if (externals.ContainsKey("Rtk"))
				{
					IStorageContainer rtkContainer = externals["Rtk"];

					if (_rtkSearchMode.IsDirty)
					{
						int saveTarget = ConvertRtkSearchMode(_rtkSearchMode.Value);

						if (Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(saveTarget, rtkContainer, "SearchMode"))
						{
							isSuccess &= rtkContainer.SetInteger("SearchMode", saveTarget);
						}

						_rtkSearchMode.ResetDirtyFlag();
					}
				}
				else
				{
					isSuccess = false;
				}
			}

			return isSuccess;
		}

		#endregion
	}
}
