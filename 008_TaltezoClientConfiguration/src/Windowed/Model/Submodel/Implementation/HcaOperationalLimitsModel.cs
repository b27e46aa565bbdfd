/*
 * Supplies a fixed table of helicopter operational limits for each vessel category, helicopter
 * category and day or night, with roll, pitch, inclination and heave rate kept as strings. The
 * table is built fresh each time Load runs and is published through Limits. Neither Load nor Save
 * reads or writes the storage containers passed in. The class also holds a small
 * aircraft-to-category name mapping, filled once in the constructor, and a helper that reformats a
 * value as a two-decimal string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class HcaOperationalLimitsModel : IHcaOperationalLimitsModel
    {
        /// <summary>
        /// Maps aircraft names to upper-case category names. Only the constructor fills it.
        /// </summary>
        private readonly Dictionary<string, string> _helicopterCategoryMapping = new Dictionary<string, string>();

        public HcaOperationalLimitsModel()
        {
            CreateHelicopterCategoryMapping();
        }

        private void CreateHelicopterCategoryMapping()
        {
            // Dictionary.Add throws on a repeated key, so each aircraft name may appear only once
            // here.
            _helicopterCategoryMapping.Add("AircraftA", "MEDIUM");
            _helicopterCategoryMapping.Add("AircraftB", "HEAVY");
        }

        private List<OperationalLimitProperty> CreateHcaOperationalLimits()
        {
            // Twelve rows: three vessel categories times Heavy and Medium times Day and Night. In
            // every row Pitch equals Roll and Inclination is Roll plus 0.5; for example, Vessel 3,
            // Medium, Night has 1.5 and 2.0. Each Night heave rate is below the matching Day one;
            // for example, Vessel 1, Heavy drops from 1.3 to 1.0.
            List<OperationalLimitProperty> hcaOperationLimitsList = new List<OperationalLimitProperty>
            {
                new OperationalLimitProperty
                {
                    // The values are strings written with a dot as the decimal separator, not
                    // numbers, so any consumer must parse them.
                    VesselCategory = "Vessel 1",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Day",
                    Roll = "3.0",
                    Pitch = "3.0",
                    Inclination = "3.5",
                    HeaveRate = "1.3",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 1",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Night",
                    Roll = "3.0",
                    Pitch = "3.0",
                    Inclination = "3.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 1",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Day",
                    Roll = "4.0",
                    Pitch = "4.0",
                    Inclination = "4.5",
                    HeaveRate = "1.3",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 1",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Night",
                    Roll = "4.0",
                    Pitch = "4.0",
                    Inclination = "4.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 2",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Day",
                    Roll = "2.0",
                    Pitch = "2.0",
                    Inclination = "2.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 2",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Night",
                    Roll = "2.0",
                    Pitch = "2.0",
                    Inclination = "2.5",
                    HeaveRate = "0.5",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 2",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Day",
                    Roll = "3.0",
                    Pitch = "3.0",
                    Inclination = "3.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 2",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Night",
                    Roll = "2.0",
                    Pitch = "2.0",
                    Inclination = "2.5",
                    HeaveRate = "0.5",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 3",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Day",
                    Roll = "2.0",
                    Pitch = "2.0",
                    Inclination = "2.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 3",
                    HelicopterCategory = "Heavy",
                    DayOrNight = "Night",
                    Roll = "1.0",
                    Pitch = "1.0",
                    Inclination = "1.5",
                    HeaveRate = "0.5",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 3",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Day",
                    Roll = "3.0",
                    Pitch = "3.0",
                    Inclination = "3.5",
                    HeaveRate = "1.0",
                },
                new OperationalLimitProperty
                {
                    VesselCategory = "Vessel 3",
                    HelicopterCategory = "Medium",
                    DayOrNight = "Night",
                    Roll = "1.5",
                    Pitch = "1.5",
                    Inclination = "2.0",
                    HeaveRate = "0.5",
                },
            };
            // A new list is returned on each call, so earlier edits to Limits do not carry over
            // into the next load.
            return hcaOperationLimitsList;
        }

        #region IHcaOperationalLimitsModel Members

        /// <summary>
        /// Null until Load has run, and replaced as a whole by each Load.
        /// </summary>
        public List<OperationalLimitProperty> Limits
        {
            get; private set;
        }


        /// <summary>
        /// Rebuilds the table on every call and always reports success.
        /// </summary>
        public bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // Both arguments are ignored, so Load succeeds even with a null container or null
            // externals.
            Limits = CreateHcaOperationalLimits();

            return true;
        }

        public bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // Returns success without writing anything, so changes to Limits are not stored by
            // this method.
            return true;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Utility methods

        /// <summary>
        /// Converts an object to a double through ENFormat and formats the result with the
        /// two-decimal pattern "0.00".
        /// </summary>
        private string ParseObjectToDoubleString(object obj)
        {
            return ENFormat.DoubleToString(
                ENFormat.ObjectToDouble(obj), "0.00");
        }

        #endregion
    }
}
