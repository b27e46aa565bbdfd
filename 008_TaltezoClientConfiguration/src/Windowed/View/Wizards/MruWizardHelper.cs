/*
 * Builds resource names for sensor mount images and loads those images from the project resources.
 * Sensor types whose enum value is above 20 get an MGC prefix chosen by variant; other types get
 * each '?' replaced by 'V'.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    using ClientConfiguration.Properties;
    using HmiLib.VesselShape.Common;
    using Services.i18n;
    using System;
    using System.Drawing;
    using System.Globalization;
    using UI.Drawing;

    public static class MruWizardHelper
    {
        public static string CreateCorrectMountImageString(IMUType sensorType, IMUVariant variant, string orgString)
        {
            if (!IsMgc(sensorType))
                return orgString.Replace("?", "V");

            // Only the text after the first '?' (up to any second '?') is kept, so "X?_top"
            // becomes "MGC_R3_top" unless the variant is Respond_3_OEM.
            var parts = orgString.Split('?');

            if (variant == IMUVariant.Respond_3_OEM)
                return string.Format("{0}{1}", "MGC_R3OEM", parts[1]);

            return string.Format("{0}{1}", "MGC_R3", parts[1]);
        }

        public static Image GetResourceImage(string imageName)
        {
            object obj1 = Resources.ResourceManager.GetObject(imageName);

            return CaldeviaImages.GetImage((Image)obj1);
        }
        private static bool IsMgc(IMUType sensorType)
        {
            object tmp = Convert.ChangeType(sensorType, typeof(int));
            int tmpType;

            // The enum's numeric value is read back through its string form, and a failed parse
            // counts as not MGC.
            if (tmp == null || !int.TryParse(tmp.ToString(), NumberStyles.Any, ENFormat.NumberFormat, out tmpType))
                return false;

            return tmpType > 20;
        }
    }
}
