/*
 * Keeps an AIS target in step with vessel reports. UpdateFromVessel rejects a report whose MMSI
 * differs from the target ID. Otherwise it copies name, ship shape, dimensions, antenna point,
 * position, heading, speed, turn rate, timeout and AIS class into the inherited Target state.
 * Changes to shape, length or beam raise one dimensions-updated event, after all the fields are
 * set. Clone builds a fresh target with the same ID and copies state through CopyFrom.
 */
using System;
using Taltezo.Services;
using Taltezo.Services.Ais.Targets;
using Cart = Taltezo.Services.GeoLib.Cart;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Conversion;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.UI.Drawing;
using Taltezo.Services.Ais;


namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Represents AIS target based on AIS messages
    /// </summary>
    public class AisTarget : Target
    {
        public enum AISClass { Unknown, ClassA, ClassB };

        /// <summary>
        /// Constructs a new target of the given kind.
        /// </summary>
        public AisTarget(ITargetId id)
            : base(id, TargetSource.AIS)
        {
        }

        /// <summary>
        /// Clones the target
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            AisTarget t = new AisTarget(ID);
            t.CopyFrom(this);
            return t;
        }

        public AISClass Class { get; private set; }

        /// <summary>
        /// Returns false only when the MMSI does not match; once it matches, the method returns
        /// true whether or not anything changed.
        /// </summary>
        public bool UpdateFromVessel(Vessel v)
        {
            bool result = false;

            bool doDimensionUpdate = false;

            if (!ID.Equals(new Mmsi(v.MMSI)))
            {
                return false;
            }

            // An empty or null name falls back to the MMSI number, and the case-insensitive
            // compare means a change of case alone keeps the old name.
            string name = !string.IsNullOrEmpty(v.Name) ? v.Name : v.MMSI.ToString();
            if (!string.Equals(Name, name, StringComparison.OrdinalIgnoreCase))
            {
                Name = name;
                result = true;
            }

            if (Shape != SymbolShape.Ship)
            {
                Shape = SymbolShape.Ship;
                result = true;
                doDimensionUpdate = true;
            }

            

            if (Length != v.ReferencePoint.Length)
            {
                Length = v.ReferencePoint.Length;
                result = true;
                doDimensionUpdate = true;
            }


            if (Beam != v.ReferencePoint.Width)
            {
                Beam = v.ReferencePoint.Width;
                result = true;
                doDimensionUpdate = true;
            }

            // find our monitoringpoint called "Antenna"
            MonitoringPoint myPoint = null;
            foreach (MonitoringPoint item in MonitoringPoints)
            {
                if (item.Name.Equals("Antenna"))
                {
                    myPoint = item;
                    break;
                }
            }
            
            // An antenna point is added only when none named "Antenna" exists and the report
            // carries an antenna position. All other monitoring points are cleared first, so it
            // becomes the sole point and the selected reference.
            if ((myPoint == null) && (v.ReferencePoint.AntennaPosition != null))
            {
                myPoint = new MonitoringPoint(MonitoringPointID.Antenna, "Antenna", v.ReferencePoint.AntennaPosition);
                ClearMonitoringPoints();
                result |= AddMonitoringPoint(myPoint);
                SelectedReferencePoint = myPoint;
                
            }

            SetPosition(v.Position, Services.Conversion.GPSTime.DateTimeToGpsTime(v.TimeStamp));
            SetHeading(v.Heading, AttitudeData.SensorType.Remote);
            Speed = new ValidatedSpeed(v.SpeedOverGround,v.CourseOverGround);
            ROT = v.ROT;
            EPE = double.NaN;
            EPERelative = double.NaN;
            HasTimedOut = v.TimedOut;

            // Only the ending of the class string decides: a value ending in "A" gives ClassA, one
            // ending in "B" gives ClassB, and anything else gives Unknown.
            if (v.Class.EndsWith("A"))
                Class = AISClass.ClassA;
            else if (v.Class.EndsWith("B"))
                Class = AISClass.ClassB;
            else
                Class = AISClass.Unknown;

            if (doDimensionUpdate)
                OnTargetDimensionsUpdated(EventArgs.Empty);

            return true;
        }
    }
}
