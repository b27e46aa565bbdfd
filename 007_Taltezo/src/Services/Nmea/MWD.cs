using System;

using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Nmea
{
    /// <summary>
    /// Wraps a wind direction and speed sentence; field 1/2 true direction, 3/4 magnetic direction,
    /// 5/6 knots, 7/8 m/s.
    /// </summary>
    public class MWD
    {
        private NmeaSentence _nmea;

        //
        // Wind speed in meters per seconds (m/s)
        public double WindSpeedAbs
        {
            get
            {
                // An empty field means "not reported" and reads back as NaN.
                if( String.IsNullOrEmpty(_nmea[7]) )
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble( _nmea[7] );
            }
            set
            {
                // Both speed fields are written together from the m/s value so they cannot
                // disagree; NaN clears both.
                if (Double.IsNaN(value))
                {
                    _nmea[5] = "";
                    _nmea[7] = "";
                }
                else
                {
                    // One decimal only, e.g. 5.0 m/s is written as 9.7 kn and 5 m/s.
                    _nmea[5] = ENFormat.DoubleToString(Units.Mps2Knots(value), "0.#");
                    _nmea[7] = ENFormat.DoubleToString(value, "0.#");
                }
                // The unit flags are written even when the values are cleared.
                _nmea[6] = "N";
                _nmea[8] = "M";
            }
        }
        //
        // Wind speed measured in knots (kn)
        public double WindSpeedInKnots
        {
            get
            {
                if (String.IsNullOrEmpty(_nmea[5]))
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[5]);
            }
        }
        //
        // Wind direction identified as True in deg.
        public double WindDirTrue
        {
            get
            {
                if (String.IsNullOrEmpty(_nmea[1]))
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[1]);
            }
            set
            {
                if (Double.IsNaN(value))
                {
                    _nmea[1] = "";
                }
                else
                {
                    // Up to two decimals; the direction is not wrapped into 0–360.
                    _nmea[1] = ENFormat.DoubleToString(value, "0.##");
                }
                _nmea[2] = "T";
            }
        }
        //
        // Wind direction referenced to magnetic north in deg. 
        public double WindDirMagnetic
        {
            get
            {
                if (String.IsNullOrEmpty(_nmea[3]))
                    return Double.NaN;
                else
                    return ENFormat.StringToDouble(_nmea[3]);
            }
            set
            {
                if (Double.IsNaN(value))
                {
                    _nmea[3] = "";
                }
                else
                {
                    _nmea[3] = ENFormat.DoubleToString(value, "0.##");
                }
                _nmea[4] = "M";
            }
        }
        //
        // Opens the MWD sentence in string format
        public string Sentence { get { return _nmea.Sentence; } }
        //
        // The NmeaSentenceTalker identifier for the MWD
        public string Talker
        {
            get
            {
                if (_nmea != null)
                    return _nmea.Talker; 
                else
                    return "--";
            }
            set
            {
                _nmea.Talker = value;
            }
        }

        //
        // Basic MWD constructor
        public MWD(string talker)
        {
            // Only a minimum length of 2 is checked; longer talker strings are passed on
            // unchanged.
            if (String.IsNullOrEmpty(talker) || talker.Length < 2)
                throw new ArgumentOutOfRangeException("MWD: Two characters are required for talker ID");

            _nmea = new NmeaSentence();
            _nmea.SetApprovedAddress(talker, "MWD");
            // Nine fields, index 0 being the address, so fields 1 to 8 hold the data.
            _nmea.FieldCount = 9;
        }


        //
        // Creates an instance of MWD from a given NMEA sentence
        public MWD(NmeaSentence sentence)
        {
            // Accepts only sentences whose formatter is MWD; a null sentence throws
            // ArgumentException rather than ArgumentNullException.
            if (sentence == null || sentence.SentenceFormatter.Equals("MWD") == false)
                throw new ArgumentException("Non-MWD sentence applied when constructing a MWD instance");

            _nmea = sentence;
        }


        public static bool IsValid(string s)
        {
            // Characters 3 to 5 of "$--MWD" are the formatter; IsValidFormat is evaluated first so
            // Substring runs only on well-formed input.
            return (NmeaSentence.IsValidFormat(s) &&
                    s.Substring(3, 3).Equals("MWD"));
        }


        public static MWD Parse(string s)
        {
            if (IsValid(s))
            {
                MWD mwdInstance = new MWD(new NmeaSentence(s, NmeaSentence.Treatment));
                return mwdInstance;
            }
            // Returns null instead of throwing for anything that is not a valid MWD sentence.
            return null;
        }
    };
}

//http://gpsd.berlios.de/NMEA.txt
//8.40.2.2  Wind Direction and Speed (MWD)
//Seen in the wild from a ship's MET station (as wind relative to the ship).
//All wind vectors (apparent, true, meteorologial) are specified by both a speed and a 
//reference direction.  We chose to report wind speed in m/s as the fundamental unit, 
//since that's what WMO recommends and the kt is a deprecated unit gratuitously different 
//from the km/hr recommended by the GMDSS.  There is also an obsolete Beaufort wind force 
//scale, on a quasi-logarithmic scale of 0 to 12, but we don't parse that.
//
//$--MWD,x.x,T,x.x,M,x.x,N,x.x,M*hh
//1) Wind direction, 0.0 to 359.9 degrees True
//2) T = True
//3) Wind direction, 0.0 to 359.9 degrees Magnetic
//4) M = Magnetic
//5) Wind speed, knots
//6) N = Knots
//7) Windspped, meters/second
//8) M = Meters/second
//
// A talker "--" usually means that the reading was generated by a MET station.

    //$--MWD,x.x,T,x.x,M,x.x,N,x.x,M*hh<CR><LF>
    //1 Wind direction true, 0.0 to 359.9 degrees
    //2 True
    //3 Wind direction magnetic, 0.0 to 359.9 degrees
    //4 Magnetic
    //5 Wind speed, knots
    //6 Knots
    //7 Wind speed, m/s
    //8 m/s
