using System;
using Taltezo.Services.Nmea;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Take complete control over media by attaching to the IPP PLC
    /// using receiver and transceiver from the modem.
    /// </summary>
    /// <remarks>
    /// Message UID stands for Message Unique IDentifier, i.e. the first word in the message.Sentence,
    /// comprising field no. 1 (tag block) if any, and field no. 2 (first field of the message.Sentence
    /// proper) excluding fill bits if any. Several ECBs can be sent in
    /// a single burst, each message is separated from the next by a carriage return and line feed (CR LF).
    /// </remarks>
    internal class ECB : AISMessageBase
    {

        /// <summary>
        /// This message is transmitted to configure both Slot Managers, in both channels simultaneously.
        /// </summary>
        /// <param name="sentence">AIS message in NMEA format.</param>
        /// <param name="senderId"></param>
        /// <remarks>ECB – Configure Extended PLC Burst</remarks>
        public ECB(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        {
        }

        /// <summary>
        /// This message is transmitted to configure both Slot Managers, in both channels simultaneously.
        /// </summary>
        /// <param name="sentence">AIS message in NMEA format.</param>
        /// <param name="senderId"></param>
        /// <remarks>ECB – Configure Extended PLC Burst</remarks>
        public ECB(string sentence, int senderId)
            : base(sentence, senderId)
        {
        }

        /// <summary>
        /// Message UID comprising field no. 1 (tag block) if any, and field no. 2 
        /// (first field of theSentence data proper) excluding 
        /// fill bits and separator, if any. If multiple attributes are fed over the IPP-interface, 
        /// they should be separated by comma.
        /// </summary>
        public string Uid { get; set; }

        /// <summary>
        /// Needed in order to select correct message length use 5 for message 5 or 24 for message 24.
        /// </summary>
        /// <value><c>5</c> or <c>24</c>.</value>
        public int MessageType { get; set; }

        /// <summary>
        /// UTC minute used to calculate the start time for the transmit window for channel A.
        /// </summary>
        public double UtcStartMinChA { get; set; }

        /// <summary>
        /// Start slot for the transmit window in channel A.
        /// </summary>
        public int SlotChA { get; set; }

        /// <summary>
        /// Slot offset (interval) between messages in the transmit window in channel A.
        /// </summary>
        public int SlotIntChA { get; set; }

        /// <summary>
        /// Number of messages to transmit in the transmit window in channel A.
        /// </summary>
        public int NoSlotsChA { get; set; }

        /// <summary>
        /// UTC minute used to calculate the start time for the transmit window for channel B.
        /// </summary>
        public double UtcStartMinChB { get; set; }

        /// <summary>
        /// Start slot for the transmit window in channel B.
        /// </summary>
        public int SlotChB { get; set; }

        /// <summary>
        /// Slot offset (interval) between messages in the transmit window in channel B.
        /// </summary>
        public int SlotIntChB { get; set; }

        /// <summary>
        /// Number of messages to transmit in the transmit window in channel B.
        /// </summary>
        public int NoSlotsChB { get; set; }
        /// <summary>
        /// Returns <c>true</c> if sentence contains valid data.
        /// </summary>
        public override bool IsValid
        {
            // Always true; no range check is made on message type, slots or intervals beyond the
            // type conversion in SetData.
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            // Only fields 2 to 11 are read; the remaining fields up to the count of 18 are
            // required to be present but are ignored.
            get { return 18; }
        }

        protected override void SetData()
        {
            StringBuilder conversionErrors = new StringBuilder();
            // The declared count must match exactly; a sentence with fewer fields would otherwise
            // fail later on an index, and one with more would be parsed silently with its extra
            // fields ignored.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            }
            // Field 2 is taken as the UID text unconverted, so it can never add to the conversion
            // errors.
            Uid = NmeaData[2];
            // Each conversion appends to conversionErrors instead of throwing, so one bad sentence
            // reports every invalid field at once rather than only the first.
            MessageType = ConvertToType<int>(NmeaData[3], "MessageType", conversionErrors);
            // The start minute is read as a double, so a fractional minute such as 12.5 is kept
            // rather than rejected.
            UtcStartMinChA = ConvertToType<double>(NmeaData[4], "UTCminuteForChannelAStartSlot", conversionErrors);
            SlotChA = ConvertToType<int>(NmeaData[5], "StartSlotChannelA", conversionErrors);
            SlotIntChA = ConvertToType<int>(NmeaData[6], "SlotIntervalChannelA", conversionErrors);
            NoSlotsChA = ConvertToType<int>(NmeaData[7], "NumberOfSlotsChannelA", conversionErrors);

            UtcStartMinChB = ConvertToType<double>(NmeaData[8], "UTCminuteForChannelBStartSlot", conversionErrors);
            SlotChB = ConvertToType<int>(NmeaData[9], "StartSlotChannelB", conversionErrors);
            SlotIntChB = ConvertToType<int>(NmeaData[10], "SlotIntervalChannelB", conversionErrors);
            NoSlotsChB = ConvertToType<int>(NmeaData[11], "NumberOfSlotsChannelB", conversionErrors);

            // The throw comes only after every field has been assigned, so the properties already
            // hold partly converted values when it fires.
            if (conversionErrors.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + conversionErrors);
        }
    }
}
