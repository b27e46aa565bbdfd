/*
 * Models a second GNSS antenna whose position is never stored directly but derived from a primary
 * antenna through baseline length, heading offset and height difference. Reading Location asks the
 * primary antenna to compute the point. CalculateOffset goes the other way and turns a world point
 * back into the three offsets; without a primary antenna both fall back to the base location and
 * the current values. Load and Save keep the offsets in a Geometry child container, or in the
 * given container when there is no such child, storing the heading offset in degrees and holding
 * it in radians in memory.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class GnssSecondaryAntennaModelObject : BaseModelObject, IGnssAntennaModelOffsetSupport
    {
        public const float BEAM_MAX_LENGTH = 5.6f;
        public const float NO_BEAM_MIN_LENGTH = 5.7f;
        public const float BEAM_DEFAULT_LENGTH = 2.5f;

        /// <summary>
        /// Antenna this one is positioned relative to; when it is null, location and offset
        /// calculations use this object's own stored values.
        /// </summary>
        private GnssAntennaModelObject _primaryAntenna;

        private float _baseline;

        public GnssSecondaryAntennaModelObject(GnssAntennaModelObject primaryAntenna, string contextName) : base(contextName)
        {
            _primaryAntenna = primaryAntenna;
        }

        #region Overrides of BaseModelObject

        public override int Id
        {
            // Derived from the primary antenna's id, e.g. primary id 3 gives 103.
            get { return _primaryAntenna.Id + 100; }
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.GnssSecondaryAntenna; }
        }

        public override PointF3D Location
        {
            get { return CalculateLocation(); }
            // Assignments are ignored; to move the antenna, change the offsets, for example with
            // values from CalculateOffset.
            set { /* not implemented */ }
        }

        #region Properties

        public float BaselineLength
        {
            get { return _baseline; }
            set { _baseline = value; }
        }

        public float HeadingOffset { get; set; }

        public float HeightDifference { get; set; }

        public bool BeamMounted { get; set; }

        #endregion

        public PointF3D CalculateLocation()
        {
            if (_primaryAntenna != null)
            {
                return _primaryAntenna.LocationOfSecondaryAntenna(HeadingOffset, BaselineLength, HeightDifference);
            }
            else
            {
                return base.Location;
            }
        }

        #endregion

        #region Implementation of IGnssAntennaModelOffsetSupport

        /// <summary>
        /// Calculates the offset of this antenna given its new location.
        /// </summary>
        /// <param name="secondaryLocation">Location in world coordinates.</param>
        /// <param name="baselineLength">Returns the new baseline distance to the primary antenna.</param>
        /// <param name="headingOffset">Returns the new heading offset from the heading line to the primary antenna.</param>
        /// <param name="heightDifference">Returns the new height difference to the primary antenna.</param>
        /// <returns>
        ///     True if the offsets have been updated; otherwise false.
        /// </returns>
        public bool CalculateOffset(PointF3D secondaryLocation, out float baselineLength, out float headingOffset, out float heightDifference)
        {
            if (_primaryAntenna != null)
            {
                return _primaryAntenna.OffsetOfSecondaryAntenna(secondaryLocation, out baselineLength, out headingOffset, out heightDifference);
            }
            else
            {
                baselineLength = this.BaselineLength;
                headingOffset = this.HeadingOffset;
                heightDifference = this.HeightDifference;

                // False tells the caller the offsets were not recomputed; the out values only
                // repeat the current settings.
                return false;
            }
        }

        #endregion

        #region Implementation of IMultiSourcefiedConfigurable

        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            IStorageContainer childContainer = container.GetChildContainer("Geometry");

            bool success = false;

            // The name is set to Antenna 2 on every load, whatever the storage holds.
            Name = "Antenna 2";

            childContainer = (childContainer == null ? container : childContainer);
            if (childContainer != null)
            {
                bool t_success = false;

                // The first read sets success and each later read is ANDed in, so any failed read
                // makes Load return false.
                BaselineLength = childContainer.GetFloat("Baseline", 2f, out success);

                float headingOffset = childContainer.GetFloat("HeadingOffset", 0f, out t_success);
                success &= t_success;
                // Degrees in storage, radians in memory: 90 in storage becomes about 1.5708 here.
                HeadingOffset = Convert.ToSingle(Taltezo.Services.Conversion.Units.DegToRad(headingOffset));

                HeightDifference = childContainer.GetFloat("HeightDiff", 0f, out t_success);
                success &= t_success;

                int beamMounted = childContainer.GetInteger("BeamMounted", 0, out t_success);
                // Any non-zero integer counts as beam mounted.
                BeamMounted = !(beamMounted == 0);
                success &= t_success;
            }

            return success;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            IStorageContainer childContainer = container.GetChildContainer("Geometry");

            childContainer = (childContainer == null ? container : childContainer);

            if (childContainer != null)
            {
                bool success = true;

                // Converted back to degrees before the comparison so that it matches the stored
                // unit.
                float headingOffset = Convert.ToSingle(Taltezo.Services.Conversion.Units.RadToDeg(HeadingOffset));

                // Only values that ValueHasChanged reports as different are written; if nothing
                // changed, success stays true and Save returns true.
                if (ValueComparison.ValueHasChanged(BaselineLength, childContainer, "Baseline"))
                {
                    success &= childContainer.SetFloat("Baseline", BaselineLength);
                }

                if (ValueComparison.ValueHasChanged(headingOffset, childContainer, "HeadingOffset"))
                {
                    success &= childContainer.SetFloat("HeadingOffset", headingOffset);
                }

                if (ValueComparison.ValueHasChanged(HeightDifference, childContainer, "HeightDiff"))
                {
                    success &= childContainer.SetFloat("HeightDiff", HeightDifference);
                }

                int beamMounted = (BeamMounted ? 1 : 0);
                if (ValueComparison.ValueHasChanged(beamMounted, childContainer, "BeamMounted"))
                {
                    success &= childContainer.SetInteger("BeamMounted", beamMounted);
                }

                return success;
            }
            else
            {
                // Reached only when no container is available at all, since a missing Geometry
                // child already fell back to the given container.
                return false;
            }
        }

        #endregion
    }
}
