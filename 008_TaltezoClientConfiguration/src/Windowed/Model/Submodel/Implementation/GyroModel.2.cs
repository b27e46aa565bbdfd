/*
 * Holds the magnetic variation setting. It reads it from and writes it to the storage container as
 * one "MagneticVariation" string made of an unsigned number, whitespace and a W or E direction.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class GyroModel : IGyroModel
    {
        /// <summary>
        /// Matches an unsigned number with optional decimals, then at least one whitespace
        /// character, then a capital W or E. The match is not anchored, so any text around it is
        /// ignored.
        /// </summary>
        const string MAGNETIC_PATTERN = @"(?<value>\d+\.?\d*)\s+(?<direction>W|E)";

        public GyroModel()
        {
        }

        public double VariationValue
        {
            get;
            set;
        }

        public MagneticVariationDirection VariationDirection
        {
            get;
            set;
        }

        public bool UseMagneticNorth
        {
            get;
            set;
        }

        public bool Load(IStorageContainer storageContainer, TaltezoProduct product)
        {
            bool success = false;

            if (storageContainer != null)
            {
                // Default value: 1 W
                string value = storageContainer.GetString("MagneticVariation", "1 W", out success);

                // If the stored text does not match, Load reports failure and leaves
                // VariationValue and VariationDirection as they were.
                Match match = Regex.Match(value, MAGNETIC_PATTERN);

                if (match.Success)
                {
                    // The pattern has no sign, so a loaded value is never negative; east or west
                    // comes only from the direction letter.
                    VariationValue = ENFormat.StringToDouble(match.Groups["value"].Value);

                    if (String.Equals(match.Groups["direction"].Value, "W", StringComparison.OrdinalIgnoreCase))
                    {
                        VariationDirection = MagneticVariationDirection.West;
                    }
                    else
                    {
                        VariationDirection = MagneticVariationDirection.East;
                    }
                }
                else
                {
                    success = false;
                }
            }	
    		
            return success;
        }
        
        public bool Save(IStorageContainer storageContainer, TaltezoProduct product)
        {
            bool success = false;

            if (storageContainer != null)
            {
                // The sign is dropped and the direction carries the meaning: a VariationValue of
                // -3.5 with West is stored as "3.50 W".
                double absolute = Math.Abs(VariationValue);

                string value =
                    ENFormat.DoubleToString(absolute, "0.00") +
                    (VariationDirection == MagneticVariationDirection.West ? " W" : " E");

                success = storageContainer.SetString("MagneticVariation", value);
            }

            return success;
        }
    }
}
