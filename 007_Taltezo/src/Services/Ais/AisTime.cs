/*
 * Keeps one shared clock correction, fed by time messages, and applies it to later timestamps.
 * With AverageTime on, each AdjustTime call adds the offset between the message time and local GPS
 * time to a running sample set, and GetAdjustedTime adds the mean offset to the given time. With
 * it off, only the latest reference time and the local time it arrived are kept, and
 * GetAdjustedTime moves the reference forward by the time elapsed since then. Reset clears both
 * kinds of state.
 */
using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using Taltezo.Services.Statistics;
using Taltezo.Services.AppFramework;

namespace Taltezo.Services.Ais
{
    public class AisTime
    {
        protected AisTime( )
        {
            Reset( );
        }

        /// <summary>
        /// Only direct (non-averaging) adjustment sets time, so in averaging mode, or after
        /// SetTime, this stays false.
        /// </summary>
        public bool IsValid
        {
            get { return time != DateTime.MinValue; }
        }

        public bool AverageTime
        {
            get { return average_time; }
            set { average_time = value; }
        }

        public void Reset( )
        {
            if ( average != null )
            {
                average.ClearSamples( );
            }

            average = null;
            time = DateTime.MinValue;
            timeoftime = DateTime.MinValue;
        }

        public static AisTime Instance
        {
            get
            {
                if ( inst == null )
                {
                    inst = new AisTime( );
                }
                return inst;
            }
        }

        /// <summary>
        /// Timestamps in 1980 or earlier are ignored.
        /// </summary>
        public void AdjustTime( VdlMsg4 msg )
        {
            if ( msg.TimeStamp.Year > 1980 )
            {
                AdjustTime( msg.TimeStamp );
            }
        }

        public void AdjustTime( ZDA zda )
        {
            if ( zda.UtcTime != DateTime.MinValue )
            {
                AdjustTime( zda.UtcTime );
            }
        }

        private void AdjustTime( DateTime adj )
        {
            if ( average_time )
            {
                DateTime now = GPSTime.UtcNow;
                // Milliseconds are dropped from the local time: a message time of 12:00:05 read at
                // 12:00:04.700 gives a sample of 1000 ms.
                now = now.AddMilliseconds( -now.Millisecond );
                TimeSpan ts = adj - now;
                if ( average == null )
                {
                    average = new StatisticsSamples( );
                }

                average.AddSample( (double)ts.TotalMilliseconds );
            }
            else
            {
                time = adj;
                timeoftime = GPSTime.UtcNow;
            }
        }

        public System.DateTime GetAdjustedTime( DateTime basetime )
        {
            if ( average_time )
            {
                // average stays null until AdjustTime or SetTime has run; with no sample there is
                // no offset to add.
                return basetime.AddMilliseconds( average != null ? average.Average : 0 );
            }
            else
            {
                // Example: reference 12:00:00 received at local 11:59:58; basetime 11:59:59 is 1 s
                // later, giving 12:00:01.
                TimeSpan ts = basetime - timeoftime;
                return time.AddMilliseconds( ts.TotalMilliseconds );
            }
        }

        /// <summary>
        /// Mean offset in seconds, or NaN while there are no samples.
        /// </summary>
        public double EstimatedError
        {
            get
            {
                if ( average != null )
                {
                    return average.Average / 1000.0;
                }

                return Double.NaN;
            }
        }

        public void SetTime( System.DateTime newtime )
        {
            // The offset is taken before Reset, which clears older samples so that this single
            // offset becomes the average.
            TimeSpan ts = newtime - GPSTime.UtcNow;

            Reset( );

            if ( average == null )
            {
                average = new StatisticsSamples( );
            }

            average.AddSample( (double)ts.TotalMilliseconds );
        }

        StatisticsSamples average;
        static AisTime inst;
        bool average_time;
        DateTime time;
        DateTime timeoftime;
    }
}
