/*
 * Keeps the primary GNSS antenna's own placement plus a table of secondary antennas keyed by id. A
 * GnssSecondaryAntennaViewObject constructed with a non-null primary adds itself here through
 * AddSecondaryAntenna. Outside code can only read the table, and a lookup of an unknown id gives
 * null rather than throwing.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// The primary GNSS antenna; the secondary antennas placed relative to it register here.
    /// It has no direction, and the one primary antenna can't be renamed or deleted.
    /// </summary>
    [Serializable]
    public class GnssAntennaViewObject : BaseEquipmentViewObject
    {
        /// <summary>
        /// Keyed by antenna id, so two secondaries with the same id can't both be held; the later
        /// one takes the slot.
        /// </summary>
        private readonly Dictionary<int, GnssSecondaryAntennaViewObject> _secondaryAntennas = new Dictionary<int, GnssSecondaryAntennaViewObject>();

        public GnssAntennaViewObject(PointF3D location, int id, string name)
            : base(location, new SizeF3D(5.0f, 5.0f, 2.0f), 0, id, name)
        {
        }

        public GnssAntennaViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0, id, name)
        {
        }

        public ICollection<GnssSecondaryAntennaViewObject> SecondaryAntennas
        {
            // Dictionary.Values is a live view, not a copy, so it shows antennas added after it
            // was read.
            get { return _secondaryAntennas.Values; }
        }

        public GnssSecondaryAntennaViewObject SecondaryAntennaByIdentifier(int id)
        {
            GnssSecondaryAntennaViewObject antenna;
            return _secondaryAntennas.TryGetValue(id, out antenna) ? antenna : null;
        }

        internal void AddSecondaryAntenna(GnssSecondaryAntennaViewObject antenna)
        {
            // The indexer overwrites an existing id instead of throwing as Add would.
            _secondaryAntennas[antenna.Id] = antenna;
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.GnssAntenna; }
        }

        public override bool CanRotate
        {
            get { return false; }
        }

        public override bool CanRename
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        public override object Clone()
        {
            // The clone starts with an empty secondary table; the registered secondaries stay with
            // this object only.
            return new GnssAntennaViewObject(Location, Size, Id, Name);
        }
    }
}
