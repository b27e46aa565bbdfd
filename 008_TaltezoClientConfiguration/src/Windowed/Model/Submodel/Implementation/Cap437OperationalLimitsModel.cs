/*
 * Loads four helicopter operational-limit rows (the medium and heavy categories, by day and by
 * night) from external storage containers into an editable list, and writes them back after a
 * range check. Load reads Pitch, Roll, HeaveRate and Inclination from the externals keyed
 * HeliMediumDay, HeliMediumNight, HeliHeavyDay and HeliHeavyNight, and stores them as rows with
 * Index 0 to 3 in Limits. Save only acts when Limits is dirty. It fills blank categories from the
 * row above, finds each row by category text and day/night identifier, and validates every value
 * against ±10, reporting each failing cell through OperationLimitValidationHandler before anything
 * is written. Both methods turn any exception into a false return, and Load must run before Save,
 * since Save reads Limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using System.ComponentModel;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// One list of row objects is shared by Load, Save and validation; Load replaces it each time,
    /// so rows from an earlier load are no longer the ones saved.
    /// </summary>
    public class Cap437OperationalLimitsModel : ICap437OperationalLimitsModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Inclusive bounds applied to all four values of every row: -10.00 and 10.00 pass, 10.01
        /// fails.
        /// </summary>
        private const double OpLimitMaxValue = 10.0;
        private const double OpLimitMinValue = -10.0;

        /// <summary>
        /// Maps the identifier of each external container's parent to the category text a row
        /// shows, AircraftA to A and AircraftB to B; Load uses it to label rows and Save uses it to
        /// find them again, so both depend on the same entries.
        /// </summary>
        private readonly Dictionary<string, string> _helicopterCategoryMapping =
            new Dictionary<string, string>();

        public Cap437OperationalLimitsModel()
        {
            // Filled in the constructor because Load and Save look keys up with First, which
            // throws on a missing key.
            CreateHelicopterCategoryMapping();
        }

        private void CreateHelicopterCategoryMapping()
        {
            _helicopterCategoryMapping.Add("AircraftA", "A");
            _helicopterCategoryMapping.Add("AircraftB", "B");
        }

        #region Implementation of IRequiresValidation

        /// <summary>
        /// Wraps the row list so Save can skip writing when IsDirty is false.
        /// </summary>
        public DirtyValue<List<OperationalLimitProperty>> Limits { get; private set; }

        public bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // Limits is replaced before any check, so a failed Load leaves an empty list rather
            // than the previous rows.
            Limits = new DirtyValue<List<OperationalLimitProperty>>()
                         {
                             Value = new List<OperationalLimitProperty>()
                         };

            try
            {
                // A null container fails the load; otherwise the container is not read, and all
                // data comes from externals.
                if (container == null)
                    return false;

                //externals
                IStorageContainer heliMediumDay = null;
                // TryGetValue leaves a missing entry null, which is checked below; a null
                // externals dictionary throws here and ends in the catch, returning false.
                externals.TryGetValue("HeliMediumDay", out heliMediumDay);
                IStorageContainer heliMediumNight = null;
                externals.TryGetValue("HeliMediumNight", out heliMediumNight);
                IStorageContainer heliHeavyDay = null;
                externals.TryGetValue("HeliHeavyDay", out heliHeavyDay);
                IStorageContainer heliHeavyNight = null;
                externals.TryGetValue("HeliHeavyNight", out heliHeavyNight);

                // All four containers are required; with any one missing, no row is loaded.
                if (heliMediumDay == null || heliMediumNight == null || heliHeavyDay == null || heliHeavyNight == null)
                    return false;

                // Category text comes from the parent's identifier through the mapping, so a
                // parent AircraftA gives A, while DayOrNight is the container's own identifier;
                // Save later finds rows by exactly these two values. First throws if a parameter
                // or mapping key is absent, which the catch turns into false.
                OperationalLimitProperty mediumDayOpLimit = new OperationalLimitProperty
                {
                    Index = 0,
                    HelicopterCategory = FindHelicopterTypeText(heliMediumDay.Parent.Identifier),
                    DayOrNight = heliMediumDay.Identifier,
                    Pitch = ParseObjectToDoubleString(heliMediumDay.Parameters.First(x => x.Identifier == "Pitch").Value),
                    Roll = ParseObjectToDoubleString(heliMediumDay.Parameters.First(x => x.Identifier == "Roll").Value),
                    HeaveRate =
                        ParseObjectToDoubleString(heliMediumDay.Parameters.First(x => x.Identifier == "HeaveRate").Value),
                    Inclination =
                        ParseObjectToDoubleString(
                            heliMediumDay.Parameters.First(x => x.Identifier == "Inclination").Value),
                };

                OperationalLimitProperty mediumNightOpLimit = new OperationalLimitProperty
                {
                    Index = 1,
                    HelicopterCategory = FindHelicopterTypeText(heliMediumNight.Parent.Identifier),
                    DayOrNight = heliMediumNight.Identifier,
                    Pitch =
                        ParseObjectToDoubleString(heliMediumNight.Parameters.First(x => x.Identifier == "Pitch").Value),
                    Roll =
                        ParseObjectToDoubleString(heliMediumNight.Parameters.First(x => x.Identifier == "Roll").Value),
                    HeaveRate =
                        ParseObjectToDoubleString(
                            heliMediumNight.Parameters.First(x => x.Identifier == "HeaveRate").Value),
                    Inclination =
                        ParseObjectToDoubleString(
                            heliMediumNight.Parameters.First(x => x.Identifier == "Inclination").Value),
                };

                OperationalLimitProperty heavyDayOpLimit = new OperationalLimitProperty
                {
                    Index = 2,
                    HelicopterCategory = FindHelicopterTypeText(heliHeavyDay.Parent.Identifier),
                    DayOrNight = heliHeavyDay.Identifier,
                    Pitch = ParseObjectToDoubleString(heliHeavyDay.Parameters.First(x => x.Identifier == "Pitch").Value),
                    Roll = ParseObjectToDoubleString(heliHeavyDay.Parameters.First(x => x.Identifier == "Roll").Value),
                    HeaveRate =
                        ParseObjectToDoubleString(heliHeavyDay.Parameters.First(x => x.Identifier == "HeaveRate").Value),
                    Inclination =
                        ParseObjectToDoubleString(
                            heliHeavyDay.Parameters.First(x => x.Identifier == "Inclination").Value),
                };

                OperationalLimitProperty heavyNightOpLimit = new OperationalLimitProperty
                {
                    Index = 3,
                    HelicopterCategory = FindHelicopterTypeText(heliHeavyNight.Parent.Identifier),
                    DayOrNight = heliHeavyNight.Identifier,
                    Pitch =
                        ParseObjectToDoubleString(heliHeavyNight.Parameters.First(x => x.Identifier == "Pitch").Value),
                    Roll =
                        ParseObjectToDoubleString(heliHeavyNight.Parameters.First(x => x.Identifier == "Roll").Value),
                    HeaveRate =
                        ParseObjectToDoubleString(
                            heliHeavyNight.Parameters.First(x => x.Identifier == "HeaveRate").Value),
                    Inclination =
                        ParseObjectToDoubleString(
                            heliHeavyNight.Parameters.First(x => x.Identifier == "Inclination").Value),
                };

                // Rows are added only after all four are built, so an exception above never leaves
                // a partly filled list; list order matches Index 0 to 3.
                Limits.Value.Add(mediumDayOpLimit);
                Limits.Value.Add(mediumNightOpLimit);
                Limits.Value.Add(heavyDayOpLimit);
                Limits.Value.Add(heavyNightOpLimit);
            }
            catch
            {
                // Any exception, such as a missing parameter or an unmapped parent identifier,
                // yields false with Limits left empty.
                return false;
            }

            return true;
        }

        public bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // Checked before the try, and only this argument; a null Limits or externals throws
            // inside the try and returns false.
            if (container == null)
                return false;
                
            try
            {
                // Unchanged values write nothing, and the method still returns true.
                if (Limits.IsDirty)
                {
                    //externals
                    IStorageContainer heliMediumDay = null;
                    externals.TryGetValue("HeliMediumDay", out heliMediumDay);
                    IStorageContainer heliMediumNight = null;
                    externals.TryGetValue("HeliMediumNight", out heliMediumNight);
                    IStorageContainer heliHeavyDay = null;
                    externals.TryGetValue("HeliHeavyDay", out heliHeavyDay);
                    IStorageContainer heliHeavyNight = null;
                    externals.TryGetValue("HeliHeavyNight", out heliHeavyNight);

                    if (heliMediumDay == null || heliMediumNight == null || heliHeavyDay == null || heliHeavyNight == null)
                        return false;

                    //Workaround: an empty HeliCategory takes the value of the previous row.
                    string lastCategory = string.Empty;
                    // Walks rows in list order, so categories A, blank, B, blank become A, A, B,
                    // B; a blank first row gets string.Empty and then matches neither category.
                    // The row objects themselves are changed.
                    foreach (OperationalLimitProperty opLimitProperty in Limits.Value)
                    {
                        if (string.IsNullOrEmpty(opLimitProperty.HelicopterCategory))
                        {
                            opLimitProperty.HelicopterCategory = lastCategory;
                        }
                        else
                        {
                            lastCategory = opLimitProperty.HelicopterCategory;
                        }
                    }

                    // Rows are matched on mapped category text and on DayOrNight, which must read
                    // exactly Day or Night; First throws when no row matches, ending in false.
                    OperationalLimitProperty mediumDayOpLimit = FindOpLimitProperty("AircraftA", "Day");
                    OperationalLimitProperty mediumNightOpLimit = FindOpLimitProperty("AircraftA", "Night");
                    OperationalLimitProperty heavyDayOpLimit = FindOpLimitProperty("AircraftB", "Day");
                    OperationalLimitProperty heavyNightOpLimit = FindOpLimitProperty("AircraftB", "Night");

                    // Non-short-circuit & runs all four validations, so every failing cell is
                    // reported in one pass, not just the first.
                    bool validationSuccess = ValidateOpLimit(mediumDayOpLimit) &
                                             ValidateOpLimit(mediumNightOpLimit) &
                                             ValidateOpLimit(heavyDayOpLimit) &
                                             ValidateOpLimit(heavyNightOpLimit);
                    if (!validationSuccess)
                    {
                        // Returns before any parameter is written when any value fails.
                        return false;
                    }
                    // Save oprational limits here
                    externals["HeliMediumDay"].Parameters.First(p => p.Identifier == "Pitch").Value = mediumDayOpLimit.Pitch;
                    externals["HeliMediumDay"].Parameters.First(p => p.Identifier == "Roll").Value = mediumDayOpLimit.Roll;
                    externals["HeliMediumDay"].Parameters.First(p => p.Identifier == "Inclination").Value = mediumDayOpLimit.
                                                                                                                Inclination;
                    externals["HeliMediumDay"].Parameters.First(p => p.Identifier == "HeaveRate").Value = mediumDayOpLimit.
                                                                                                              HeaveRate;

                    externals["HeliMediumNight"].Parameters.First(p => p.Identifier == "Pitch").Value = mediumNightOpLimit.Pitch;
                    externals["HeliMediumNight"].Parameters.First(p => p.Identifier == "Roll").Value = mediumNightOpLimit.Roll;
                    externals["HeliMediumNight"].Parameters.First(p => p.Identifier == "Inclination").Value = mediumNightOpLimit.
                                                                                                                  Inclination;
                    externals["HeliMediumNight"].Parameters.First(p => p.Identifier == "HeaveRate").Value = mediumNightOpLimit.
                                                                                                                HeaveRate;

                    externals["HeliHeavyDay"].Parameters.First(p => p.Identifier == "Pitch").Value = heavyDayOpLimit.Pitch;
                    externals["HeliHeavyDay"].Parameters.First(p => p.Identifier == "Roll").Value = heavyDayOpLimit.Roll;
                    externals["HeliHeavyDay"].Parameters.First(p => p.Identifier == "Inclination").Value = heavyDayOpLimit.
                                                                                                               Inclination;
                    externals["HeliHeavyDay"].Parameters.First(p => p.Identifier == "HeaveRate").Value = heavyDayOpLimit.
                                                                                                             HeaveRate;

                    externals["HeliHeavyNight"].Parameters.First(p => p.Identifier == "Pitch").Value = heavyNightOpLimit.Pitch;
                    externals["HeliHeavyNight"].Parameters.First(p => p.Identifier == "Roll").Value = heavyNightOpLimit.Roll;
                    externals["HeliHeavyNight"].Parameters.First(p => p.Identifier == "Inclination").Value = heavyNightOpLimit.
                                                                                                                 Inclination;
                    externals["HeliHeavyNight"].Parameters.First(p => p.Identifier == "HeaveRate").Value = heavyNightOpLimit.
                                                                                                               HeaveRate;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private bool ValidateOpLimit(OperationalLimitProperty opLimit)
        {
            bool result = false;

            // The names passed here appear only in error text, which is why heave rate is written
            // with a space.
            OperationLimitValidationArgs validate_pitch = ValidateValue(opLimit, "Pitch", opLimit.Pitch,
                                                                        OpLimitMaxValue, OpLimitMinValue);
            OperationLimitValidationArgs validate_roll = ValidateValue(opLimit, "Roll", opLimit.Roll,
                                                                       OpLimitMaxValue, OpLimitMinValue);
            OperationLimitValidationArgs validate_inclination = ValidateValue(opLimit, "Inclination",
                                                                              opLimit.Inclination, OpLimitMaxValue,
                                                                              OpLimitMinValue);
            OperationLimitValidationArgs validate_heaverate = ValidateValue(opLimit, "Heave rate", opLimit.HeaveRate,
                                                                            OpLimitMaxValue, OpLimitMinValue);

            // CellIndex is the cell position of the failing value within its row: 2 pitch, 3 roll,
            // 4 inclination, 5 heave rate; RowIndex was already set from the row's Index.
            if (!validate_pitch.Passed)
            {
                validate_pitch.CellIndex = 2;
                OnValidationError(validate_pitch);
            }
            if (!validate_roll.Passed)
            {
                validate_roll.CellIndex = 3;
                OnValidationError(validate_roll);
            }
            if (!validate_inclination.Passed)
            {
                validate_inclination.CellIndex = 4;
                OnValidationError(validate_inclination);
            }
            if (!validate_heaverate.Passed)
            {
                validate_heaverate.CellIndex = 5;
                OnValidationError(validate_heaverate);
            }

            // True only when all four values passed; the events above have already reported each
            // failure.
            result = validate_pitch.Passed &&
                     validate_roll.Passed &&
                     validate_inclination.Passed &&
                     validate_heaverate.Passed;


            return result;
        }

        /// <summary>
        /// Builds a result carrying the row's Index as RowIndex and both bounds; CellIndex is left
        /// for the caller to set.
        /// </summary>
        private OperationLimitValidationArgs ValidateValue(OperationalLimitProperty prop, string paramName,
                                                           string paramValue, double max, double min)
        {
            OperationLimitValidationArgs result = new OperationLimitValidationArgs()
                                                      {
                                                          RowIndex = prop.Index,
                                                          MaxAllowed = max,
                                                          MinAllowed = min
                                                      };

            try
            {
                // The conversion is done by ENFormat; a NaN result and any thrown exception are
                // both reported as failures, the latter with the exception's message in the text.
                double value = ENFormat.StringToDouble(paramValue);

                if (double.IsNaN(value))
                {
                    result.Passed = false;
                    result.Text = "Not a number";
                    return result;
                }

                // Bounds are inclusive, so -10 and 10 pass while 10.5 fails, with text naming the
                // parameter, category and day/night.
                if (value > max || value < min)
                {
                    result.Passed = false;
                    result.Text = string.Format("{0} for '{1} {2}' must be between {3} and {4}", paramName, 
                        prop.HelicopterCategory, prop.DayOrNight, max, min);
                    return result;
                }

                result.Passed = true;
            }
            catch (Exception ex)
            {
                result.Passed = false;
                result.Text = string.Format("Validation of the value {0} for '{1} {2}' failed. Reason: '{3}'",
                    paramName, prop.HelicopterCategory, prop.DayOrNight, ex.Message);
            }

            return result;
        }

        private OperationalLimitProperty FindOpLimitProperty(string puHeliCategoryKey, string dayOrNigtht)
        {
            // Linear search over the mapping; an unknown key throws InvalidOperationException, as
            // does the absence of a matching row.
            string uiHeliCategoryKey = _helicopterCategoryMapping.First(x => x.Key == puHeliCategoryKey).Value;
            return Limits.Value.First(x => (x.HelicopterCategory == uiHeliCategoryKey) && 
                (x.DayOrNight == dayOrNigtht));
        }

        private string FindHelicopterTypeText(string puHelicopterTypeKey)
        {
            // Throws InvalidOperationException for a parent identifier that is not in the mapping,
            // which Load's catch turns into false.
            return _helicopterCategoryMapping.First(x => x.Key == puHelicopterTypeKey).Value;
        }

        private void OnValidationError(OperationLimitValidationArgs e)
        {
            // With no subscribers, nothing is raised and a failure shows only as Save returning
            // false.
            var handler = OperationLimitValidationHandler;
            if (handler != null)
                OperationLimitValidationHandler(this, e);
        }
        #endregion

        private string ParseObjectToDoubleString(object obj)
        {
            // Converts through ENFormat and formats with the pattern 0.00, so rows hold text,
            // which ValidateValue parses back to a number.
            return ENFormat.ObjectToDouble(obj).DoubleToString("0.00");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised once for each failing value during Save, with row and cell indices and the
        /// message text.
        /// </summary>
        public event EventHandler<OperationLimitValidationArgs> OperationLimitValidationHandler;

    }
}
