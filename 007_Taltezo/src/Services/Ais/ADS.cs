/*
 * Turns a fixed eight-field NMEA sentence into a unit identifier, a UTC time, an alarm flag, a
 * sync state, and position and timing source values. SetData reads the base class's NmeaData by
 * index. Conversion problems are collected in one StringBuilder, and after every field has been
 * read a single exception reports all of them.
 */
using System;
using Taltezo.Services.Nmea;
using System.Text;

namespace Taltezo.Services.Ais
{
    public class ADS : AISMessageBase
    {
        public ADS(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        {
        }

        public ADS(string sentence, int senderId)
            : base(sentence, senderId)
        {
        }

        public string Uid { get; set; }
        public DateTime Time { get; set; }
        public AlarmStatus AlarmStatus { get; set; }
        public SyncState SyncState { get; set; }
        public PositionSource PositionSource { get; set; }
        public TimingSource TimingSource { get; set; }

        public override bool IsValid
        {
            get 
            {
                return true;
            }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 8; }
        }


        protected override void SetData()
        {
            StringBuilder sb = new StringBuilder();

            // NumberOfFieldsInMessage returns 8, so any other count throws before a property is
            // set, and indexes 2 to 7 below are always in range.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            }

            Uid = NmeaData[2];
            // Both conversion helpers receive sb, and anything they write there makes the check at
            // the end throw once all fields have been read.
            this.Time = ConvertStringToUtcTime(NmeaData[3], "HHmmss.ff", "Time", sb);
            // Only an exact, case-sensitive "A" means Active; any other text, including an empty
            // field, gives Inactive and adds nothing to sb.
            this.AlarmStatus = NmeaData[4] == "A" ? AlarmStatus.Active : AlarmStatus.Inactive;
            this.SyncState = ConvertToType<SyncState>(NmeaData[5], "SyncState", sb);

            // Unknown or empty letters fall through to None instead of being reported, so they
            // never make SetData throw.
            this.PositionSource =
                NmeaData[6] == "I" ? PositionSource.Internal :
                NmeaData[6] == "E" ? PositionSource.External :
                NmeaData[6] == "S" ? PositionSource.Supplied :
                PositionSource.None;

            this.TimingSource =
                NmeaData[7] == "E" ? TimingSource.External :
                NmeaData[7] == "I" ? TimingSource.Internal :
                TimingSource.None;

            if (sb.ToString() != "")
            {
                throw new Exception("There were invalid values in the input. Details: " + sb);
            }
        }

    }
}
