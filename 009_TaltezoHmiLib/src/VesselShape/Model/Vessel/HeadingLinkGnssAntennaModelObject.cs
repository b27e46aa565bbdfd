/*
 * Loads and saves a heading-link antenna pair across two storage containers. The primary antenna's
 * location is stored in one container, and the secondary antenna is loaded from and saved to the
 * other. When a translator is given, it converts between the stored system coordinates and native
 * coordinates in both directions. Each method returns false for a missing container and otherwise
 * combines the success of every step.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Primary antenna of a heading-link pair: its location is kept in one container and the
    /// second antenna (baseline, heading offset, height difference) in another.
    /// </summary>
    public class HeadingLinkGnssAntennaModelObject : GnssAntennaModelObject
    {
        public HeadingLinkGnssAntennaModelObject(string contextName)
            : base(contextName)
        {
        }

        public virtual bool Load(IStorageContainer primaryAntennaContainer, IStorageContainer headingLinkAntennaContainer, IReferencePointTranslator translator)
        {
            if (primaryAntennaContainer == null || headingLinkAntennaContainer == null)
            {
                return false;
            }

            bool success;
            // When the read gives no value, the default text "0.0 0.0 0.0" is parsed, and the
            // success flag from this read starts the result.
            Value3D value = ConfigValue3DParser.ParseValue3D(primaryAntennaContainer.GetString("Location", "0.0 0.0 0.0", out success));
            PointF3D location = new PointF3D(Convert.ToSingle(value.First), Convert.ToSingle(value.Second), Convert.ToSingle(value.Third));
            // Without a translator, the location is used as stored.
            Location = (translator != null) ? translator.SystemToNative(location) : location;

            // Each Load builds a new secondary antenna, named after the heading-link container's
            // identifier.
            GnssSecondaryAntennaModelObject secondaryAntenna = new GnssSecondaryAntennaModelObject(this, headingLinkAntennaContainer.Identifier);
            // The &= operator keeps false once any step fails. The secondary antenna is still
            // added even when its own load fails.
            success &= secondaryAntenna.Load(headingLinkAntennaContainer, translator);
            AddSecondaryAntenna(secondaryAntenna);
            return success;
        }

        public virtual bool Save(IStorageContainer primaryAntennaContainer, IStorageContainer headingLinkAntennaContainer, IReferencePointTranslator translator)
        {
            if (primaryAntennaContainer == null || headingLinkAntennaContainer == null)
            {
                return false;
            }

            // Converting back with NativeToSystem mirrors the SystemToNative conversion in Load.
            PointF3D location = (translator != null) ? translator.NativeToSystem(Location) : Location;
            bool success = primaryAntennaContainer.SetString("Location", ConfigValue3DParser.BuildValue3D(GNSS_LOCATION_FORMAT, location.X, location.Y, location.Z));
            // Every secondary antenna saves into the same heading-link container, and one failure
            // does not stop the rest.
            foreach (GnssSecondaryAntennaModelObject secondaryAntenna in SecondaryAntennas)
            {
                success &= secondaryAntenna.Save(headingLinkAntennaContainer, translator);
            }
            return success;
        }
    }
}
