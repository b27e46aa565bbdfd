/*
 * Holds the IALA search settings (search mode, frequency and MSK bit rate) and moves them to and
 * from a storage container as integer and double parameters. Load reads raw values with defaults,
 * and Save writes Mode when it differs from the stored value but writes Frequency and Bitrate only
 * after their setters changed them. The stored SemiAuto mode is shown as Manual with an Auto bit
 * rate, and Save turns that pair back into SemiAuto. The static data-set builders give the choices
 * for selection lists, and SemiAuto is left out of the search-mode list.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class IalaModel : IIalaModel
    {
        #region Constructor
        public IalaModel()
        {
        }
        #endregion
        #region Implementation of IIalaModel

        public IalaSearchMode SearchMode { get; set; }

        public double Frequency
        {
            get
            {
                return _frequency;
            }

            set
            {
                if (_frequency != value)
                {
                    _frequency = value;
                    // The flag is set only through this setter. Load assigns the field directly,
                    // so loading alone never causes a write.
                    _frequencyChanged = true;
                }
            }
        }

        public MskBitRate BitRate
        {
            get
            {
                return _bitRate;
            }
            set
            {
                if (_bitRate != value)
                {
                    _bitRate = value;
                    _bitRateChanged = true;
                }
            }
        }
        
        public bool Load(IStorageContainer container)
        {
            bool returnValue = false;
            if (container != null)
            {
                bool ok;
                // Missing values fall back to Off, 283.5 and 50. The method returns true only when
                // all three were read successfully.
                SearchMode = ParseSearchMode(container.GetInteger("Mode", 0, out ok));
                bool frequencyOk;
                _frequency = container.GetDouble("Frequency", 283.5, out frequencyOk);
                bool bitrateOk;
                int br = container.GetInteger("Bitrate", 50, out bitrateOk);
                // This is the raw stored number, which Save writes back for SemiAuto.
                OriginalRateSetting = br;
                _bitRate = ParseBitRate(br);

                returnValue = ok && frequencyOk && bitrateOk;
                // Example: stored Mode 2 with Bitrate 100 loads as Manual with BitRate Auto, and
                // 100 is kept in OriginalRateSetting. The fields are set directly, so no change
                // flag is raised.
                if (SearchMode == IalaSearchMode.SemiAuto)
                {
                    SearchMode = IalaSearchMode.Manual;
                    _bitRate = MskBitRate.Auto;
                }
            }
            return returnValue;
        }

        public bool Save(IStorageContainer container)
        {
            bool returnValue = true;
            if (container != null)
            {
                int br = BitRateToInt(BitRate);
                // This reverses the Load mapping and also leaves SearchMode itself at SemiAuto
                // after the call. Without it, Auto would be written as bit rate 50 through
                // BitRateToInt's default.
                if(SearchMode == IalaSearchMode.Manual && BitRate == MskBitRate.Auto)
                {
                    SearchMode = IalaSearchMode.SemiAuto;
                    br = OriginalRateSetting;
                }
                int mode = SearchModeToInt(SearchMode);
                // Only a differing value is written. If it is unchanged, returnValue stays true
                // and only the later writes can lower it.
                if (ValueComparison.ValueHasChanged(mode, container, "Mode"))
                {
                    returnValue = container.SetInteger("Mode", mode);
                }
                if (_frequencyChanged)
                {
                    returnValue &= container.SetDouble("Frequency", Frequency);
                }
                if (_bitRateChanged)
                {
                    // With the SemiAuto mapping this writes the original stored rate, but only if
                    // the setter flagged a change.
                    returnValue &= container.SetInteger("Bitrate", br);
                }                
            }
            else
            {
                returnValue = false;
            }
            return returnValue;
        }

        public bool SupportsIala(TaltezoProduct product)
        {
            // Delegates entirely to the product utility; the instance state plays no part.
            return TaltezoProductUtils.SupportsIALA(product);
        }

        public static IDictionary<IalaSearchMode, string> CreateSearchModeDataSet()
        {
            // Off, Auto and Manual only. SemiAuto is offered as Manual combined with an Auto bit
            // rate.
            return new Dictionary<IalaSearchMode, string>(3)
                       {
                           {IalaSearchMode.Off, SearchModeToString(IalaSearchMode.Off)},
                           {IalaSearchMode.Auto, SearchModeToString(IalaSearchMode.Auto)},
                           {IalaSearchMode.Manual, SearchModeToString(IalaSearchMode.Manual)},
                       };
        }

        public static IDictionary<MskBitRate, string> CreateBitRateDataSet()
        {
            return new Dictionary<MskBitRate, string>(2)
                       {
                           {MskBitRate.Auto, BitRateToString(MskBitRate.Auto)},
                           {MskBitRate.Bps50, BitRateToString(MskBitRate.Bps50)},
                           {MskBitRate.Bps100, BitRateToString(MskBitRate.Bps100)},
                           {MskBitRate.Bps200, BitRateToString(MskBitRate.Bps200)},
                       };
        }
        #endregion

        #region Private members
        private double _frequency;
        private bool _frequencyChanged;

        private MskBitRate _bitRate;
        private bool _bitRateChanged;

        /// <summary>
        /// Static, so it is shared by all instances. The setter accepts a value only while the
        /// field still holds -1, so the rate recorded by the first Load is kept.
        /// </summary>
        private static int _originalRateSetting = -1;
        private static int OriginalRateSetting
        {
            get
            {
                return _originalRateSetting;
            }
            set
            {
                if(_originalRateSetting == -1)
                {
                    _originalRateSetting = value;
                }
            }
        }

        private static string SearchModeToString(IalaSearchMode searchMode)
        {
            switch (searchMode)
            {
                case IalaSearchMode.Auto:
                    return "Auto";
                case IalaSearchMode.SemiAuto:
                    // Reachable only by passing SemiAuto directly, since the search-mode data set
                    // does not contain it.
                    return "Semi auto";
                case IalaSearchMode.Manual:
                    return "Manual";
                case IalaSearchMode.Off:
                default:
                    return "Off";
            }
        }

        private static string BitRateToString(MskBitRate bitRate)
        {
            switch (bitRate)
            {
                case MskBitRate.Auto:
                    return "Auto";
                case MskBitRate.Bps200:
                    return "200";
                case MskBitRate.Bps100:
                    return "100";
                case MskBitRate.Bps50:
                default:
                    return "50";
            }
        }

        private static IalaSearchMode ParseSearchMode(int candidate)
        {
            switch(candidate)
            {
                case 3:
                    return IalaSearchMode.Manual;
                case 2:
                    return IalaSearchMode.SemiAuto;
                case 1:
                    return IalaSearchMode.Auto;
                case 0:
                default:
                    return IalaSearchMode.Off;
            }
        }

        private static int SearchModeToInt(IalaSearchMode searchMode)
        {
            switch(searchMode)
            {
                case IalaSearchMode.Manual:
                    return 3;
                case IalaSearchMode.SemiAuto:
                    return 2;
                case IalaSearchMode.Auto:
                    return 1;
                case IalaSearchMode.Off:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Any value other than 100 or 200 becomes Bps50, for example 75. A stored number never
        /// parses to Auto.
        /// </summary>
        private static MskBitRate ParseBitRate(int candidate)
        {
            switch (candidate)
            {
                case 100:
                    return MskBitRate.Bps100;
                case 200:
                    return MskBitRate.Bps200;
                case 50:
                default:
                    return MskBitRate.Bps50;
            }
        }

        private static int BitRateToInt(MskBitRate bitRate)
        {
            switch(bitRate)
            {  
                case MskBitRate.Bps200:
                    return 200;
                case MskBitRate.Bps100:
                    return 100;
                case MskBitRate.Bps50:
                // Auto has no number of its own and also gives 50 through the default.
                default:
                    return 50;
            }
        }
        #endregion
    }
}
