/*
 * Describes a DGNSS antenna on the vessel view. It reuses the construction and behaviour of
 * GnssAntennaViewObject, reports its equipment type as DgnssAntenna, and allows the user to rename
 * and delete it.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    using Taltezo.HmiLib.VesselShape.Common;

    internal class DgnssAntennaViewObject : GnssAntennaViewObject
    {
        public DgnssAntennaViewObject(PointF3D location, int id, string name)
            : base(location, id, name)
        {
        }

        public DgnssAntennaViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, id, name)
        {
        }

        public override EquipmentType EquipmentType
        {
            get
            {
                return EquipmentType.DgnssAntenna;
            }
        }

        public override bool CanRename
        {
            get
            {
                return true;
            }
        }

        public override bool CanDelete
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The copy is built only from Location, Size, Id and Name, using the constructor that
        /// takes an explicit size.
        /// </summary>
        public override object Clone()
        {
            return new DgnssAntennaViewObject(this.Location, this.Size, this.Id, this.Name);
        }
    }
}
