using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// The own vessel, as the NAV Engine reports it.
    /// </summary>
    public class OwnVesselTarget : Target
    {
        public OwnVesselTarget(ITargetId id)
            : base(id, TargetSource.Engine)
        {
        }

        public override object Clone()
        {
            OwnVesselTarget t = new OwnVesselTarget(ID);
            t.CopyFrom(this);
            return t;
        }
    }

    /// <summary>
    /// A vessel tracked by a relative positioning system (R+): its outline (shape, format,
    /// height, proximity limit) and the engine's steel-to-steel distance and bearing from the own
    /// vessel, with whether the proximity zones conflict.
    /// </summary>
    public class RPlusTarget : Target
    {
        public RPlusTarget(ITargetId id)
            : base(id, TargetSource.Engine)
        {
            ShapeFormat = "Basic";
            ProximityDistance = double.NaN;
            ProximityBearing = double.NaN;
        }

        public new SymbolShape Shape
        {
            get { return base.Shape; }
            set { base.Shape = value; }
        }

        public string ShapeFormat { get; set; }
        public float ProximityLimit { get; set; }
        public double ProximityDistance { get; set; }
        public double ProximityBearing { get; set; }
        public bool ProximityConflictOwn { get; set; }

        public override object Clone()
        {
            RPlusTarget t = new RPlusTarget(ID);
            t.CopyFrom(this);
            return t;
        }

        protected override void CopyFrom(Target source)
        {
            base.CopyFrom(source);
            RPlusTarget r = source as RPlusTarget;
            if (r != null)
            {
                ShapeFormat = r.ShapeFormat;
                ProximityLimit = r.ProximityLimit;
                ProximityDistance = r.ProximityDistance;
                ProximityBearing = r.ProximityBearing;
                ProximityConflictOwn = r.ProximityConflictOwn;
            }
        }
    }
}
