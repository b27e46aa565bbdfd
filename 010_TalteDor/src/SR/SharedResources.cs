/*
 * Exposes the images and texts in the embedded SR.SharedResources resource set as static
 * properties, all served by one lazily created ResourceManager. Each property passes its own key
 * to GetObject or GetString on every read, so nothing is cached here beyond the manager itself.
 * The bitmap properties cast the result to Bitmap, and the string properties return it as is.
 */
namespace SR
{
    /// <summary>
    /// Texts and images shared by the screens (SR/SharedResources.resx): the program name, button
    /// captions, status words, indicator LEDs, sky-plot circles and the compass wheel.
    /// </summary>
    public class SharedResources
    {
        /// <summary>
        /// Shared by the whole class for the life of the process; it stays null until
        /// ResourceManager is first read.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read and reused afterwards. The base name must match the
                // embedded resource name in this assembly, or lookups throw
                // MissingManifestResourceException.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("SR.SharedResources", typeof(SharedResources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// When the resource set exists but the key is absent, GetObject yields null and the cast
        /// passes the null through. A resource of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static System.Drawing.Bitmap grey_indicator { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("grey_indicator"); } }
        public static System.Drawing.Bitmap green_indicator { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("green_indicator"); } }
        public static System.Drawing.Bitmap yellow_indicator { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("yellow_indicator"); } }
        public static System.Drawing.Bitmap BrownCircle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BrownCircle"); } }
        public static System.Drawing.Bitmap YellowCircle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("YellowCircle"); } }
        public static System.Drawing.Bitmap OrangeCircle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("OrangeCircle"); } }
        public static System.Drawing.Bitmap WhiteCircle { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("WhiteCircle"); } }
        public static System.Drawing.Bitmap hires_degreeWheel { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("hires_degreeWheel"); } }
        /// <summary>
        /// GetString looks the text up for the current UI culture, falls back to the neutral
        /// resources, and returns null for a missing key.
        /// </summary>
        public static string ApplicationNameVector { get { return ResourceManager.GetString("ApplicationNameVector"); } }
        public static string Cancel { get { return ResourceManager.GetString("Cancel"); } }
        public static string Search { get { return ResourceManager.GetString("Search"); } }
        public static string StatusOK { get { return ResourceManager.GetString("StatusOK"); } }
        public static string StatusBAD { get { return ResourceManager.GetString("StatusBAD"); } }
    }

    /// <summary>
    /// Resources common to the presenters that make one; they read nothing from it today.
    /// </summary>
    public class CommonResources
    {
    }
}
