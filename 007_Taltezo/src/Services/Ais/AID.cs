using System;
using System.Text;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// AIS Device data message from MSR.
    /// </summary>
    public class AID : AISMessageBase
    {
        public AID(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
        {

        }

        public AID(string sentence, int senderId)
            : base(sentence, senderId)
        {

        }

        /// <summary>
        /// Starts an outgoing AID sentence for the given talker, to be filled by ToNMEAString.
        /// </summary>
        public AID(string talker)
            : base(talker)
        {
            NmeaData.SentenceFormatter = "AID";
        }

        #region Implementation of abstract members

        public uint? CurrentMMSI { get; set; }

        public bool? Create { get; set; }

        public uint? MMSI { get; set; }

        public override bool IsValid
        {
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 6; }
        }

        protected override void SetData()
        {
            StringBuilder errors = new StringBuilder();
            // Needs exactly 6 fields.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(String.Format("Valid number of fields is {0}. Message has {1}",
                                                  NumberOfFieldsInMessage, NmeaData.FieldCount));
            }
            //Current MMSI can be an empty string. It is an optional field and we will send empty string if it is not set.
            if (!string.IsNullOrEmpty(NmeaData[1]))
            {
                CurrentMMSI = ConvertToType<uint>(NmeaData[1], "CurrentMMSI", errors);
            }

            //Create can be 1 or 0.
            if (NmeaData[2] == "1")
            {
                Create = true;
            }
            else if (NmeaData[2] == "0")
            {
                Create = false;
            }

            //MMSI can be empty string. This happens if true MMSI is sent back to slave. 
            if (!string.IsNullOrEmpty(NmeaData[3]))
            {
                MMSI = ConvertToType<uint>(NmeaData[3], "MMSI", errors);
            }

            //Sentence Status can be V (void) or A (fine). Should be taken care of in sending functions.
            //Receiver can be 1 or 2. Should be taken care of in sending functions.


            if (errors.ToString() != "")
            {
                throw new Exception("There were invalid values in the input. Details: " + errors);
            }
        }

        public string ToNMEAString()
        {
            // A null CurrentMMSI gives an empty field.
            NmeaData[1] = CurrentMMSI.ToString();
            switch (Create)
            {
                case true:
                    NmeaData[2] = "1";
                    break;
                case false:
                    NmeaData[2] = "0";
                    break;
                // A null Create is sent as an empty field.
                default:
                    NmeaData[2] = "";
                    break;
            }
            NmeaData[3] = (MMSI != null) ? MMSI.Value.ToString() : "";
            // Every outgoing AID is sent with status V and receiver field C, whatever was parsed.
            NmeaData[4] = "V";
            NmeaData[5] = "C";

            return NmeaData.Sentence;
        }

        #endregion
    }
}
