using System;
using System.Text;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// The transceiver slot proposal reply message
    /// </summary>
    public class TSP : AISMessageBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sentence">The sentence object</param>
        /// <param name="senderId">The id of the sender of the sentece</param>
        public TSP(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sentence">The sentence object</param>
        /// <param name="senderId">The id of the sender of the sentece</param>
        public TSP(string sentence, int senderId)
            : base(sentence, senderId)
        { }

        /// <summary>
        /// The unique identifier assigned to this request from the application or AIS-Net.
        /// </summary>
        public string Uid
        {
            get;
            set;
        }

        /// <summary>
        /// The AIS message id of the message necessitating the proposed slots.
        /// </summary>
        public int MessageId
        {
            get;
            set;
        }

        /// <summary>
        /// The VHF radio channel used for transmission/reception according to IEC61163-2 format.
        /// </summary>
        public string Channel
        {
            get;
            set;
        }

        /// <summary>
        /// The UTC time of the slot map creation (e.g. 1755.96).
        /// </summary>
        public DateTime RequestTime
        {
            get;
            set;
        }

        /// <summary>
        /// The slot number (slot marking the beginning of a fragment) that may be used for the transmission of the message.
        /// For the first fragment.
        /// </summary>
        public double RefSlot
        {
            get;
            set;
        }

        /// <summary>
        /// The offset to the following proposed slot from the reference slot i.e 'Sl 1'.
        /// For the first fragment.
        /// </summary>
        public double Offset1
        {
            get;
            set;
        }

        /// <summary>
        /// The number of consecutive slots from the reference slot.
        /// For the first fragment.
        /// </summary>
        public double ConSlots1
        {
            get;
            set;
        }

        /// <summary>
        /// The offset to the following proposed slot from the previous offset i.e. 'Offset 1'. 
        /// For the second fragment.
        /// </summary>
        public double Offset2
        {
            get;
            set;
        }

        /// <summary>
        /// The number of consecutive slots from the previous proposed slot. Normally it indicates a single slot.
        /// For the second fragment.
        /// </summary>
        public double ConSlots2
        {
            get;
            set;
        }

        /// <summary>
        /// The offset to the following proposed slot from the previous offset i.e. 'Offset 2'. 
        /// For the third fragment.
        /// </summary>
        public double Offset3
        {
            get;
            set;
        }

        /// <summary>
        /// The number of consecutive slots from the previous proposed slot. Normally it indicates a single slot.
        /// For the third fragment.
        /// </summary>
        public double ConSlots3
        {
            get;
            set;
        }

   
        /// <summary>
        /// Determines whether the sentences is valid.
        /// </summary>
        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// The number of message data fields
        /// </summary>
        public override int NumberOfFieldsInMessage
        {
            get { return 13; }
        }

        /// <summary>
        /// Insert data into properties.
        /// </summary>
        protected override void SetData()
        {
            StringBuilder sb = new StringBuilder();

            // Exactly 13 fields are required, otherwise it throws before anything is assigned.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            
            Uid = NmeaData[2];
            // Conversion errors are collected in sb rather than thrown one by one, so a single
            // exception lists every bad field.
            MessageId = ConvertToType<int>(NmeaData[3], "MessageId", sb);
            Channel = NmeaData[4];
            // The time holds only the time of day, e.g. 175596.00 in HHmmss.ff form.
            RequestTime = ConvertStringToUtcTime(NmeaData[5], "HHmmss.ff", "RequestTime", sb);
            RefSlot = ConvertToType<double>(NmeaData[6], "RefSlot", sb);
            Offset1 = ConvertToType<double>(NmeaData[7], "Offset1", sb);
            ConSlots1 = ConvertToType<double>(NmeaData[8], "ConsecutiveSlots1", sb);
            Offset2 = ConvertToType<double>(NmeaData[9], "Offset2", sb);
            ConSlots2 = ConvertToType<double>(NmeaData[10], "ConsecutiveSlots2", sb);
            Offset3 = ConvertToType<double>(NmeaData[11], "Offset3", sb);
            ConSlots3 = ConvertToType<double>(NmeaData[12], "ConsecutiveSlots3", sb);

            // Properties already set stay assigned even when this throws.
            if (sb.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + sb);
        }

    }
}
