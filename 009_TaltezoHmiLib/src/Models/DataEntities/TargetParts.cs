using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// A named point on a target, Location in metres from the target's origin (forward,
    /// starboard, down).
    /// </summary>
    public class MonitoringPoint
    {
        public MonitoringPoint(MonitoringPointID id, string name, Cart location)
        {
            ID = id;
            Name = name;
            Location = location != null ? new Cart(location) : Cart.Zero;
        }

        public MonitoringPointID ID { get; private set; }

        public string Name { get; set; }

        public Cart Location { get; set; }

        /// <summary>
        /// The lever arm of the point: its location.
        /// </summary>
        public Cart Arm
        {
            get { return Location; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An equipment item of a target: type name, identifier, lever arm and size (metres) and
    /// orientation (degrees).
    /// </summary>
    public class Equipment
    {
        public string Type { get; set; }
        public int Identifier { get; set; }
        public string Name { get; set; }
        public Cart Arm { get; set; }
        public Cart Size { get; set; }
        public float Orientation { get; set; }
    }

    /// <summary>
    /// Alarm circle radii (metres) around a target; a radius of zero or NaN is not drawn. The
    /// blue circle is drawn only while BlueRadiusActive is set.
    /// </summary>
    public class AlarmCircle
    {
        public static bool BlueRadiusActive { get; set; }

        public double GreenRadius { get; set; }
        public double BlueRadius { get; set; }
        public double YellowRadius { get; set; }
        public double RedRadius { get; set; }
    }

    /// <summary>
    /// Speed over ground (m/s) and course over ground (radians); valid when neither is NaN.
    /// </summary>
    public class ValidatedSpeed
    {
        public ValidatedSpeed(double sog, double cog)
        {
            SOG = sog;
            COG = cog;
        }

        public double SOG { get; private set; }
        public double COG { get; private set; }

        public bool IsValid
        {
            get { return !double.IsNaN(SOG) && !double.IsNaN(COG); }
        }
    }

    public class TargetEventArgs : EventArgs
    {
        public TargetEventArgs(ITarget target)
        {
            Target = target;
        }

        public ITarget Target { get; private set; }
    }
}
