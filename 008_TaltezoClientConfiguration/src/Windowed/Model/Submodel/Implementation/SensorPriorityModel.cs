/*
 * Builds a sensor priority list whose loading and saving depend on four external containers keyed
 * HeliMediumDay, HeliMediumNight, HeliHeavyDay and HeliHeavyNight. Load replaces the list, checks
 * that all four containers exist, and then adds four default SensorPriorityProperty entries. Save,
 * when the list is dirty, only checks that the same four containers are present. A private check
 * parses a string limit and reports a pass or a message through OperationLimitValidationArgs,
 * which OnValidationError raises to subscribers of OperationLimitValidationHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class SensorPriorityModel : ISensorPriorityModel
    {
        public SensorPriorityModel()
        {
        }

        /// <summary>
        /// Null until the first Load, and each Load assigns a new instance.
        /// </summary>
        public DirtyValue<List<SensorPriorityProperty>> SensorPriorityList
        {
            get; private set;
        }
            

        #region Implementation of ISensorPriorityModel

        public bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {

            // Reset before any check, so after a failed Load the list is empty rather than null or
            // stale.
            SensorPriorityList = new DirtyValue<List<SensorPriorityProperty>>
                                     {
                                         Value = new List<SensorPriorityProperty>()
                                     };
            // Checked only for null; nothing is read from this container.
            if (container == null)
            {
                return false;
            }
            try
            {
                IStorageContainer heliMediumDay = null;
                // A null externals dictionary throws here, and the catch below reports it as
                // false. A missing key just leaves the variable null.
                externals.TryGetValue("HeliMediumDay", out heliMediumDay);
                IStorageContainer heliMediumNight = null;
                externals.TryGetValue("HeliMediumNight", out heliMediumNight);
                IStorageContainer heliHeavyDay = null;
                externals.TryGetValue("HeliHeavyDay", out heliHeavyDay);
                IStorageContainer heliHeavyNight = null;
                externals.TryGetValue("HeliHeavyNight", out heliHeavyNight);
                // All four containers must exist. If any one is missing, Load returns false and
                // the list stays empty.
                if (heliMediumDay == null || heliMediumNight == null || heliHeavyDay== null|| heliHeavyNight == null)
                {
                    return false;
                }
                // The four entries are default-constructed and carry no data from the containers.
                SensorPriorityProperty opLimitA = new SensorPriorityProperty();
                SensorPriorityProperty opLimitB = new SensorPriorityProperty();
                SensorPriorityProperty opLimitC = new SensorPriorityProperty();
                SensorPriorityProperty opLimitD = new SensorPriorityProperty();

                SensorPriorityList.Value.Add(opLimitA);
                SensorPriorityList.Value.Add(opLimitB);
                SensorPriorityList.Value.Add(opLimitC);
                SensorPriorityList.Value.Add(opLimitD)
                    ;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            if (container == null)
            {
                return false;
            }
            try
            {
                // Load must run first: before it the list is null, and this access ends in the
                // catch, which returns false.
                if (SensorPriorityList.IsDirty)
                {

                    IStorageContainer operationLimitsMediumDay = null;
                    externals.TryGetValue("HeliMediumDay", out operationLimitsMediumDay);
                    IStorageContainer operationLimitsMediumNight = null;
                    externals.TryGetValue("HeliMediumNight", out operationLimitsMediumNight);
                    IStorageContainer operationLimitsHeavyDay = null;
                    externals.TryGetValue("HeliHeavyDay", out operationLimitsHeavyDay);
                    IStorageContainer operationLimitsHeavyNight = null;
                    externals.TryGetValue("HeliHeavyNight", out operationLimitsHeavyNight);

                    // The presence of all four containers is the only condition checked. Nothing
                    // is written, so a dirty list stays dirty.
                    if (operationLimitsMediumDay == null || operationLimitsMediumNight == null  || operationLimitsHeavyDay== null|| operationLimitsHeavyNight == null)
                    {
                        return false;
                    }

                }
            }
            catch (Exception )
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Event handling

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Events defined
        public event EventHandler<OperationLimitValidationArgs> OperationLimitValidationHandler;
        #endregion
        #endregion
        #region privat methods

        private bool ValidateOpLimit(OperationalLimitProperty opLimit)
        {
            var result = false;

            return result;
        }

        /// <summary>
        /// Builds the result with the row index and bounds filled in, then sets Passed and Text
        /// from the parsed value.
        /// </summary>
        private OperationLimitValidationArgs ValidateValue(OperationalLimitProperty prop, string paramName, string paramValue, double max, double min)
        {
            OperationLimitValidationArgs result = new OperationLimitValidationArgs
                                                      {
                                                          RowIndex = prop.Index,
                                                          MaxAllowed = max,
                                                          MinAllowed = min
                                                      };
            try
            {
                double doubleValue = ENFormat.StringToDouble(paramValue);
                // NaN is reported separately because it would fail both range comparisons and so
                // be treated as passing.
                if (double.IsNaN(doubleValue))
                {
                    result.Passed = false;
                    result.Text = "Not a number";
                    
                }
                else if (doubleValue > max || doubleValue < min)
                {
                    // The bounds are inclusive: with max 3.0 and min 0.0, "3.5" fails and "3.0"
                    // passes.
                    result.Passed = false;
                    result.Text = string.Format(
                        "{0} for '{1} {2}' must be between {3} and {4}", 
                        paramName, prop.HelicopterCategory, prop.DayOrNight, max, min);
                }
                else
                {
                    result.Passed = true;
                }
            }
            catch (Exception e)
            {
                // A parse exception becomes a failed result whose text carries the exception
                // message.
                result.Passed = false;
                result.Text =
                    string.Format(
                        "Validation of the value {0} for '{1} {2}' failed. Reason: '{3}'",
                            paramName, prop.HelicopterCategory, prop.DayOrNight, e.Message);
            }
            return result;
        }

        private void OnValidationError(OperationLimitValidationArgs e)
        {
            // Raises the event only when there is a subscriber, so calling it with no handler does
            // nothing.
            var handler = OperationLimitValidationHandler;
            if (handler != null)
            {
                OperationLimitValidationHandler(this, e);
            }
        }

        /// <summary>
        /// Converts through ENFormat and formats the result with the two-decimal pattern "0.00".
        /// </summary>
        private string ParseObjectToDoubleString(object obj)
        {
            return ENFormat.DoubleToString(
                ENFormat.ObjectToDouble(obj), "0.00");
        }

        #endregion

    }
}
