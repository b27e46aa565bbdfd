using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    /// <summary>
    /// Crane equipment; its direction is the way the boom points.
    /// </summary>
    public class CraneModelObject : BaseModelObject
    {
        public CraneModelObject(string contextName)
            : base(contextName)
        {
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Crane; }
        }
    }
}
