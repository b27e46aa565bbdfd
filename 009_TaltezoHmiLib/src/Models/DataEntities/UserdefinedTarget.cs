using Taltezo.Services.GeoLib;
using Cart = Taltezo.Services.GeoLib.Cart;
using Taltezo.Services.Conversion;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.UI.Drawing;
using Taltezo.Services.Ais.Targets;
using Taltezo.Services.Ais;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Represents a user defined, static Target.
    /// </summary>
    public class UserdefinedTarget : Target
    {
        /// <summary>
        /// Constructs a new target of the given kind.
        /// </summary>
        public UserdefinedTarget(ITargetId id)
            : base(id, TargetSource.HMI)
        {
            // No relative error estimate exists for a user-placed mark, so EPERelative is NaN, and
            // it starts not timed out.
            EPERelative = double.NaN;
            HasTimedOut = false;
        }

        /// <summary>
        /// Clones the target
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // A new instance with the same ID, with state transferred through the base CopyFrom.
            UserdefinedTarget t = new UserdefinedTarget(ID);
            t.CopyFrom(this);
            return t;
        }
    }    
}
