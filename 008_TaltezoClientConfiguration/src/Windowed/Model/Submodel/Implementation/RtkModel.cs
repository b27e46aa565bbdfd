/*
 * Holds the RTK search mode and GLONASS option, loading them from and saving them to a storage
 * container whose Identifier must be "Rtk", compared without regard to case. Each value sits in a
 * DirtyValue. Loading sets InitialValue and the public setters change Value. SaveData writes a
 * value only when it is dirty and ValueComparison reports that the stored value differs, then
 * resets the dirty flag. The search mode is read and written only for products accepted by
 * IsSeapath; other products get NORMAL on load and have nothing written. The two
 * ConvertRtkSearchMode overloads translate between the stored integers 0, 1, 2 and SAFE, NORMAL,
 * FAST.
 */
using System;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class RtkModel : IRtkModel
    {
        private readonly DirtyValue<RtkSearchMode> _rtkSearchMode;
        private readonly DirtyValue<RtkGlonassOption> _useGlonassForRtk;

        public RtkModel()
        {
            _rtkSearchMode = new DirtyValue<RtkSearchMode>();
            _useGlonassForRtk = new DirtyValue<RtkGlonassOption>();
        }

        public RtkSearchMode SearchMode
        {
            get { return _rtkSearchMode.Value; }
            set { _rtkSearchMode.Value = value; }
        }

        public RtkGlonassOption GlonassOption
        {
            get { return _useGlonassForRtk.Value; }
            set { _useGlonassForRtk.Value = value; }
        }

        public bool SupportsRtk(TaltezoProduct product)
        {
            return TaltezoProductUtils.SupportsRTK(product);
        }

        public bool LoadData(IStorageContainer storageContainer, TaltezoProduct product)
        {
            var success = false;

            // A null container, or one with any other identifier, makes LoadData return false
            // without touching either value.
            if (storageContainer != null && string.Equals(storageContainer.Identifier, "Rtk", StringComparison.InvariantCultureIgnoreCase))
            {
                bool textBoxSuccess = false;

                //R+ and SR should not contain any values, since above fields aren't relevant to these engines (handled internally by said engines)
                if (TaltezoProductUtils.IsSeapath(product))
                {
                    _rtkSearchMode.InitialValue = ConvertRtkSearchMode(storageContainer.GetInteger("SearchMode", 0, out textBoxSuccess));
                    // success starts from the search-mode read and is then combined with the
                    // GLONASS read, so both reads must succeed. The same out variable is reused
                    // for both reads.
                    success = textBoxSuccess;
                }
                else
                {
                    _rtkSearchMode.InitialValue = RtkSearchMode.NORMAL;
                    success = true;
                }

                // The stored integer is cast straight to the enum, with 0 passed as the default.
                _useGlonassForRtk.InitialValue = (RtkGlonassOption)storageContainer.GetInteger("UseGloOption", 0, out textBoxSuccess);
                success &= textBoxSuccess;
            }

            return success;
        }

        public bool SaveData(IStorageContainer storageContainer, TaltezoProduct product)
        {
            bool success = false;

            if (storageContainer != null && string.Equals(storageContainer.Identifier, "Rtk", StringComparison.InvariantCultureIgnoreCase))
            {
                // Starts true, so a call with nothing dirty reports success.
                success = true;

                //R+ and SR should not contain any values, since above fields aren't relevant to these engines (handled internally by said engines)
                if (TaltezoProductUtils.IsSeapath(product) && _rtkSearchMode.IsDirty)
                {
                    var searchMode = ConvertRtkSearchMode(_rtkSearchMode.Value);
                    if (ValueComparison.ValueHasChanged(searchMode, storageContainer, "SearchMode"))
                    {
                        success = storageContainer.SetInteger("SearchMode", searchMode);
                    }
                    // The dirty flag is reset whether or not a write happened or succeeded.
                    _rtkSearchMode.ResetDirtyFlag();
                }

                if (_useGlonassForRtk.IsDirty)
                {
                    if (ValueComparison.ValueHasChanged((int)_useGlonassForRtk.Value, storageContainer, "UseGloOption"))
                    {
                        success &= storageContainer.SetInteger("UseGloOption", (int)_useGlonassForRtk.Value);
                    }
                    _useGlonassForRtk.ResetDirtyFlag();
                }
            }
            return success;
        }

        static RtkSearchMode ConvertRtkSearchMode(int candidate)
        {
            var result = RtkSearchMode.SAFE;
            // For example, stored 1 gives NORMAL and 2 gives FAST. Stored 0 or any other number,
            // such as 5, gives SAFE, which the overload below would save back as 0.
            switch (candidate)
            {
                case 2:
                    result = RtkSearchMode.FAST;
                    break;
                case 1:
                    result = RtkSearchMode.NORMAL;
                    break;
                case 0:
                default:
                    result = RtkSearchMode.SAFE;
                    break;
            }
            return result;
        }

        static int ConvertRtkSearchMode(RtkSearchMode candidate)
        {
            var result = 0;
            switch (candidate)
            {
                case RtkSearchMode.FAST:
                    result = 2;
                    break;
                case RtkSearchMode.NORMAL:
                    result = 1;
                    break;
                case RtkSearchMode.SAFE:
                default:
                    result = 0;
                    break;
            }
            return result;
        }
    }
}
