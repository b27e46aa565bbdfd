/*
 * Parses a 13-field NMEA sentence into typed request and assignment properties. The field count is
 * checked first. Each later conversion adds its problems to one shared report instead of stopping
 * at the first bad field, and any entry in the report ends in one exception that lists every bad
 * field.
 */
using System;
using System.Text;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    public class TFR : AISMessageBase
    {
        /// <summary>
        /// Both constructors hand the sentence and sender id straight to the base class.
        /// </summary>
        public TFR(NmeaSentence sentence, int senderId) : base(sentence, senderId) { }
        public TFR(string sentence, int senderId) : base(sentence, senderId) { }
        public int NumMessages { get; set; }
        public int MessageNo { get; set; }
        public string Channel { get; set; }
        public string Uid { get; set; }
        public DateTime RequestTime { get; set; }
        public double RequestSlotNumber { get; set; }
        public DateTime AssignedTime { get; set; }
        public double AssignedSlotNumber { get; set; }
        public int NumTimeSlots { get; set; }
        public Priority TransmissionPriority { get; set; }
        public Status Status { get; set; }

        /// <summary>
        /// Always reports valid; bad input is caught by the exceptions in SetData instead.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override int NumberOfFieldsInMessage
        {
            get
            {
                return 13;
            }
        }

        protected override void SetData()
        {
            StringBuilder exceptionReport = new StringBuilder();

            // Checking the count first keeps the reads of fields 2 to 12 below within range.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));

            // Fields 0 and 1 are not read here; parsing starts at field 2.
            NumMessages = ConvertToType<int>(NmeaData[2], "NumMessages", exceptionReport);
            MessageNo = ConvertToType<int>(NmeaData[3], "MessageNumber", exceptionReport);
            Channel = NmeaData[4];
            Uid = NmeaData[5];
            // Times are read as four digits of hours and minutes, so "1430" means 14:30 UTC.
            RequestTime = ConvertStringToUtcTime(NmeaData[6], "HHmm", "RequestTime", exceptionReport);
            RequestSlotNumber = ConvertToType<double>(NmeaData[7], "RequestSlotNumber", exceptionReport);
            AssignedTime = ConvertStringToUtcTime(NmeaData[8], "HHmm", "AssignedTime", exceptionReport);
            AssignedSlotNumber = ConvertToType<double>(NmeaData[9], "AssingedSlotNumber", exceptionReport);
            NumTimeSlots = ConvertToType<int>(NmeaData[10], "NumTimeSlots", exceptionReport);
            TransmissionPriority = ConvertToType<Priority>(NmeaData[11], "TransmissionPriority", exceptionReport);
            Status = ConvertToType<Status>(NmeaData[12], "Status", exceptionReport);

            // An empty report means every conversion succeeded; otherwise all collected problems
            // go into one message.
            if (exceptionReport.ToString() != "")
            {
                throw new Exception("There were invalid values in the input. Details: " + exceptionReport);
            }
        }
    }
}
