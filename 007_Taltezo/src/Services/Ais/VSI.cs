/*
 * Reads an eight-field sentence into one measurement record: an identifier kept as text, a message
 * ID, a time of day, a slot number, a signal strength and a signal-to-noise ratio. The class has
 * no access modifier, so it is visible only inside its assembly. The constructors pass the
 * sentence to AISMessageBase, and the SetData override converts the fields. Conversion failures
 * are gathered in a StringBuilder and raised as one exception after all fields are tried.
 */
using System;
using System.Text;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    class VSI : AISMessageBase
    {
        #region Properties

        public string Uid { get; set; }
        public int MessageId { get; set; }
        public DateTime MeasurementTime { get; set; }
        public double SlotNo { get; set; }
        public double SignalStrength { get; set; }
        public double SignalNoiseRatio { get; set; }

        #endregion

        #region Implementation of abstract methods

        public override bool IsValid
        {
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 8; }
        }
        /// <summary>
        /// The time is read with the "HHmmss.ff" pattern. For example, "123045.50" is 12:30:45.5.
        /// </summary>
        protected override void SetData()
        {
            var errors = new StringBuilder();

            // A wrong field count throws before any property is changed.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(String.Format("Valid number of fields is {0}. Message has {1}",
                                                  NumberOfFieldsInMessage, NmeaData.FieldCount));
            }

            //UUID
            Uid = NmeaData[2];
            //MessageID
            MessageId = ConvertToType<int>(NmeaData[3], "MessageId", errors);
            //Time (Wall Clock)
            MeasurementTime = ConvertStringToUtcTime(NmeaData[4], "HHmmss.ff", "MeasurementTime", errors);
            //Slot no.
            SlotNo = ConvertToType<double>(NmeaData[5], "SlotNo", errors);
            //Signal Strength
            SignalStrength = ConvertToType<double>(NmeaData[6], "SignalStrength", errors);
            //Signal-Noise Ratio
            SignalNoiseRatio = ConvertToType<double>(NmeaData[7], "SignalNoiseRatio", errors);

            // Properties that converted successfully keep their values even when this throws.
            if (errors.ToString() != "")
            {
                throw new Exception("There were invalid values in the input. Details: " + errors);
            }            
        }

        #endregion


        public VSI(NmeaSentence sentence, int senderId)
			: base(sentence,senderId)
		{
			
		}

        public VSI(string sentence, int senderId)
            : base(sentence, senderId)
		{
			
		}
    }
}
