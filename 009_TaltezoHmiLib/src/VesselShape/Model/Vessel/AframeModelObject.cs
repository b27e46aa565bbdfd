/*
 * A-frame model object that reports its equipment type and ignores assignments to Direction.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class AframeModelObject : BaseModelObject
    {
        public AframeModelObject(string contextName)
            : base(contextName)
        {
        }

        /// <summary>
        /// <see cref="ISensorModelObject"/>
        /// </summary>
        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Aframe; }
        }

        public override float Direction
        {
            get
            {
                // Always returns the base value, because the setter below does not change it.
                return base.Direction;
            }
            set
            {
                // A-Frame does not use direction.
       
            }
        }
    }
}
