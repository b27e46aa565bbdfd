/*
 * Turns a Geog position into display strings for latitude, longitude and height. Each overload
 * chain fills in missing arguments from shared static state (the current format, the presentation
 * datum shift and the UTM options) and ends in a five-argument method. That method moves the
 * position into the target datum and then formats it for the chosen PositionFormat. Height
 * formatting uses Datum.Transform and the culture's distance units. The Set methods change the
 * static state, so later calls through the shorter overloads from any caller use the new values.
 */
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using System;
using System.Globalization;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Static class transforms geographic coordinates to various types of string presentations
    /// according to the formatter settings set in the Position class with SetCurrentFormat() function.
    /// Default format: Decimal Minutes
    /// </summary>
    public class Position
    {
        /// <summary>
        /// The format used by every overload that does not pass a PositionFormat.
        /// </summary>
        private static PositionFormat _format = PositionFormat.DecimalMinutes;
        private static UTMOptions _utm_options = new UTMOptions();
        /// <summary>
        /// Read when the type is initialized; it supplies only the decimal separator for the dashed
        /// strings shown for invalid positions.
        /// </summary>
        private static System.Globalization.NumberFormatInfo _number_format = ENFormat.FrameworkCulture.NumberFormat;
        /// <summary>
        /// Null means PresentationDatumShift falls back to Datum.CurrentShift.
        /// </summary>
        private static DatumShift _pres_ds = null;

        /// <summary>
        /// latitude formatter function,
        /// number of subdigits after the str. 
        /// </summary>
        public static string FormatLatitude(Geog position)
        {
            // Shows two decimal places unless told otherwise.
            return FormatLatitude(position, 2);
        }

        public static string FormatLatitude(Geog position, int ndec)
        {
            return FormatLatitude(position, ndec, _format);
        }

        public static string FormatLatitude(Geog position, int ndec, PositionFormat posfmt)
        {
            // PresentationDatumShift throws ArgumentException when no presentation datum was set
            // and Datum.CurrentShift is null.
            return FormatLatitude(position, ndec, posfmt, PresentationDatumShift);
        }

        public static string FormatLatitude(Geog position, int ndec, PositionFormat posfmt, DatumShift ds)
        {
            return FormatLatitude(position, ndec, posfmt, ds, UTMOptions);
        }

        /// <summary>
        /// Rejects a null datum shift, raises ndec to at least 1, moves the position into the
        /// target datum, and then builds the string for the requested format.
        /// </summary>
        public static string FormatLatitude(Geog position, int ndec, PositionFormat posfmt, DatumShift ds, UTMOptions utm_opt)
        {
            if (ds == null)
            {
                throw new ArgumentException("Datum shift is undefined!");
            }
            // Without this floor the UTM branch would call new string with ndec - 1, which is
            // negative for ndec 0 and would throw.
            if (ndec < 1)
            {
                ndec = 1;
            }
            Geog pos = ds.Transform(position);

            Sexagesimal sg = null;
            UTM utm;
            switch (posfmt)
            {
            case PositionFormat.DecimalSeconds:
                // An invalid position gives Sexagesimal a NaN and always shows the hemisphere
                // letter N.
                sg = new Sexagesimal(Geog.IsValid(pos) ? pos.Latitude : Double.NaN, ndec);
                return String.Format("{0} {1}", !Geog.IsValid(pos) || pos.Latitude >= 0 ? "N" : "S",
                    sg.ToString(false, ndec, false, true, true));
            case PositionFormat.DecimalMinutes:
                sg = new Sexagesimal(Geog.IsValid(pos) ? pos.Latitude : Double.NaN, ndec);
                // Minutes are shown with ndec + 2 digits where seconds use ndec, so the default of
                // 2 gives 4 here.
                return String.Format("{0} {1}", !Geog.IsValid(pos) || pos.Latitude >= 0 ? "N" : "S",
                    sg.ToString(false, ndec + 2, true, true, true));
            case PositionFormat.UTM:
                if (!Geog.IsValid(pos))
                {
                    // For example, ndec 3 gives "N ------" followed by the culture's decimal
                    // separator and two dashes.
                    return String.Format("N ------{0}{1}", _number_format.NumberDecimalSeparator,
                        new string('-', ndec - 1));
                }
                else
                {
                    utm = pos.ToUTM(utm_opt, ds.TargetEllipsoid);
                    // GetCoordinate may convert the northing to feet. The pattern has ndec - 1
                    // decimals, so ndec 3 gives "N ###,###,###.00".
                    return ENFormat.DoubleToString(GetCoordinate(utm.Northing), "N ###,###,###." + new string('0', ndec - 1));
                }
            default:
                throw new ArgumentException(String.Format("Unsupported format type: PositionFormat.{0}", posfmt.ToString()));
            }
        }

        public static string FormatLongitude(Geog position)
        {
            return FormatLongitude(position, 2);
        }

        public static string FormatLongitude(Geog position, int ndec)
        {
            return FormatLongitude(position, ndec, _format);
        }

        public static string FormatLongitude(Geog position, int ndec, PositionFormat posfmt)
        {
            return FormatLongitude(position, ndec, posfmt, PresentationDatumShift);
        }

        public static string FormatLongitude(Geog position, int ndec, PositionFormat posfmt, DatumShift ds)
        {
            return FormatLongitude(position, ndec, posfmt, ds, UTMOptions);
        }

        /// <summary>
        /// Works like FormatLatitude but uses E/W, the easting and true as the first Sexagesimal
        /// flag.
        /// </summary>
        public static string FormatLongitude(Geog position, int ndec, PositionFormat posfmt, DatumShift ds, UTMOptions utm_opt)
        {
            if (ds == null)
            {
                throw new ArgumentException("Datum shift is undefined!");
            }
            if (ndec < 1)
            {
                ndec = 1;
            }
            Geog pos = ds.Transform(position);

            Sexagesimal sg = null;
            UTM utm;
            switch (posfmt)
            {
            case PositionFormat.DecimalSeconds:
                sg = new Sexagesimal(Geog.IsValid(pos) ? pos.Longitude : Double.NaN, ndec);
                return String.Format("{0} {1}", !Geog.IsValid(pos) || pos.Longitude >= 0 ? "E" : "W",
                    sg.ToString(true, ndec, false, true, true));
            case PositionFormat.DecimalMinutes:
                sg = new Sexagesimal(Geog.IsValid(pos) ? pos.Longitude : Double.NaN, ndec);
                return String.Format("{0} {1}", !Geog.IsValid(pos) || pos.Longitude >= 0 ? "E" : "W",
                    sg.ToString(true, ndec + 2, true, true, true));
            case PositionFormat.UTM:
                if (!Geog.IsValid(pos))
                {
                    return String.Format("E ------{0}{1}", _number_format.NumberDecimalSeparator,
                        new string('-', ndec - 1));
                }
                else
                {
                    utm = pos.ToUTM(utm_opt, ds.TargetEllipsoid);
                    return ENFormat.DoubleToString(GetCoordinate(utm.Easting), "E ###,###,###." + new string('0', ndec - 1));
                }
            default:
                throw new ArgumentException(String.Format("Unsupported format type: PositionFormat.{0}", posfmt.ToString()));
            }
        }

        /// <summary>
        /// Returns the metre value unchanged unless the culture's short distance unit is Feet, in
        /// which case it returns Units.M2ft of the value. The long-distance switch applies the same
        /// Feet test, so it gives the same result.
        /// </summary>
        private static double GetCoordinate(double val)
        {
            double rval = val;
            switch (ENFormat.FrameworkCulture.Units.ShortDistance)
            {
            case DistanceUnit.Feet:
                rval = Units.M2ft(val);
                break;
            }
            switch (ENFormat.FrameworkCulture.Units.LongDistance)
            {
            case DistanceUnit.NauticalMiles:
            case DistanceUnit.Miles:
                switch (ENFormat.FrameworkCulture.Units.ShortDistance)
                {
                case DistanceUnit.Feet:
                    rval = Units.M2ft(val);
                    break;
                }
                break;
            }

            return rval;
        }
        /// <summary>
        /// height formatter function, taking 2 decimal positions as presentation value.
        /// </summary>
        public static string FormatHeight(Geog position)
        {
            return FormatHeight(position, 2);
        }

        /// <summary>
        /// height formatter function, taking 2 decimal positions as presentation value.
        /// </summary>
        /// <param name="height">Ellipsoid height</param>
        public static string FormatHeight(double height)
        {
            // The height is placed at latitude and longitude 0 so it passes through the same datum
            // transform as a full position.
            Geog pos = new Geog(0, 0, height);
            return FormatHeight(pos, 2);
        }

        /// <summary>
        /// height formatter function,
        /// number of subdigits after the str. 
        /// </summary>
        public static string FormatHeight(Geog position, int ndec)
        {
            // Heights use Datum.Transform, not the datum shift or PresentationDatumShift that the
            // latitude and longitude methods take.
            Geog pos = Datum.Transform(position);
            if (!Geog.IsValid(pos))
            {
                // For example, ndec 2 gives "-", the decimal separator and "--".
                return String.Format("-{0}{1}",
                    _number_format.NumberDecimalSeparator,
                    new string('-', ndec));
            }

            // The short distance unit decides first. The long distance unit is consulted only when
            // the short unit is not one of those listed, and metres are the last fallback. Cables
            // and fathoms give feet, the unit HeightUnit shows for them.
            switch (ENFormat.FrameworkCulture.Units.ShortDistance)
            {
            case DistanceUnit.Feet:
            case DistanceUnit.Cables:
            case DistanceUnit.Fathoms:
                double foot = Units.M2ft(pos.Altitude);
                // The pattern has ndec decimals, so ndec 2 gives "0.00".
                return ENFormat.DoubleToString(foot, "0." + new string('0', ndec));
            case DistanceUnit.Meters:
            case DistanceUnit.NauticalMiles:
                return ENFormat.DoubleToString(pos.Altitude, "0." + new string('0', ndec));
            }
            switch (ENFormat.FrameworkCulture.Units.LongDistance)
            {
            case DistanceUnit.Meters:
            case DistanceUnit.NauticalMiles:
            case DistanceUnit.Kilometers:
                return ENFormat.DoubleToString(pos.Altitude, "0." + new string('0', ndec));
            case DistanceUnit.Feet:
            case DistanceUnit.Miles:
                double feet = Units.M2ft(pos.Altitude);
                return ENFormat.DoubleToString(feet, "0." + new string('0', ndec));
            }

            return ENFormat.DoubleToString(pos.Altitude, "0." + new string('0', ndec));
        }

        /// <summary>
        /// Returns unit for height
        /// </summary>
        public static string HeightUnit
        {
            get
            {
                // Feet is shown only for the Feet, Cables and Fathoms short units, and metres for
                // every other short unit. The long distance unit is not consulted.
                switch (ENFormat.FrameworkCulture.Units.ShortDistance)
                {
                case DistanceUnit.Feet:
                case DistanceUnit.Cables:
                case DistanceUnit.Fathoms:

                    return Distance.Unit(DistanceUnit.Feet);
                default:
                    return Distance.Unit(DistanceUnit.Meters);
                }
            }
        }

        /// <summary>
        /// Returns current position format
        /// </summary>
        public static PositionFormat CurrentFormat
        {
            get
            {
                return _format;
            }
        }

        /// <summary>
        /// Sets current output format
        /// </summary>
        public static void SetCurrentFormat(PositionFormat newformat)
        {
            // Affects only later calls that do not pass a format explicitly.
            _format = newformat;
        }

        /// <summary>
        /// Returns datum shift transformation used to convert WGS84 coordinates
        /// to preferred presentation datum. (default: current datum shift)
        /// </summary>
        public static DatumShift PresentationDatumShift
        {
            get
            {
                // An explicitly set presentation datum wins. Otherwise the current shift is used,
                // and it is an error if that is null too.
                if(_pres_ds == null)
                {
                    if(Datum.CurrentShift == null)
                    {
                        throw new ArgumentException("Datum unavailable");
                    }
                    return Datum.CurrentShift;
                }
                return _pres_ds;
            }
        }

        /// <summary>
        /// Sets preferred presentation datum
        /// </summary>
        public static void SetPresentationDatum(DatumType pd)
        {
            // Builds a shift from WGS84 to the chosen datum, so the formatting methods treat
            // incoming positions as WGS84.
            _pres_ds = DatumShiftFactory.GetDatumShift(DatumType.WGS84, pd);
        }

        /// <summary>
        /// Returns UTM presentation options
        /// </summary>
        public static UTMOptions UTMOptions
        {
            get
            {
                return _utm_options;
            }
        }

        /// <summary>
        /// Sets UTM Options
        /// </summary>
        public static void SetUTMOptions(UTMOptions newoptions)
        {
            // A null argument is ignored. A non-null argument is copied into the kept instance, so
            // the object returned by UTMOptions stays the same.
            if (newoptions != null)
            {
                if (_utm_options == null)
                {
                    _utm_options = new UTMOptions();
                }
                _utm_options.Copy(newoptions);
            }
        }
    }
}
