/*
 * UTMOptions holds UTM projection settings: whether false northing and easting apply, how the zone
 * is chosen (mode, manual zone, offset), an optional locked central meridian and the zone suffix
 * style. Instances come from the default constructor, from Copy of another instance, or from Load
 * out of an IConfigDb. Save writes them back in the same shape. The offset amounts are static, so
 * changing them affects every instance.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.Configuration;

namespace Taltezo.Services.GeoLib
{
    public class UTMOptions
    {
        #region --- Fields ---
        /// <summary>
        /// These are a 500 km false easting and a 10,000 km false northing, in metres.
        /// </summary>
        private static double easting_offset = 500e3;
        private static double northing_offset = 1.0e7;
        private bool false_northing;
        private bool false_easting;
        private int manual_zone;
        private double zone_offset;
        private UtmZoneMode zone_mode;
        private double locked_cm;
        #endregion

        public UTMOptions()
        {
            this.false_northing = true;
            this.false_easting = true;
            this.manual_zone = 0;
            this.zone_offset = 0.0;
            this.zone_mode = UtmZoneMode.AutoExtended;
            this.locked_cm = Double.NaN;
            this.ZoneSuffix = UTMZoneSuffix.Hemisphere;
        }
        public UTMOptions(UTMOptions o)
        {
            this.Copy(o);
        }
        public UTMOptions(IConfigDb config)
        {
            this.Copy(UTMOptions.Load(config));
        }
        /// <summary>
        /// Zone, offset, mode and lock are copied straight into the fields, so the range checks in
        /// ManualZone and ZoneOffset are not run again.
        /// </summary>
        public void Copy(UTMOptions o)
        {
            this.FalseNorthing = o.FalseNorthing;
            this.FalseEasting = o.FalseEasting;
            this.manual_zone = o.manual_zone;
            this.zone_offset = o.zone_offset;
            this.zone_mode = o.zone_mode;
            // The lock is copied along with the other settings.
            this.locked_cm = o.locked_cm;
            this.ZoneSuffix = o.ZoneSuffix;
        }
        public bool FalseNorthing
        {
            get { return false_northing; }
            set { false_northing = value; }
        }
        public bool FalseEasting
        {
            get { return false_easting; }
            set { false_easting = value; }
        }
        public static double EastingOffset
        {
            get { return easting_offset; }
            set { easting_offset = value; }
        }
        public static double NorthingOffset
        {
            get { return northing_offset; }
            set { northing_offset = value; }
        }
        /// <summary>
        /// Manual UTM zone
        /// </summary>
        public int ManualZone
        {
            get
            {
                return this.manual_zone;
            }
            set
            {
                // Zero means no manual zone and is accepted only outside Manual mode; any other
                // value must be 1 to 60. So 0 in Manual mode, or 61, throws
                // ArgumentOutOfRangeException, and because the check reads ZoneMode, the mode has
                // to be set first.
                if ((value == 0) && (this.ZoneMode != UtmZoneMode.Manual))
                {
                    this.manual_zone = 0;
                    return;
                }
                else if (value < 1 || value > 60)
                {
                    throw new ArgumentOutOfRangeException("Valid range for UTM zone is 1 to 60");
                }

                this.manual_zone = value;
            }
        }
        /// <summary>
        /// True if the central meridian is locked
        /// </summary>
        public bool IsLockedCM
        {
            // NaN marks an unlocked meridian; CentralMeridianLocked gives the same answer.
            get { return !Double.IsNaN(this.locked_cm); }
        }
        public void UnlockCM()
        {
            this.locked_cm = Double.NaN;
        }
        public double LockedCM
        {
            get { return this.locked_cm; }
            set 
            {
                // The value is in radians. A magnitude below π, such as 0.5, locks the meridian,
                // while NaN or 3.2 unlocks it instead of throwing.
                if ((!Double.IsNaN(value)) && (Math.Abs(value) < Math.PI))
                {
                    this.locked_cm = value;
                }
                else
                {
                    this.UnlockCM();
                }
            }
        }
        public UTMZoneSuffix ZoneSuffix { get; set; }
        public override bool Equals(Object obj)
        {
            UTMOptions them = obj as UTMOptions;

            // Two unlocked options, both NaN, count as equal on the meridian test.
            return ((them != null) &&
                (this.FalseNorthing.Equals(them.FalseNorthing)) &&
                (this.FalseEasting.Equals(them.FalseEasting)) &&
                (this.manual_zone.Equals(them.manual_zone)) &&
                (this.zone_offset.Equals(them.zone_offset)) &&
                (this.zone_mode.Equals(them.zone_mode)) &&
                (Double.IsNaN(this.locked_cm) && Double.IsNaN(them.locked_cm) || this.locked_cm.Equals(them.locked_cm))
            );
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public bool CentralMeridianLocked
        {
            get
            {
                return !double.IsNaN(locked_cm);
            }
        }
        public double ZoneOffset
        {
            get
            {
                return zone_offset;
            }
            set
            {
                // The offset is in radians and limited to ±3°, about ±0.0524 rad; the negated test
                // also rejects NaN.
                if (!(Math.Abs(value) <= Units.DegToRad(3.0)))
                    throw new ArgumentOutOfRangeException("Max zone offset is +/- 3.0 degrees");
                else
                    this.zone_offset = value;
            }
        }
        public UtmZoneMode ZoneMode
        {
            get { return zone_mode; }
            set
            {
                this.zone_mode = value;
            }
        }
        /// <summary>
        /// A null database is ignored and nothing is written.
        /// </summary>
        public void Save(IConfigDb cfg_db)
        {
            if (cfg_db != null)
            {
                cfg_db.SetFalseNorthing(this.FalseNorthing);
                cfg_db.SetFalseEasting(this.FalseEasting);
                cfg_db.SetUtmZoneMode(this.ZoneMode);
                cfg_db.SetUtmZone(this.ManualZone);
                cfg_db.SetUtmZoneOffset(this.ZoneOffset);
                cfg_db.SetUtmZoneSuffix(this.ZoneSuffix);
                cfg_db.SetUtmLockedCm(this.LockedCM);
            }
        }
        public static UTMOptions Load(IConfigDb cfg_db)
        {
            UTMOptions o = new UTMOptions();

            // Without a database, false northing and easting are off, unlike the constructor
            // defaults where both are on.
            if (cfg_db == null)
            {
                o.FalseNorthing = false;
                o.FalseEasting = false;
                o.ZoneMode = UtmZoneMode.AutoExtended;
                o.ManualZone = 0;
                o.ZoneOffset = 0.0;
                o.LockedCM = Double.NaN;
                o.ZoneSuffix = UTMZoneSuffix.Hemisphere;
            }
            else
            {
                o.FalseNorthing = cfg_db.GetFalseNorthing(true);
                o.FalseEasting = cfg_db.GetFalseEasting(true);
                // ZoneMode is read before ManualZone so the zone check sees the stored mode; a
                // stored 0 with Manual mode makes Load throw.
                o.ZoneMode = cfg_db.GetUtmZoneMode(UtmZoneMode.AutoExtended);
                o.ManualZone = cfg_db.GetUtmZone(0);
                try
                {
                    // An unreadable or out-of-range offset falls back to 0.0 instead of failing
                    // the whole load.
                    o.ZoneOffset = cfg_db.GetUtmZoneOffset(0.0);
                }
                catch
                {
                    o.ZoneOffset = 0.0;
                }
                o.ZoneSuffix = cfg_db.GetUtmZoneSuffix(UTMZoneSuffix.Hemisphere);
                o.LockedCM = cfg_db.GetUtmLockedCm(Double.NaN);
            }

            return o;
        }
    }
}
