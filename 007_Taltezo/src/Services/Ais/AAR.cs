namespace Taltezo.Services.Ais
{
    using System;
    using System.Text;

    using Taltezo.Services.Nmea;

    /// <summary>
    /// Defines a reserved-slot sent from a base statation specifying which slots should be reserved on a perticular channel.
    /// </summary>
    public class AAR : AISMessageBase
    {
        /// <summary>
        /// Create an ARR message from a sentence
        /// </summary>
        /// <param name="sentence">The nmea sentence</param>
        /// <param name="senderId">The ID of the sender</param>
        public AAR(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        { }

        /// <summary>
        /// Create an ARR message from a string
        /// </summary>
        /// <param name="sentence">The string containing he whole sentence, including check sum</param>
        /// <param name="senderId">The ID of the sender</param>
        public AAR(String sentence, int senderId)
            : base(sentence, senderId)
        { }

        /// <summary>
        /// Create a new, empty ARR message
        /// </summary>
        /// <param name="talker">The id of the talker</param>
        public AAR(string talker)
            : base(talker)
        {
            // Sets the formatter so that a message built from scratch serializes as an AAR
            // sentence.
            this.NmeaData.SentenceFormatter = "AAR";
        }

        #region Data members

        /// <summary>
        /// Returns or sets the <code>MMSI</code> of the target
        /// </summary>
        public UInt32 MMSI { get; set; }

        /// <summary>
        /// The start slot of an interval on channel A.
        /// </summary>
        public Int32 StartSlotChA { get; set; }

        /// <summary>
        /// The size of an ITDMA slot interval of channel A
        /// </summary>
        public Int32 SlotIntervalChA { get; set; }

        /// <summary>
        /// The start slot of an interval on channel B.
        /// </summary>
        public Int32 StartSlotChB { get; set; }

        /// <summary>
        /// The size of an ITDMA slot interval of channel B
        /// </summary>
        public Int32 SlotIntervalChB { get; set; }

        #endregion

        #region overrides

        /// <summary>
        /// Return true if the object is valid
        /// </summary>
        public override Boolean IsValid { get { return true; } }

        /// <summary>
        /// The total number of fields in this message
        /// </summary>
        public override int NumberOfFieldsInMessage
        {
            // This count includes index 0. SetData reads only indices 1, 6, 7, 11 and 12.
            get { return 14; }
        }

        /// <summary>
        /// Parse and set the data from the <code>NmeaData</code>-object into the values in this message
        /// </summary>
        protected override void SetData()
        {
            StringBuilder s = new StringBuilder();

            // The count must match exactly; checking it first keeps every index below within
            // range.
            if (this.NmeaData.FieldCount != NumberOfFieldsInMessage)
                throw new Exception(String.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));

            // Errors accumulate in s and are raised together after all fields have been tried.
            this.MMSI = ConvertToType <UInt32>(NmeaData[1], "MMSI", s);
            StartSlotChA = ConvertToType<Int32>(NmeaData[6], "StartSlotChA", s);
            SlotIntervalChA = ConvertToType<Int32>(NmeaData[7], "SlotIntervalChA", s);

            StartSlotChB = ConvertToType<Int32>(NmeaData[11], "StartSlotChB", s);

            SlotIntervalChB = ConvertToType<Int32>(NmeaData[12], "SlotIntervalChB", s);

            if (s.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + s.ToString());
        }

        /// <summary>
        /// Every field from 1 to 13 is overwritten, so values left over from a parsed sentence
        /// never leak into the output. Parsing the result gives back the same MMSI and slot values.
        /// </summary>
        public string ToNMEAString()
        {
            NmeaData[1] = MMSI.ToString();
            NmeaData[2] = "";
            NmeaData[3] = "";
            NmeaData[4] = "";
            NmeaData[5] = "";
            NmeaData[6] = StartSlotChA.ToString();
            NmeaData[7] = SlotIntervalChA.ToString();
            NmeaData[8] = "";
            NmeaData[9] = "";
            NmeaData[10] = "";
            NmeaData[11] = StartSlotChB.ToString();
            NmeaData[12] = SlotIntervalChB.ToString();
            // Field 13 is always written as the constant "C", whatever was parsed.
            NmeaData[13] = "C";
            return this.NmeaData.Sentence;
        }

        #endregion
    }
}
