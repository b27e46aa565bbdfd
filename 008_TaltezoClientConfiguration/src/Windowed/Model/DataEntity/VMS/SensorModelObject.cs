/*
 * Reads a sensor's configured state from two storage containers. Its class and one-based number
 * come from the sensor container's identifier, its enabled flag from a separate status container,
 * and its display name from the sensor container. IsConfigured is true here and can be overridden
 * by subclasses.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;
using Taltezo.Services.Sensors;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    public class SensorModelObject
    {
        #region private consts
        /// <summary>
        /// Accepts identifiers such as Nmea3 or motion12, matched case-insensitively; the digit run
        /// becomes the index and must fit in a uint, or uint.Parse throws.
        /// </summary>
        private const string PATTERN = @"^(?<Type>Motion|Nmea|Prop)(?<Index>\d+)$";
        #endregion

        public bool Enabled { get; protected set; }
        public uint Index { get; protected set; }
        public string Name { get; protected set; }
        public SensorClass Source { get; protected set; }
        public virtual bool IsConfigured { get => true; }

        #region public methods

        /// <summary>
        /// Returns false without changing any property when either container is null or the
        /// identifier does not match; otherwise success depends only on reading Enable, since a
        /// missing Name is not counted as a failure.
        /// </summary>
        public bool Load(IStorageContainer sensorContainer, IStorageContainer statusContainer)
        {
            var success = false;

            if (sensorContainer != null && statusContainer != null)
            {
                uint index;
                SensorClass sensorType;

                var retrieved = RetrieveDataFromContextName(sensorContainer.Identifier, out index, out sensorType);
                if (retrieved)
                {
                    var ok = false;

                    // Stored zero-based, so Nmea3 gives Index 2.
                    Index = index - 1;
                    Source = sensorType;
                    // Only a stored value of exactly 1 enables the sensor; 0, any other number or
                    // a failed read leave it disabled.
                    Enabled = statusContainer.GetInteger("Enable", defaultValue: 0, success: out ok) == 1;
                    success = ok;

                    Name = sensorContainer.GetString("Name", defaultValue: string.Empty, success: out ok);
                    // After a failed read the name falls back to the container identifier instead
                    // of staying at the empty default.
                    if (!ok)
                    {
                        Name = sensorContainer.Identifier;
                        ok = true;
                    }

                    success &= ok;
                }
            }
            return success;
        }
        #endregion

        #region private helper methods
        /// <summary>
        /// Splits the identifier into its class and one-based number; when there is no match it
        /// returns false with Unknown and 0.
        /// </summary>
        private static bool RetrieveDataFromContextName(string contextName, out uint index, out SensorClass sensorType)
        {
            var m = Regex.Match(contextName, PATTERN, RegexOptions.IgnoreCase);
            if (m.Success)
            {
                sensorType = SensorClassFromName(m.Groups["Type"].Value);
                index = uint.Parse(m.Groups["Index"].Value, NumberStyles.Integer, ENFormat.FrameworkCulture);
                return true;
            }

            sensorType = SensorClass.Unknown;
            index = 0;
            return false;
        }
        /// <summary>
        /// Compares ignoring case, matching the case-insensitive regex, so MOTION5 still resolves
        /// to Motion.
        /// </summary>
        private static SensorClass SensorClassFromName(string name)
        {
            if (string.Equals(name, "motion", System.StringComparison.OrdinalIgnoreCase))
            {
                return SensorClass.Motion;
            }
            if (string.Equals(name, "nmea", System.StringComparison.OrdinalIgnoreCase))
            {
                return SensorClass.Nmea;
            }
            if (string.Equals(name, "prop", System.StringComparison.OrdinalIgnoreCase))
            {
                return SensorClass.Prop;
            }
            return SensorClass.Unknown;
        }
        #endregion
    }
}
