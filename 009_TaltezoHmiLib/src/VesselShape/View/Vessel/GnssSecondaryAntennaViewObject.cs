/*
 * Describes a secondary GNSS antenna that links to a primary antenna and registers itself with it
 * on construction. BeamMounted raises BeamMountedChanged only when the value actually changes.
 * Update copies the offsets, including BeamMounted, from any IGnssAntennaViewOffsetSupport source,
 * so an edit can fire that event. Clone shares the same primary without registering a second time.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// A secondary GNSS antenna, given by its offsets from the primary antenna: baseline length,
    /// heading offset and height difference. Beam mounted antennas are drawn with a line to the primary.
    /// </summary>
    [Serializable]
    public class GnssSecondaryAntennaViewObject : BaseEquipmentViewObject, IGnssAntennaViewOffsetSupport
    {
        /// <summary>
        /// Not readonly because Clone assigns it after construction.
        /// </summary>
        private GnssAntennaViewObject _primaryAntenna;
        private bool _beamMounted;

        public event EventHandler BeamMountedChanged;

        public GnssSecondaryAntennaViewObject(PointF3D location, int id, string name, GnssAntennaViewObject primaryAntenna,
            float baselineLength, float headingOffset, float heightDifference)
            : base(location, new SizeF3D(1.0f, 1.0f, 1.0f), 0, id, name)
        {
            _primaryAntenna = primaryAntenna;
            BaselineLength = baselineLength;
            HeadingOffset = headingOffset;
            HeightDifference = heightDifference;
            // A null primary skips registration. Clone relies on this: a copy carries the same id,
            // so registering it would replace the original in the primary's table.
            if (primaryAntenna != null)
                primaryAntenna.AddSecondaryAntenna(this);
        }

        public float BaselineLength { get; set; }

        public float HeadingOffset { get; set; }

        public float HeightDifference { get; set; }

        public bool BeamMounted
        {
            get { return _beamMounted; }
            set
            {
                // Assigning the current value raises nothing, so an Update with an unchanged
                // BeamMounted stays silent.
                if (_beamMounted != value)
                {
                    _beamMounted = value;
                    if (BeamMountedChanged != null)
                        BeamMountedChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Location of the primary antenna; empty without one.
        /// </summary>
        public PointF3D PrimaryAntennaLocation
        {
            get { return _primaryAntenna != null ? _primaryAntenna.Location : PointF3D.Empty; }
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.GnssSecondaryAntenna; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override bool CanRotate
        {
            get { return false; }
        }

        public override object Clone()
        {
            GnssSecondaryAntennaViewObject clone = new GnssSecondaryAntennaViewObject(Location, Id, Name, null, BaselineLength, HeadingOffset, HeightDifference);
            // The field is set directly, so the clone points at the same primary without being
            // added to its table.
            clone._primaryAntenna = _primaryAntenna;
            // Written to the field rather than the property, so copying raises no
            // BeamMountedChanged.
            clone._beamMounted = _beamMounted;
            return clone;
        }

        public override void Update(IEquipmentViewObject source)
        {
            // The base copies location, size, direction, angle and name first. The offsets follow
            // only when the source carries them; otherwise they keep their current values.
            base.Update(source);
            IGnssAntennaViewOffsetSupport offsets = source as IGnssAntennaViewOffsetSupport;
            if (offsets != null)
            {
                BaselineLength = offsets.BaselineLength;
                HeadingOffset = offsets.HeadingOffset;
                HeightDifference = offsets.HeightDifference;
                BeamMounted = offsets.BeamMounted;
            }
        }
    }
}
