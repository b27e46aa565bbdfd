using System;
using Taltezo.Services.Statistics;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Configuration;

namespace Taltezo.Services.Calculations
{
    public class SmoothSpeed : System.IDisposable, ISpeedCalc
    {
        #region Constants

        private const double SOG_DEFAULT_LIMIT_ETE = 0.01; // knots

        #endregion
        
        #region Fields

        /// <summary>
        /// Radius in nautical miles of the zone around the destination that counts as arrival.
        /// </summary>
        private double ete_zone;
        private double sog_limit_cog;
        private double sog_limit_ete;
        private double time_tag;
        private bool use_cog;

        #endregion

        #region TimedSpeed

        private Taltezo.Services.Statistics.TimedArray gyrohdg_array;
        private Taltezo.Services.GeoLib.IGeoCalc geocalc;
        private Taltezo.Services.Statistics.TimedArray sl_array;
        private Taltezo.Services.Statistics.TimedArray speed_e_array;
        private Taltezo.Services.Statistics.TimedArray speed_n_array;
        private Taltezo.Services.Statistics.TimedArray st_array;

        #endregion

        #region SmoothSpeed

        /// <summary>
        /// Constructs a SmoothSpeed object with default age limits.
        /// </summary>
        public SmoothSpeed(IGeoCalc gc) : this(gc, 10, 25, 20)
        {
        }

        /// <summary>
        /// Constructs a SmoothSpeed object with the specified age limit, in seconds.
        /// </summary>
        /// <param name="sl_age">new SBL age limit</param>
        /// <param name="st_age">new SBT age limit</param>
        /// <param name="sog_age">new SOG age limit</param>
        public SmoothSpeed(IGeoCalc gc, int sl_age, int st_age, int sog_age)
        {
            // Defaults match those passed to the configuration getters in ApplyConfiguration.
            ete_zone = 5.0; // nm
            sog_limit_cog = 0.1; // knots
            sog_limit_ete = 0.1; // knots

            geocalc = gc;

            sl_array = new TimedArray(sl_age, 100);
            st_array = new TimedArray(st_age, 100);

            speed_n_array = new TimedArray(sog_age, 100);
            speed_e_array = new TimedArray(sog_age, 100);
            
            // Heading history shares the SOG age limit.
            gyrohdg_array = new TimedArray(sog_age, 100);
        }

        public int AgeLimitSL
        {
            get { return (int)sl_array.AgeLimit; }
            set { sl_array.AgeLimit = value; }
        }

        public int AgeLimitST
        {
            get { return (int)st_array.AgeLimit; }
            set { st_array.AgeLimit = value; }
        }

        public int AgeLimitSOG
        {
            get { return (int)speed_n_array.AgeLimit; }
            // The heading array is not updated here, so after this setter its age limit can differ
            // from the speed arrays.
            set 
            {
                speed_n_array.AgeLimit = value;
                speed_e_array.AgeLimit = value;
            }
        }

        public void Trim() { Trim(Taltezo.Services.Conversion.GPSTime.GPSNow); }

        /// <summary>
        /// Drops samples older than each array's age limit relative to tt and records tt as the
        /// current time tag.
        /// </summary>
        public void Trim(double tt)
        {
            time_tag = tt;
            sl_array.Trim(tt);
            st_array.Trim(tt);
            speed_n_array.Trim(tt);
            speed_e_array.Trim(tt);
            gyrohdg_array.Trim(tt);
        }

        public void Reset()
        {
            // NaN marks that no time tag is known until the next Update or Trim.
            time_tag = double.NaN;
            sl_array.Reset();
            st_array.Reset();
            speed_n_array.Reset();
            speed_e_array.Reset();
            gyrohdg_array.Reset();
        }

        public int HistoryLength { get { return speed_n_array.Count; } }

        public bool UseCOG
        {
            get { return use_cog; }
            set
            {
                if (use_cog != value)
                {
                    use_cog = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets COG low speed limit, in knots. Speed can't be too small when taking the COG
        /// angle, and this is the limit when SOG is too small, to produce a reliable COG
        /// </summary>
        public double SOGLowLimitCOG
        {
            get { return sog_limit_cog; }
            set { sog_limit_cog = value; }
        }

        public double SOGLowLimitETE
        {
            get { return sog_limit_ete; }
            set { sog_limit_ete = value; }
        }

        /// <summary>
        /// Gets or sets ETE half zone radius, around the target, in nautical miles (nm)
        /// </summary>
        public double ETEZone
        {
            get { return ete_zone; }
            set { ete_zone = value; }
        }

        /// <summary>
        /// Gets the estimated time tag for the current filterd speed
        /// </summary>
        public double TimeTag
        {
            get { return time_tag; }
        }
        
        /// <summary>
        /// North and East are averaged separately and SOG and COG come from those averages, so
        /// opposing velocities cancel instead of averaging a wrapped angle.
        /// </summary>
        public double North { get { return speed_n_array.Average; } }

        public double East { get { return speed_e_array.Average; } }

        public double HDG { get { return gyrohdg_array.Average; } }

        public double Heading { get { return UseCOG ? COG : HDG; } }

        public double SL { get { return UseCOG ? double.NaN : sl_array.Average; } }

        public double ST { get { return UseCOG ? double.NaN : st_array.Average; } }

        /// <summary>
        /// Gets the estimated SOG
        /// </summary>
        public double SOG { get { return SpeedParameters.SOG(speed_n_array.Average, speed_e_array.Average); } }

        /// <summary>
        /// Gets the estimated COG
        /// </summary>
        public double COG
        {
            get
            {
                // Below the limit the speed vector is too short for a meaningful direction, so COG
                // is NaN.
                if (SOG < sog_limit_cog)
                {
                    return double.NaN;
                }
                return SpeedParameters.COG(speed_n_array.Average, speed_e_array.Average);
            }
        }

        /// <summary>
        /// Updates the rolling data by adding a new speed, and recalculating SOG and COG.
        /// </summary>
        public void Update(Taltezo.Services.GeoLib.Cart speed, double heading) { Update(speed, heading, Taltezo.Services.Conversion.GPSTime.GPSNow); }

        /// <summary>
        /// tt is required; the two-argument overload passes the current GPS time.
        /// </summary>
        public void Update(Taltezo.Services.GeoLib.Cart speed, double gyrohdg, double tt)
        {
            if (double.IsNaN(tt))
            {
                throw new ArgumentException ("Need valid time tag");
            }

            time_tag = tt;
            double sl = double.NaN;
            double st = double.NaN;

            // Update arrays with this speed
            speed_n_array.Add(new TimedValue<double>(speed.North, tt));
            speed_e_array.Add(new TimedValue<double>(speed.East, tt));
            gyrohdg_array.Add(new TimedValue<double>(gyrohdg, tt));
            
            sl = SpeedParameters.SL(speed.North, speed.East, gyrohdg);
            st = SpeedParameters.ST(speed.North, speed.East, gyrohdg);

            sl_array.Add(new TimedValue<double>(sl, tt));
            st_array.Add(new TimedValue<double>(st, tt));
        }

        public IGeoCalc GeoCalc { set { geocalc = value; } }

        /// <summary>
        /// Calculates ETE time for the ship to reach the destination point
        /// </summary>
        public double ETE(Geog origin, Geog dest, out bool onCourse)
        {
            onCourse = false;
            if (geocalc == null || !Geog.IsValid(origin) || !Geog.IsValid(dest))
            {
                return double.NaN;
            }

            double az_src = double.NaN, ps_back = double.NaN, dist = double.NaN, sec = double.NaN;

            // A zero limit is replaced by 0.01 kn to avoid dividing by a near-zero speed; a
            // negative limit is used as given.
            double low_limit = (sog_limit_ete == 0.0) ? SOG_DEFAULT_LIMIT_ETE : sog_limit_ete;

            // Below the speed limit the destination is never reached.
            if (SOG < low_limit)
            {
                return double.MaxValue;
            }

            // if target is between -90..90 degrees relative ship vessel axis and SOG is over threshold and inverse is OK
            if (!double.IsNaN(SOG) && !double.IsNaN(COG) && !double.IsNaN(low_limit) && (SOG >= low_limit) &&
                (geocalc.AzElDist(origin, dest, out az_src, out ps_back, out dist) == Taltezo.Services.GeoLib.NAVAPIErr.NO_ERROR))
            {
                double angle = FindAngle(az_src, COG);
                // Is the difference between AZ and COG less then 90 degrees
                if (angle < 0.5 * Math.PI)
                {
                    // Find towards ETE zone overlap
                    onCourse = InsideETEZone(dist, az_src);

                    // Inside the zone the ship counts as arrived and ETE is zero.
                    if (dist < ete_zone)
                    {
                        sec = 0.0;
                    }
                    else
                    {
                        // Only the speed component towards the target counts. Example: 30 nm out,
                        // 5 nm zone, SOG 10 kn, 60° off course gives v = 5 kn and 25/5 = 5 hours,
                        // in the units of dist over SOG.
                        double p = Math.Cos(FindAngle(az_src, COG));
                        double v = p * SOG;
                        sec = (dist - ete_zone) / v;
                    }
                }
            }
            // NaN when there is no geodesic calculator, a position is invalid, the speed is
            // unknown, the inverse fails or the target lies 90° or more off course.
            return sec;
        }

        /// <summary>
        /// Checks whether we're inside the ETE zone. This is where the target heading and the dest/origin
        /// crosses eachother. Note that there are positions where COG won't be inside this angle, but then
        /// we will not have a positive ETE calculation either
        /// </summary>
        /// <param name="dt">distance from ship to target</param>
        /// <param name="bt">azimuth towards target</param>
        /// <returns>true is COG is inside the ETE zone</returns>
        private bool InsideETEZone(double dt, double bt)
        {
            // Half-angle the zone subtends from the ship, e.g. zone 5 nm at 5 nm distance gives
            // 45°. The bounds are not wrapped, so near north they can miss a COG on the other side
            // of 0.
            double angle = Math.Atan(ete_zone / dt);
            return (COG <= (bt + angle)) && (COG >= (bt - angle));
        }

        private static double FindAngle(double bt, double cog)
        {
            // Returns the smaller absolute difference between the two angles, between 0 and pi.
            double angle = Conversion.Units.NormalizeHeading(bt - cog);
            if (angle > Math.PI)
            {
                angle = Conversion.Units.NormalizeHeading(cog - bt);
            }
            return angle;
        }

        /// <summary>
        /// Applies the settings from the configuration database, falling back to the defaults
        /// </summary>
        public void ApplyConfiguration(IConfigDb cfg)
        {
            ete_zone = cfg.GetETEZoneRadius(5.0);
            sog_limit_cog = cfg.GetSOGLimitForCOG(0.1);
            sog_limit_ete = cfg.GetSOGLimitForETE(0.1);

            sl_array.AgeLimit = cfg.GetSLAgeLimit(10.0);
            st_array.AgeLimit = cfg.GetSTAgeLimit(25.0);
            speed_e_array.AgeLimit = cfg.GetSOGAgeLimit(20.0);
            speed_n_array.AgeLimit = cfg.GetSOGAgeLimit(20.0);
            gyrohdg_array.AgeLimit = cfg.GetSOGAgeLimit(20.0);

            use_cog = cfg.GetUseCOGForHeading(use_cog);
        }

        /// <summary>
        /// Updates the configuration database with current settings
        /// </summary>
        public void UpdateConfiguration(Taltezo.Services.Configuration.IConfigDb cfg)
        {
            cfg.SetETEZoneRadius(ete_zone);
            cfg.SetSOGLimitForCOG(sog_limit_cog);
            cfg.SetSOGLimitForETE(sog_limit_ete);
            cfg.SetSLAgeLimit(sl_array.AgeLimit);
            cfg.SetSTAgeLimit(st_array.AgeLimit);
            // One SOG age limit covers all three SOG arrays; the east array's value is stored.
            cfg.SetSOGAgeLimit(speed_e_array.AgeLimit);
            cfg.SetUseCOGForHeading(use_cog);
        }

        /// <summary>
        /// Only the speed-component and SL/ST arrays are reset; the heading array is left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            speed_n_array.Reset();
            speed_e_array.Reset();
            sl_array.Reset();
            st_array.Reset();
        }

        #endregion
    }
}
