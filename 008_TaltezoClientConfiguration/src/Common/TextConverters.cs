/*
 * Converts height aiding settings between the HeightAidingType enum, display text and stored
 * integer codes.
 */
using Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Common
{
    public class TextConverters
    {
        /// <summary>
        /// Auto, Filter and Fixed each get their own name; Off and any value outside those named
        /// cases fall to the default and read "Off".
        /// </summary>
        public static string HeightAidingModeToString(HeightAidingType mode)
        {
            string text = "Off";

            switch (mode)
            {
                case HeightAidingType.Auto:
                    text = "Auto";
                    break;

                case HeightAidingType.Filter:
                    text = "Filter";
                    break;

                case HeightAidingType.Fixed:
                    text = "Fixed";
                    break;

                default:
                    text = "Off";
                    break;
            }

            return text;
        }

        /// <summary>
        /// Decodes a stored code: 1 gives Fixed, 2 gives Filter and 3 gives Auto, while 0, a
        /// negative or any other number gives Off, so an unknown code never throws.
        /// </summary>
        public static HeightAidingType ParseHeightAidingMode(int mode)
        {
            HeightAidingType result = HeightAidingType.Off;
            switch (mode)
            {
                case 1:
                    result = HeightAidingType.Fixed;
                    break;

                case 2:
                    result = HeightAidingType.Filter;
                    break;

                case 3:
                    result = HeightAidingType.Auto;
                    break;

                default:
                    result = HeightAidingType.Off;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the numeric value the enum declares for mode.
        /// </summary>
        public static int HeightAidingModeToInt(HeightAidingType mode)
        {
            return (int) mode;
        }
    }
}
