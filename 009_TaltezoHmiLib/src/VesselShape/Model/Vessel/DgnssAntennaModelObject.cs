/*
 * Models the DgnssAntenna equipment type as a BaseModelObject whose Direction setter discards
 * every assigned value, so Direction reports only what the base class holds.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    internal class DgnssAntennaModelObject : BaseModelObject
    {
        public DgnssAntennaModelObject(string contextName) : base(contextName)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return Common.EquipmentType.DgnssAntenna; }
        }

        public override float Direction
        {
            get { return base.Direction; }
            set { /* ignored */}
        }
    }
}
