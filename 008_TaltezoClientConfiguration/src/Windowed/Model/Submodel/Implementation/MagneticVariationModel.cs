/*
 * Holds the magnetic variation settings as dirty-tracked values and moves them to and from a
 * storage container. Storage keeps the variation as one signed number. Load splits it into a
 * magnitude in MagneticVar and a West or East direction in MagneticVarHeading, and SaveMagneticVar
 * multiplies them back together and checks the result against the ±180 range. Save runs the three
 * per-field savers in turn, merging their errors into one OperationResponse. Each saver writes
 * only dirty values and clears a flag only after a successful write. The three key/value lists
 * supply the choices, and their integer keys are the values that get stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class MagneticVariationModel : IMagneticVariationModel
    {
        /// <summary>
        /// Bounds for the signed variation. Negative values are West and positive values East,
        /// matching MagneticVarHeadingList.
        /// </summary>
        private const double MagneticVarMinValue = -180;
        private const double MagneticVarMaxValue = 180;

        public MagneticVariationModel()
        {
            // Key -1 is the "Auto" entry and keys 0 to 5 are the numbered interfaces. Only the key
            // is stored.
            MagneticVarInterfaceList = new List<KeyValuePair<int, string>>
                                           {
                                               new KeyValuePair<int, string>(-1, "Auto"),
                                               new KeyValuePair<int, string>(0, "NMEA 1"),
                                               new KeyValuePair<int, string>(1, "NMEA 2"),
                                               new KeyValuePair<int, string>(2, "NMEA 3"),
                                               new KeyValuePair<int, string>(3, "NMEA 4"),
                                               new KeyValuePair<int, string>(4, "NMEA 5"),
                                               new KeyValuePair<int, string>(5, "NMEA 6")
                                           };
            MagneticVarSourceList = new List<KeyValuePair<int, string>>
                                        {
                                            new KeyValuePair<int, string>(0, "Manual"),
                                            new KeyValuePair<int, string>(1, "Table"),
                                            new KeyValuePair<int, string>(2, "External")
                                        };
            // The keys double as sign multipliers: SaveMagneticVar multiplies the magnitude by -1
            // for West or by 1 for East.
            MagneticVarHeadingList = new List<KeyValuePair<int, string>>
                                         {
                                             new KeyValuePair<int, string>(-1, "West"),
                                             new KeyValuePair<int, string>(1, "East")
                                         };

            // The defaults match list keys: interface -1 is Auto, source 0 is Manual and heading
            // -1 is West.
            MagneticVar = new DirtyValue<double>(0.0);
            MagneticVarInterface = new DirtyValue<int>(-1);
            MagneticVarSource = new DirtyValue<int>(0);
            MagneticVarHeading = new DirtyValue<int>(-1);
        }

        public DirtyValue<double> MagneticVar { get; set; }
        public DirtyValue<int> MagneticVarInterface { get; set; }
        public DirtyValue<int> MagneticVarSource { get; set; }
        public DirtyValue<int> MagneticVarHeading { get; set; }

        public List<KeyValuePair<int, string>> MagneticVarInterfaceList { get; private set; }
        public List<KeyValuePair<int, string>> MagneticVarSourceList { get; private set; }
        public List<KeyValuePair<int, string>> MagneticVarHeadingList { get; private set; }


        public event PropertyChangedEventHandler PropertyChanged;

        public bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // A null container fails at once and leaves the current values untouched.
            if (container == null)
            {
                return false;
            }

            try
            {
                MagneticVar.Value = container.GetDouble("MagneticVar");
                MagneticVar.ResetDirtyFlag();

                MagneticVarInterface.Value = container.GetInteger("MagneticVarInterface");
                MagneticVarInterface.ResetDirtyFlag();

                MagneticVarSource.Value = container.GetInteger("MagneticVarSource");
                MagneticVarSource.ResetDirtyFlag();

                // The heading is derived from the sign, and zero counts as East. For a stored
                // -3.5, the heading becomes -1 (West) and MagneticVar becomes 3.5.
                if (MagneticVar.Value < 0)
                {
                    MagneticVarHeading.Value = MagneticVarHeadingList[0].Key;
                }
                else
                {
                    MagneticVarHeading.Value = MagneticVarHeadingList[1].Key;
                }

                MagneticVar.Value = Math.Abs(MagneticVar.Value);
                MagneticVarHeading.ResetDirtyFlag();

                // Cleared again after the absolute-value rewrite, so freshly loaded values count
                // as unchanged and Save will not write them back.
                MagneticVar.ResetDirtyFlag();
            }
            catch
            {
                // Any read failure returns false, and fields read before the failure keep their
                // new values.
                return false;
            }
            return true;
        }

        public OperationResponse Save(IStorageContainer container)
        {
            OperationResponse saveResult = new OperationResponse();

            if (container == null)
            {
                saveResult.AddError("Storage container is not set");
            }

            try
            {
                // All three savers run even when an earlier one reports failure, so one bad field
                // does not stop the others from being written.
                OperationResponse magVarResult = SaveMagneticVar(container);
                OperationResponse magVarSourceResult = SaveMagneticVarSource(container);
                OperationResponse magVarInterfaceResult = SaveMagneticVarInterface(container);

                if (!magVarResult.IsSuccess)
                {
                    saveResult.AddErrors(magVarResult.Messages);
                }
                if (!magVarSourceResult.IsSuccess)
                {
                    saveResult.AddErrors(magVarSourceResult.Messages);
                }
                if (!magVarInterfaceResult.IsSuccess)
                {
                    saveResult.AddErrors(magVarInterfaceResult.Messages);
                }
            }
            catch (Exception exp)
            {
                // An exception thrown by any saver lands here. Savers that finished before it keep
                // their cleared dirty flags.
                saveResult.AddError("An exception occured while trying to save values.");
                saveResult.AddError("Exception details: " + exp.Message);
            }

            return saveResult;
        }

        public OperationResponse ValidateMagneticVar(double value)
        {
            OperationResponse validationResult = new OperationResponse();
            // NaN fails every comparison below, so a NaN value yields only this one message.
            if (Double.IsNaN(value))
            {
                validationResult.AddError("The magnetic variation value is not a number");
            }
            // The bounds are inclusive: -180 and 180 pass, while -180.5 fails with the West
            // message.
            if (value < MagneticVarMinValue)
            {
                validationResult.AddError(string.Format("The magnetic variation value can not be above {0} west", Math.Abs(MagneticVarMinValue)));
            }
            if (value > MagneticVarMaxValue)
            {
                validationResult.AddError(string.Format("The magnetic variation value can not be above {0} east", MagneticVarMaxValue));
            }
            return validationResult;
        }

        private OperationResponse SaveMagneticVar(IStorageContainer container)
        {
            OperationResponse saveResult = new OperationResponse();

            // A change to either the magnitude or the direction means the single signed stored
            // value must be rewritten.
            if (MagneticVar.IsDirty || MagneticVarHeading.IsDirty)
            {
                // For example, heading -1 with value 12 gives -12, which is then range-checked.
                // Abs keeps the sign coming only from the heading.
                double signedMagneticVar = MagneticVarHeading.Value * Math.Abs(MagneticVar.Value);

				OperationResponse magVarValidation = ValidateMagneticVar(signedMagneticVar);

                if (magVarValidation.IsSuccess)
                {
                    bool success = container.SetDouble("MagneticVar", signedMagneticVar);
                    if (success)
                    {
                        MagneticVar.ResetDirtyFlag();
                    }
                    else
                    {
                        // On a failed write the flag stays set, so the next Save tries again.
                        saveResult.AddError("Could not save Magnetic variation value");
                    }
                } else
                {
					// Invalid input returns the validation messages without writing, which leaves
					// the dirty flags set.
					return magVarValidation;
                }
            }

            return saveResult;
        }

        private OperationResponse SaveMagneticVarInterface(IStorageContainer container)
        {
            OperationResponse saveResult = new OperationResponse();
            // A clean value is skipped, so an unchanged interface produces an empty, successful
            // response.
            if (MagneticVarInterface.IsDirty)
            {
                bool success = container.SetInteger("MagneticVarInterface", MagneticVarInterface.Value);
                if (success)
                {
                    MagneticVarInterface.ResetDirtyFlag();
                }
                else
                {
                    saveResult.AddError("Could not save Magnetic variation interface");
                }
            }

            return saveResult;
        }

        private OperationResponse SaveMagneticVarSource(IStorageContainer container)
        {
            OperationResponse saveResult = new OperationResponse();
            // Follows the same pattern as the interface saver: it writes only when dirty and
            // clears the flag only on success.
            if (MagneticVarSource.IsDirty)
            {
                bool success = container.SetInteger("MagneticVarSource", MagneticVarSource.Value);
                if (success)
                {
                    MagneticVarSource.ResetDirtyFlag();
                }
                else
                {
                    saveResult.AddError("Could not save Magnetic variation source");
                }
            }

            return saveResult;
        }
    }
}
