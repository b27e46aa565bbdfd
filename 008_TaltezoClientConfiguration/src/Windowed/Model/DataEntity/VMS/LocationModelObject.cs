using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    /// <summary>
    /// This class encapsulate information that describe a location. A location 
    /// is understood as a position which may be monitored for movement or observed
    /// and the observation (calculated or measured readings) distributed for presentation.
    /// </summary>
    public class LocationModelObject : MonitoringPointModelObject
    {
        #region private consts

        /// <summary>
        /// Container identifiers look like "Location3", matched case-insensitively; the digits are
        /// a one-based slot number.
        /// </summary>
        private const string PATTERN = @"^Location(?<Index>\d+)$";

        #endregion

        #region constructors

        /// <summary>
        /// Initialize a new instance of the LocationModelObject
        /// </summary>
        /// <param name="contextName">Represent the context under which this location store its configuration and state information</param>
        public LocationModelObject(string contextName) : base(contextName)
        {
            Enabled = true;
        }

        #endregion

        #region IMonitoringPointModelObject (further refined)

        public bool Enabled { get; protected set; }
        public uint Index { get; protected set; }

        /// <summary>
        /// A location counts as valid only while it is enabled, so unconfigured placeholders are
        /// never valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return Enabled;
            }
        }
        #endregion IMonitoringPointModelObject (further refined)

        /// <summary>
        /// Returns true only when the identifier matches the pattern, the base load succeeds and
        /// the Enable key is read.
        /// </summary>
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            var success = false;

            var m = Regex.Match(container.Identifier, PATTERN, RegexOptions.IgnoreCase);
            if (m.Success)
            {
                if (base.Load(container, translator, new System.Collections.Generic.Dictionary<string, ISensorModelObject>(), false))
                {
                    var ok = false;

                    // Stored numbering is one-based and Index is zero-based, so "Location3" gives
                    // Index 2.
                    Index = uint.Parse(m.Groups["Index"].Value, NumberStyles.Integer, ENFormat.FrameworkCulture) - 1;

                    // Only a stored value of exactly 1 enables the location; a missing key reads
                    // as 0 and disables it.
                    Enabled = container.GetInteger("Enable", defaultValue: 0, success: out ok) == 1;

                    success = ok;
                }
            }

            return success;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            var success = false;

            // Writes only to the container named exactly, case-sensitively, by this object's
            // context name, and only after the base save succeeds.
            if (string.Equals(container.Identifier, ContextName, StringComparison.Ordinal) && base.Save(container, translator))
            {
                success = container.SetInteger("Enable", Enabled ? 1 : 0);
            }

            return success;
        }
    }
}
