/*
 * Holds the MRU heave filter settings (filter option, damping, period and filter mode) for the
 * configuration window, reading them from and writing them to a child storage container. Load
 * picks the child container tag from the product and fills each value's initial value. It also
 * records whether every read succeeded and whether the option lies in 0 to 3, and IsHeaveWarning
 * reports the opposite of that result. The setters change the wrapped values, and Save writes back
 * only those whose dirty flag is set, then clears the flag. The filter mode is stored inverted
 * relative to the model value.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class HeaveConfigModel : IHeaveConfigModel
    {
        #region Fields
        /// <summary>
        /// Filter option index; it is -1 until Load supplies a stored value, which is outside the
        /// keys of the filter data source.
        /// </summary>
        private DirtyValue<int> _heaveFilter = null;
        /// <summary>
        /// NaN until loaded, so an unloaded period can be told apart from a stored zero.
        /// </summary>
        private DirtyValue<double> _heavePeriod = null;
        /// <summary>
        /// NaN until loaded, for the same reason as the period.
        /// </summary>
        private DirtyValue<double> _heaveDamp = null;
        private DirtyValue<bool> _filterMode = null;
        /// <summary>
        /// Maps filter option keys to display names for the filter selector; key 2 is the one
        /// IsHeaveFilterAutomatic treats as automatic.
        /// </summary>
        private Dictionary<int, string> _filterDataSource = null;
        /// <summary>
        /// Starts true, so IsHeaveWarning is false before any Load; Load overwrites it on every
        /// call.
        /// </summary>
        private bool _heaveOK = true;
        #endregion

        #region Construction/destruction
        /// <summary>
        /// Constructs a new HeaveConfigModel.
        /// </summary>
        public HeaveConfigModel()
        {
            this._heaveFilter = new DirtyValue<int>(-1);
            this._heavePeriod = new DirtyValue<double>(Double.NaN);
            this._heaveDamp = new DirtyValue<double>(Double.NaN);
            this._filterMode = new DirtyValue<bool>(false);
            this._filterDataSource = new Dictionary<int, string>(3);
            this._filterDataSource.Add(0, "General purpose");
            this._filterDataSource.Add(1, "Hydrographic survey");
            this._filterDataSource.Add(2, "Automatic");
        }
        #endregion

        #region Public members
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        /// <summary>
        /// Returns true if heave parameter was not set correct. Call Load to read heave into
        /// model. Initial value is false, set to correct value in Load
        /// </summary>
        public bool IsHeaveWarning
        {
            get { return !this._heaveOK; }
        }
      
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public double HeavePeriod
        {
            get
            {
                return this._heavePeriod.Value;
            }
            set
            {
                this._heavePeriod.Value = value;
            }
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public double HeaveDamping
        {
            get
            {
                return this._heaveDamp.Value;
            }
            set
            {
                this._heaveDamp.Value = value;
            }
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public bool FilterMode
        {
            get
            {
                return this._filterMode.Value;
            }
            set
            {
                this._filterMode.Value = value;
            } 
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public int HeaveFilter
        {
            get
            {
                return this._heaveFilter.Value;
            }
            set
            {
                if(value < 0 && value > 3)
                {
                    throw new ArgumentOutOfRangeException("Valid range for MRU Heave filter is 0 to 3");
                }

                this._heaveFilter.Value = value;
            }
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public Dictionary<int, string> FilterDataSource
        {
            get
            {
                return this._filterDataSource;
            }
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public bool IsHeaveFilterAutomatic(int candidate)
        {
            // Key 2 is the "Automatic" entry of the filter data source; any other value, including
            // out-of-range ones, is not automatic.
            return candidate == 2;
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public bool Load(IStorageContainer storageContainer, TaltezoProduct product)
        {
            // Failure is assumed first, so an empty storage container or a missing filter child
            // leaves the result false and raises the warning.
            this._heaveOK = false;

            if (storageContainer.ChildContainers.Count > 0)
            {
                // This will load current heave setting.
                string filterTag = string.Empty;
                // MRC products keep the settings under a different child tag; Save makes the same
                // choice, so both address the same container.
                if (TaltezoProductUtils.IsMrc(product))
                {
                    filterTag = "HEAVE_FILTER";
                }
                else
                {
                    filterTag = "Filter";
                }

                IStorageContainer hFContainer = storageContainer.GetChildContainer(filterTag);

                if (hFContainer != null)
                {
                    bool valuesRetrievedCorrect = true;

                    // Each read reports success through the out flag, and the flags are AND-ed, so
                    // one failed read makes the whole load fail. A missing option falls back to 0.
                    this._heaveFilter.InitialValue = hFContainer.GetInteger("Option", 0, out valuesRetrievedCorrect);
                    this._heaveOK = valuesRetrievedCorrect;

                    this._heaveDamp.InitialValue = hFContainer.GetDouble("Damping", Double.NaN, out valuesRetrievedCorrect);
                    this._heaveOK &= valuesRetrievedCorrect;
                    
                    this._heavePeriod.InitialValue = hFContainer.GetDouble("Period", Double.NaN, out valuesRetrievedCorrect);
                    this._heaveOK &= valuesRetrievedCorrect;

                    // The stored value is inverted: a stored 1 converts to true and becomes a
                    // model value of false, while a stored 0 becomes true.
                    this._filterMode.InitialValue = !Convert.ToBoolean(hFContainer.GetInteger("FilterMode"));

                    if(this._heaveOK)
                    {
                        // Even when all reads succeed, an option outside 0 to 3 counts as failure;
                        // for example, a stored 5 returns false and sets IsHeaveWarning, while a
                        // stored 2 passes.
                        this._heaveOK = (this._heaveFilter.Value >= 0 && this._heaveFilter.Value <= 3);
                    }
                }
            }

            return this._heaveOK;
        }
        /// <see cref="Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface.IHeaveConfigModel"/>
        public bool Save(IStorageContainer storageContainer, TaltezoProduct product)
        {
            // Starts true, so having no child containers or no filter child counts as a successful
            // save with nothing written.
            bool saveOK = true;
            if (storageContainer.ChildContainers.Count > 0)
            {
                // Save heave setting.
                string filterTag = string.Empty;
                if (TaltezoProductUtils.IsMrc(product))
                {
                    filterTag = "HEAVE_FILTER";
                }
                else
                {
                    filterTag = "Filter";
                }

                IStorageContainer hFContainer = storageContainer.GetChildContainer(filterTag);
                if (hFContainer != null)
                {
                    // Only values changed since loading are written. The flag is cleared after the
                    // write whatever the setter returned, so a failed write is not repeated by a
                    // later Save.
                    if (this._heaveFilter.IsDirty)
                    {
                        saveOK &= hFContainer.SetInteger("Option", this._heaveFilter.Value);
                        this._heaveFilter.ResetDirtyFlag();
                    }
                    if (this._heaveDamp.IsDirty)
                    {
                        saveOK &= hFContainer.SetDouble("Damping", this._heaveDamp.Value);
                        this._heaveDamp.ResetDirtyFlag();
                    }
                    if (this._heavePeriod.IsDirty)
                    {
                        saveOK &= hFContainer.SetDouble("Period", this._heavePeriod.Value);
                        this._heavePeriod.ResetDirtyFlag();
                    }
                    // The value in the user interface and the stored value are inverted, so we need to invert it here.
                    if (this._filterMode.IsDirty)
                    {
                        // Inverts back: a model value of true is written as 0 and false as 1,
                        // matching the read in Load.
                        hFContainer.SetInteger("FilterMode", Convert.ToInt32(!this._filterMode.Value));
                        this._filterMode.ResetDirtyFlag();
                    }
                }
            }
            // False if any of the option, damping or period writes reported failure.
            return saveOK;
        }
        #endregion
    }
}
