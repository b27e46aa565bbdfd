/*
 * Draws a four-leg jackup vessel with the three-leg implementation's behaviour; its only override
 * is cloning, so copies keep the four-leg type.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
  public class BasicJackup4LegShapeImplementation : BasicJackup3LegShapeImplementation
  {
    #region Constructor
    public BasicJackup4LegShapeImplementation(IVesselShapeSpecification specification) : base(specification)
    {
    }
    #endregion

    #region ICloneable Members

    public override object Clone()
    {
      // The copy gets the same specification, but new BoxF and SizeF3D objects built from the
      // current bounds and size.
      return new BasicJackup4LegShapeImplementation(Specification) { VesselScreenBounds = new BoxF(VesselScreenBounds), VesselWorldSize = new SizeF3D(VesselWorldSize), ProximityLimit = ProximityLimit };
    }

    #endregion
  }
}
