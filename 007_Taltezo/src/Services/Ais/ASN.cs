/*
 * Reads a sentence that carries settings for two units (an MMSI, a reporting rate, a start slot
 * and an increment for each) plus one broadcast channel, and exposes them as properties. The
 * constructors hand the sentence to AISMessageBase, and the SetData override fills the properties
 * from the sentence fields.
 */
using System;
using System.Text;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    public class ASN : AISMessageBase
    {
        public ASN(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        {

        }

        public ASN(string sentence, int senderId)
            : base(sentence, senderId)
        {

        }

        #region Implementation of abstract members

        public uint MMSIUnit1 { get; set; }

        public string ReportingRateUnit1 { get; set; }

        public string StartSlotUnit1 { get; set; }

        public int IncrementUnit1 { get; set; }

        public uint MMSIUnit2 { get; set; }

        public string ReportingRateUnit2 { get; set; }

        public string StartSlotUnit2 { get; set; }

        public int IncrementUnit2 { get; set; }

        public BxChannel BroadcastChannel { get; set; }

        public override bool IsValid
        {
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 10; }
        }

        /// <summary>
        /// Fills every property from the fields in a fixed order, collecting conversion problems in
        /// errors so that all bad fields are reported together at the end.
        /// </summary>
        protected override void SetData()
        {
            StringBuilder errors = new StringBuilder();
            // A sentence with too many or too few fields is rejected before any field is read.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(String.Format("Valid number of fields is {0}. Message has {1}",
                                                  NumberOfFieldsInMessage, NmeaData.FieldCount));
            }

            MMSIUnit1 = ConvertToType<uint>(NmeaData[2], "MMSIUnit1", errors);

            // Reporting rates and start slots are kept as raw text with no conversion, so they
            // never add to errors.
            ReportingRateUnit1 = NmeaData[3];

            StartSlotUnit1 = NmeaData[4];

            IncrementUnit1 = ConvertToType<int>(NmeaData[5], "IncrementUnit1", errors);

            MMSIUnit2 = ConvertToType<uint>(NmeaData[6], "MMSIUnit2", errors);

            ReportingRateUnit2 = NmeaData[7];

            StartSlotUnit2 = NmeaData[8];

            IncrementUnit2 = ConvertToType<int>(NmeaData[9], "IncrementUnit2", errors);

            // The channel goes through the same generic conversion, into the BxChannel type.
            BroadcastChannel = ConvertToType<BxChannel>(NmeaData[10], "BroadcastChannel", errors);

            // Throws one exception listing all failed fields; properties set before the failure
            // keep their values.
            if (errors.ToString() != "")
            {
                throw new Exception("There were invalid values in the input. Details: " + errors);
            }
        }

        #endregion
    }
}
