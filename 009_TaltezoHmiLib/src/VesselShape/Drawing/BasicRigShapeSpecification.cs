/*
 * Defines the rig variant of the basic vessel shape. The specification reports the Rig symbol
 * shape and creates an implementation bound to itself. The implementation's Clone builds a new
 * implementation on the same specification and fills in screen bounds, world size and proximity
 * limit from the current values, so the clone starts with the same geometry.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    /// <summary>
    /// Drawing specification class for showing a simple rig shape vessel.
    /// </summary>
    public class BasicRigShapeSpecification : BasicVesselShapeSpecification
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BasicRigShapeSpecification()
        {
        }

        #endregion

        #region Overrides of BasicVesselShapeSpecification

        public override SymbolShape VesselShape
        {
            get { return SymbolShape.Rig; }
        }

        public override IVesselShapeImplementation CreateImplementation()
        {
            return new BasicRigShapeImplementation(this);
        }

        #endregion
    }

    public class BasicRigShapeImplementation : BasicVesselShapeImplementation
    {
        public BasicRigShapeImplementation(IVesselShapeSpecification specification) : base(specification)
        {

        }

        #region Implementation of ICloneable

        public override object Clone()
        {
            // The specification object is shared between the original and the clone rather than
            // recreated.
            return new BasicRigShapeImplementation(Specification)
                       {
                           VesselScreenBounds = new BoxF(VesselScreenBounds),
                           VesselWorldSize = new SizeF3D(VesselWorldSize),
                           ProximityLimit = ProximityLimit
                       };       
                           
        }

        #endregion
    }
}
