#region

using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// Holds the data age, the angle, and, for MRC products only, the surge and sway filter
    /// settings loaded from the storage containers.
    /// </summary>
    public class AuxiliaryModel : IAuxiliaryModel
    {
        private int _age;
        private double _angle;

        private double _surgePeriod;
        private double _surgeDamp;
        private double _swayPeriod;
        private double _swayDamp;
        /// <summary>
        /// -1 matches no filter option and stays until an MRC filter container supplies a value.
        /// </summary>
        private int _surgeFilter = -1;
        private int _swayFilter = -1;
        
        private Dictionary<int, string> _filterDataSource;
        
        /// <summary>
        /// These stay true when a filter container is absent, so a warning appears only when a
        /// stored value failed its check.
        /// </summary>
        private bool _surgeOK = true;
        private bool _swayOK = true;

        #region Property

        /// <summary>
        /// Gets or sets the age.
        /// </summary>
        public int Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is surge warning.
        /// </summary>
        public bool IsSurgeWarning
        {
            get { return !_surgeOK; }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is sway warning.
        /// </summary>
        public bool IsSwayWarning
        {
            get { return !_swayOK; }
        }

        /// <summary>
        /// Gets or sets the surge period.
        /// </summary>
        public double SurgePeriod
        {
            get { return _surgePeriod; }
            set { _surgePeriod = value; }
        }

        /// <summary>
        /// Gets or sets the surge damp.
        /// </summary>
        public double SurgeDamping
        {
            get { return _surgeDamp; }
            set { _surgeDamp = value; }
        }

        /// <summary>
        /// Gets or sets the sway period.
        /// </summary>
        public double SwayPeriod
        {
            get { return _swayPeriod; }
            set { _swayPeriod = value; }
        }

        /// <summary>
        /// Gets or sets the sway damp.
        /// </summary>
        public double SwayDamping
        {
            get { return _swayDamp; }
            set { _swayDamp = value; }
        }

        /// <summary>
        /// Gets or sets the surge filter.
        /// </summary>
        public int SurgeFilter
        {
            get { return _surgeFilter; }
            set { _surgeFilter = value; }
        }

        /// <summary>
        /// Gets or sets the sway filter.
        /// </summary>
        public int SwayFilter
        {
            get { return _swayFilter; }
            set { _swayFilter = value; }
        }

        /// <summary>
        /// Gets the filter data source.
        /// </summary>
        /// <value>The filter data source.</value>
        public Dictionary<int, string> FilterDataSource
        {
            get { return _filterDataSource; }
        }
        #endregion Property

        /// <summary>
        /// Determines whether [is surge filter automatic] [the specified candidate].
        /// </summary>
        /// <param name="candidate">The candidate.</param>
        /// <returns>
        ///   <c>true</c> if [is surge filter automatic] [the specified candidate]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSurgeFilterAutomatic(int candidate)
        {
            // Key 2 is the "Automatic" entry in FilterDataSource.
            return candidate == 2;
        }

        /// <summary>
        /// Determines whether [is sway filter automatic] [the specified candidate].
        /// </summary>
        /// <param name="candidate">The candidate.</param>
        /// <returns>
        ///   <c>true</c> if [is sway filter automatic] [the specified candidate]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSwayFilterAutomatic(int candidate)
        {
            return candidate == 2;
        }

        public AuxiliaryModel()
        {
            // The keys are the stored filter Option values, 0 to 2; IsSurgeFilterAutomatic and
            // IsSwayFilterAutomatic depend on key 2.
            _filterDataSource = new Dictionary<int, string>(3);
            _filterDataSource.Add(0, "General purpose");
            _filterDataSource.Add(1, "Hydrographic survey");
            _filterDataSource.Add(2, "Automatic");
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="mainContainer">The main container.</param>
        /// <param name="filterContainer">The filter container.</param>
        /// <param name="product">The product.</param>
        public void InitializeData(IStorageContainer mainContainer, IStorageContainer filterContainer, TaltezoProduct product)
        {
            // The validity of Angle and Age is not tracked; only the filter values feed the
            // warning flags.
            bool check;
            Angle = mainContainer.GetDouble("Angle", 0d, out check);
            Age = mainContainer.GetInteger("Age", 20, out check);
            
            if (TaltezoProductUtils.IsMrc(product) && filterContainer != null)
            {
                IStorageContainer surgeContainer = filterContainer.GetChildContainer("SURGE_FILTER");
                bool valueCheck;
                if (surgeContainer != null)
                {
                    valueCheck = true;
                    // Each value that fails its check clears the OK flag for that axis, and the
                    // flag stays cleared for the rest of the block. The defaults are option 0,
                    // damping 0.6 and period 2.5.
                    _surgeFilter = surgeContainer.GetInteger("Option", 0, out valueCheck);
                    _surgeOK = valueCheck;
                    _surgeDamp = surgeContainer.GetDouble("Damping", 0.6, out valueCheck);
                    _surgeOK &= valueCheck;
                    _surgePeriod = surgeContainer.GetDouble("Period", 2.5, out valueCheck);
                    _surgeOK &= valueCheck;
                }

                IStorageContainer swayContaner = filterContainer.GetChildContainer("SWAY_FILTER");
                if (swayContaner != null)
                {
                    valueCheck = true;
                    _swayFilter = swayContaner.GetInteger("Option", 0, out valueCheck);
                    _swayOK = valueCheck;
                    _swayDamp = swayContaner.GetDouble("Damping", 0.6, out valueCheck);
                    _swayOK &= valueCheck;
                    _swayPeriod = swayContaner.GetDouble("Period", 2.5, out valueCheck);
                    _swayOK &= valueCheck;
                }
            }
        }

        /// <summary>
        /// saves the data.
        /// </summary>
        /// <param name="mainContainer">The main container.</param>
        /// <param name="filterContainer">The filter container.</param>
        /// <param name="product">The product.</param>
        public bool Save(IStorageContainer mainContainer, IStorageContainer filterContainer, TaltezoProduct product)
        {
            bool result = true;
            result = mainContainer.SetInteger("Age", Age);
            // Angle is stored as text with four decimals in the framework culture, for example 1.5
            // becomes "1.5000".
            result &= mainContainer.SetString("Angle", Angle.ToString("0.0000", ENFormat.FrameworkCulture));
            
            if (TaltezoProductUtils.IsMrc(product))
            {
                IStorageContainer surgeContainer;
                IStorageContainer swayContainer;
                // For MRC products a missing filter container, or one with no child containers,
                // makes the save report failure, even though Age and Angle were already written.
                if (filterContainer != null && filterContainer.ChildContainers.Count > 0)
                {
                     surgeContainer = filterContainer.GetChildContainer("SURGE_FILTER");
                    if (surgeContainer != null)
                    {
                        // Results are combined with &= so that every value is still written after
                        // an earlier failure, and a missing surge or sway child container on its
                        // own does not count as a failure.
                        result &= surgeContainer.SetInteger("Option", SurgeFilter);
                        result &= surgeContainer.SetDouble("Damping", SurgeDamping);
                        result &= surgeContainer.SetDouble("Period", SurgePeriod);
                    }
                    swayContainer = filterContainer.GetChildContainer("SWAY_FILTER");
                    if (swayContainer != null)
                    {
                        result &= swayContainer.SetInteger("Option", SwayFilter);
                        result &= swayContainer.SetDouble("Damping", SwayDamping);
                        result &= swayContainer.SetDouble("Period", SwayPeriod);
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
