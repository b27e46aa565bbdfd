/*
 * Adds no behaviour of its own: it passes the shape specification to the vessel shape base class
 * and relies on that class for everything.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    public class BasicCustomShapeImplementation : BasicVesselShapeImplementation
    {
        /// <summary>
        /// Construction.
        /// </summary>
        /// <param name="specification"></param>
        public BasicCustomShapeImplementation(IVesselShapeSpecification specification) : base(specification)
        {
        }
    }
}
