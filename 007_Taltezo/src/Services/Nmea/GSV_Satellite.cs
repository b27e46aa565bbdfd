using System;
using Taltezo.Services.SatLib;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Nmea
{
    /// <summary>
    /// A class containing the data related to a satellite in view.
    /// </summary>
    public class GSV_Satellite
    {
        private SatelliteSystem type;
        /// <summary>
        /// Satellite ID
        /// </summary>
        private int id;
        /// <summary>
        /// Elevation in degrees, 90 max
        /// </summary>
        private double elevation;
        /// <summary>
        /// Azimuth, degrees from true north, 000 to 359
        /// </summary>
        private double azimuth;
        /// <summary>
        /// SNR, 00-99 dB (null when not tracking)
        /// </summary>
        private double snr;

        public GSV_Satellite()
        {
            type = SatelliteSystem.Unknown;
            // An id of -1 and NaN values mark a satellite with no data.
            id = -1;
            elevation = Double.NaN;
            azimuth = Double.NaN;
            snr = Double.NaN;
        }

        public GSV_Satellite(SatelliteSystem sys, int id, double el, double az, double snr)
        {
            this.type = sys;
            // Type is assigned first because the Id setter checks the range for that system.
            this.Id = id;
            this.elevation = el;
            this.azimuth = az;
            this.snr = snr;
        }

        /// <summary>
        /// Satellite ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set {
                // Unknown and any other system accept any id, including negative ones.
                switch (type)
                {
                case SatelliteSystem.GPS:
                    if (value < 0 || value > 32)
                    {
                        throw new ArgumentOutOfRangeException(String.Format("{0} is outside valid GPS ID range (0 to 32)", value));
                    }
                    break;
                case SatelliteSystem.Glonass:
                    if (value < 1 || value > 24)
                    {
                        throw new ArgumentOutOfRangeException(String.Format("{0} is outside valid Glonass ID range (1 to 24)", value));
                    }
                    break;
                case SatelliteSystem.SBAS:
                    if (value < 120 || value > 153)
                    {
                        throw new ArgumentOutOfRangeException(String.Format("{0} is outside valid SBAS ID range (120 to 153)", value));
                    }
                    break;
                }
                id = value; 
            }
        }
        /// <summary>
        /// Elevation in degrees, 90 max
        /// </summary>
        public double Elevation
        {
            get { return elevation; }
            // The constructor stores el and az as given, without the normalization applied in
            // these setters.
            set { elevation = Units.NormalizeRollPitch(value); }
        }
        /// <summary>
        /// Azimuth, degrees from true north, 000 to 359
        /// </summary>
        public double Azimuth
        {
            get { return azimuth; }
            set { azimuth = Units.NormalizeHeading(value); }
        }
        /// <summary>
        /// SNR, 00-99 dB (null when not tracking)
        /// </summary>
        public double Snr
        {
            get { return snr; }
            // NaN stands for no SNR. No range check is made.
            set { snr = value; }
        }
        public SatelliteSystem Type
        {
            get { return type; }
            // Changing Type does not recheck an Id that is already set.
            set { type = value; }
        }
    }
}
