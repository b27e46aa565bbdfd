using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    /// <summary>
    /// Drawing specification of a three-legged jack-up rig.
    /// </summary>
    public class BasicJackup3LegShapeSpecification : BasicVesselShapeSpecification
    {
        public override SymbolShape VesselShape
        {
            get { return SymbolShape.Jackup_3_Leg; }
        }

        public override IVesselShapeImplementation CreateImplementation()
        {
            return new BasicJackup3LegShapeImplementation(this);
        }
    }

    /// <summary>
    /// Drawing specification of a four-legged jack-up rig.
    /// </summary>
    public class BasicJackup4LegShapeSpecification : BasicVesselShapeSpecification
    {
        public override SymbolShape VesselShape
        {
            get { return SymbolShape.Jackup_4_Leg; }
        }

        public override IVesselShapeImplementation CreateImplementation()
        {
            return new BasicJackup4LegShapeImplementation(this);
        }
    }

    /// <summary>
    /// A jack-up rig drawn from the outline its specification's shape gives; the four-legged one
    /// derives from it.
    /// </summary>
    public class BasicJackup3LegShapeImplementation : BasicVesselShapeImplementation
    {
        public BasicJackup3LegShapeImplementation(IVesselShapeSpecification specification) : base(specification)
        {
        }

        public override object Clone()
        {
            return new BasicJackup3LegShapeImplementation(Specification) { VesselScreenBounds = new BoxF(VesselScreenBounds), VesselWorldSize = new SizeF3D(VesselWorldSize), ProximityLimit = ProximityLimit };
        }
    }
}
