/*
 * Wraps an NMEA alarm sentence whose formatter is "ALR" and reads its fields by index: field 1 is
 * the time of change, 2 the alarm id, 3 the active flag, 4 the acknowledged flag and 5 the text.
 * Most getters return a default when Sentence is null. IsAlarmMessage lets callers check a
 * sentence before wrapping it, and TextFromId turns an id into display text.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    public class AISAlarmMessage
    {
        public AISAlarmMessage(NmeaSentence s)
        {
            Sentence = s;
        }

        public NmeaSentence Sentence { get; set; }

        public int AlarmID
        {
            get 
            {
                if (Sentence != null)
                    return int.Parse(Sentence[2]); 

                return 0;
            }
        }

        public bool Acknowledged
        {
            get
            {
                if (Sentence != null) return Sentence[4].Equals("A");
                return false;
            }
        }

        public string Text
        {
            get
            {
                if (Sentence != null) return Sentence[5];
                return "";
            }
        }

        public bool Active
        {
            get 
            {
                if (Sentence != null) return Sentence[3].Equals("A");
                return false;
            }
        }

        public DateTime Time
        {
            get 
            {
                // Reads the clock string from TimeOfChange and uses the current GPS UTC time as
                // the reference for turning it into a full date and time.
                return DateAndTime.ClockStringToDateTime(TimeOfChange, GPSTime.UtcNow);
            }
        }

        public string TimeOfChange 
        {
            get
            {
                // There is no null check here, so this getter, and Time through it, throws
                // NullReferenceException when Sentence is null.
                return Sentence[1];
            }            
        }

        public static bool IsAlarmMessage(NmeaSentence s)
        {
            if(s != null)
            {
                // The comparison is ordinal and case-sensitive, so "alr" is not accepted.
                if (s.SentenceFormatter.Equals("ALR"))
                    return true;
            }
            return false;
        }

        public static string TextFromId(int id)
        {
            switch (id)
            {
                case 1: return ("AIS: Tx malfunction");
                case 2: return ("AIS: Antenna VSWR exceeds limit");
                case 3: return ("AIS: Rx ch. 1  malfunction");
                case 4: return ("AIS: Rx ch. 2  malfunction");
                case 5: return ("AIS: Rx ch. 70 malfunction");
                case 6: return ("AIS: General failure");
                case 8: return ("AIS: MKD connection lost");
                case 25: return ("AIS: Ext. EPFS lost");
                case 26: return ("AIS: No sensor pos. in use");
                case 29: return ("AIS: No valid SOG info");
                case 30: return ("AIS: No valid COG info");
                case 32: return ("AIS: Heading lost/invalid");
                case 35: return ("AIS: No valid ROT info");
                // Ids without a case, such as 7, fall back to generic text, here "Alarm ID 7".
                default: return "Alarm ID " + id.ToString();

            }
        }
    }


    
}
