/*
 * Holds a north, east and down velocity in a Cart together with a time tag. It is refreshed either
 * from plain north and east values or from a navigation engine PVT sample with attitude. The PVT
 * update can move the velocity to a lever-arm point through TransformSpeed when attitude is valid,
 * then hands the result and a heading to an optional ISpeedCalc. The obsolete members derive
 * course, speed, and longitudinal and transverse components directly from the stored raw values.
 */
using System;
using Taltezo.Services.Calculations;
using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.GeoLib;
using Taltezo.Services.GeoLib.Calculations;

namespace Taltezo.HmiLib.Models.DataEntities
{
    public class SpeedData : BaseData
    {
        /// <summary>
        /// Replaced by both constructors; the default one fills all three components with NaN.
        /// </summary>
        private Cart speed = new Cart();

        public SpeedData()
        {
            speed = new Cart(Double.NaN,Double.NaN,Double.NaN);
        }

        public SpeedData(Cart speed)
        {
            this.speed = speed;
            // A NaN time tag marks a speed supplied without a known time.
            _timeTag = Double.NaN;
        }

        public void SetSpeed(double north, double east, double gpsTime)
        {
            // These inputs carry no vertical part, so Down becomes NaN; a new Cart replaces the
            // old one rather than changing it.
            speed = new Cart(north, east, Double.NaN);
            _timeTag = gpsTime; 
        }

        public Cart Speed 
        {
            get { return speed; }
        }

        /// <summary>
        /// Overwrites north and east in place and leaves Down as it was; the heading only reaches
        /// speed_calc, and the result is always true.
        /// </summary>
        public bool Update(double n, double e, double hdg, double tt, ISpeedCalc speed_calc)
        {
            speed.North = n;
            speed.East = e;

            _timeTag = tt;
            if (speed_calc != null)
            {
                speed_calc.Update(speed, hdg, _timeTag);
            }
            return true;
        }

        public bool Update(SxSystemPVT pvt, SxSystemAttitude att, LeverArm arm, ISpeedCalc speed_calc)
        {
            if (pvt.bValidVelocity)
            {
                speed.North = pvt.Velocity.x;
                speed.East = pvt.Velocity.y;
                speed.Down = pvt.Velocity.z;
                _timeTag = pvt.dFixTime;

                if (arm != null)
                {
                    // The lever-arm transform needs yaw, yaw rate, roll/pitch and roll/pitch rate;
                    // if any of them is flagged Invalid, the velocity stays at the PVT's own
                    // point.
                    if (att.StatusYaw != SxSystemStatusFlag.Invalid && att.StatusYawVel != SxSystemStatusFlag.Invalid &&
                        att.StatusRP != SxSystemStatusFlag.Invalid && att.StatusRPVel != SxSystemStatusFlag.Invalid)
                    {
                        speed = TransformSpeed(new Cart(speed), att.adAngVel, att.adAtt, arm.Arm);
                    }
                }
            }
            else
            {
                // The stored velocity is marked invalid, but speed_calc below still receives it.
                speed.Invalidate();
            }

            if (speed_calc != null)
            {
                //only work with heading for now
                double heading = Double.NaN;
                // Uses the ISpeedCalc's COG when it asks for it, otherwise the attitude yaw, and
                // NaN when yaw is invalid.
                if (speed_calc.UseCOG)
                {
                    heading = speed_calc.COG;
                }
                else
                {
                    if (att.StatusYaw != SxSystemStatusFlag.Invalid)
                    {
                        heading = att.adAtt[2];
                    }
                }
                speed_calc.Update(speed, heading, pvt.dFixTime);
                return true;
            }
            // False here means only that no ISpeedCalc was updated; the stored speed was refreshed
            // either way.
            return false;
        }

        private Cart TransformSpeed(Cart vel, double[] angvel, double[] att, Cart crtMP)
        {
            Cart transVel = new Cart(vel);

            // A zero lever arm needs no transform; if Geocalc.TransformSpeed throws, the
            // untransformed copy is returned.
            if (!crtMP.IsZero)
            {
                try
                {
                    transVel = Geocalc.TransformSpeed(vel, angvel, crtMP, att);
                }
                catch (Exception)
                {
                }
            }
            return transVel;
        }

        public double North
        {
            get { return speed.North; }
        }

        public double East
        {
            get { return speed.East; }
        }

        public double SpeedNorthComponent
        {
            get { return North; }
        }

        public double SpeedEastComponent
        {
            get { return East; }
        }

        [Obsolete("Use an ISpeedCalc instance updated with the Update() method to use e.g. smoothed values")]
        public double CourseOverGround
        {
            get {
                // Atan2(east, north) measures the angle from north towards east; north 1 and east
                // 1 give π/4 before normalization.
                double cog = Math.Atan2(speed.East, speed.North);
                return Units.NormalizeHeading(cog);
            }
        }

        [Obsolete("Use an ISpeedCalc instance updated with the Update() method to use e.g. smoothed values")]
        public double SpeedOverGround
        {
            // Horizontal magnitude only; north 3 and east 4 give 5.
            get { return Math.Sqrt(speed.North * speed.North + speed.East * speed.East); }
        }

        [Obsolete("Use an ISpeedCalc instance updated with the Update() method to use e.g. smoothed values")]
        public double SL(double heading)
        {
            double heading_rad;
            if (double.IsNaN(heading))
                heading_rad = CourseOverGround;
            else
                heading_rad = heading;

            // Projects the horizontal velocity onto the heading in radians, using COG when the
            // heading is NaN; heading 0 with north 2 and east 1 gives 2.
            return speed.North * Math.Cos(heading_rad) + speed.East * Math.Sin(heading_rad);
        }

        [Obsolete("Use an ISpeedCalc instance updated with the Update() method to use e.g. smoothed values")]
        public double ST(double heading)
        {
            double heading_rad;
            if (double.IsNaN(heading))
                heading_rad = CourseOverGround;
            else
                heading_rad = heading;
            // Equals east·cos(h) − north·sin(h), the component perpendicular to the heading;
            // heading 0 with north 2 and east 1 gives 1.
            return -(speed.North * Math.Sin(heading_rad) - speed.East * Math.Cos(heading_rad));
        }

        [Obsolete("Use an ISpeedCalc instance updated with the Update() method to use e.g. smoothed values")]
        public bool Update(SxSystemPVT pvt, double hdg)
        {
            // Copies the PVT velocity, or sets all three components to NaN when the sample's
            // velocity is invalid.
            if (pvt.bValidVelocity)
            {
                speed.North = pvt.Velocity.x;
                speed.East = pvt.Velocity.y;
                speed.Down = pvt.Velocity.z;
            }
            else
            {
                speed.North = Double.NaN;
                speed.East = Double.NaN;
                speed.Down = Double.NaN;
            }
            return false;
        }
    }
}
