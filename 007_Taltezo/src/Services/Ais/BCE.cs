using System;
using Taltezo.Services.Nmea;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// This message is used to modify updsated primary parameters in the PLC:
    ///•	Enable/Disable C-blocks for RATDMA use in the PLC
    ///•	Select UTC and frame interaval information source
    ///•	ADS transmission interval
    ///•	Incoming C-block filter control (Enable/Disable incoming C-blocks comment blocks processing)
    /// </summary>
    /// <remarks>
    /// BCE – Base Configure Extended 
    /// Message UID stands for Message Unique Identifier, i.e. the first word in the NMEA sentence. 
    /// Several BCEs can be sent in a single burst, each message is separated from the next by a 
    /// carriage return and line feed (CR LF).
    /// </remarks>
    public class BCE : AISMessageBase
    {
		/// <summary>
		/// This message is used to modify updsated primary parameters in the PLC:
		///•	Enable/Disable C-blocks for RATDMA use in the PLC
		///•	Select UTC and frame interaval information source
		///•	ADS transmission interval
		///•	Incoming C-block filter control (Enable/Disable incoming C-blocks comment blocks processing)
		/// </summary>
		/// <remarks>
		/// BCE – Base Configure Extended 
		/// Message UID stands for Message Unique Identifier, i.e. the first word in the NMEA sentence. 
		/// Several BCEs can be sent in a single burst, each message is separated from the next by a 
		/// carriage return and line feed (CR LF).
		/// </remarks>
		public BCE(NmeaSentence sentence, int senderId)
            : base(sentence, senderId)
		{
		}

        /// <summary>
        /// This message is used to modify updsated primary parameters in the PLC:
        ///•	Enable/Disable C-blocks for RATDMA use in the PLC
        ///•	Select UTC and frame interaval information source
        ///•	ADS transmission interval
        ///•	Incoming C-block filter control (Enable/Disable incoming C-blocks comment blocks processing)
        /// </summary>
        /// <remarks>
        /// BCE – Base Configure Extended 
        /// Message UID stands for Message Unique  Identifier, i.e. the first word in the NMEA sentence. 
        /// Several BCEs can be sent in a single burst, each message is separated from the next by a 
        /// carriage return and line feed (CR LF).
        /// </remarks>
        public BCE(string sentence, int senderId)
            : base(sentence, senderId)
        {
        }

        /// <summary>
        /// Message UID comprising field no. 1 (tagblock) if any, and field no. 2 
        /// (first field of the senctence proper) excluding fill bits if any. 
        /// If multiple attributes is fed over the IPP-interface, 
        /// the provide them with the comma seperated 
        /// </summary>
        /// <returns></returns>
        public string Uid { get; set; }

        /// <summary>
        /// Enable/Disable C-blocks RATDMA use in the PLC.
        /// </summary>
        public OnOff RatdmaConrol { get; set; }

        /// <summary>
        /// Select UTC and frame interval information source
        /// </summary>
        public UtcSourceSelection SourceSelection { get; set; }

        /// <summary>
        /// Ads transmission interval (in number of frames).
        /// </summary>
        public int AdsInterval { get; set; }

        /// <summary>
        /// Incoming C-block filter control (Enable/Disable incoming C-blocks comment blocks processing).
        /// </summary>
        public OnOff CommentBlockControl { get; set; }
        /// <summary>
        /// Returns <c>true</c> if sentence contains valid data.
        /// </summary>
        public override bool IsValid
        {
            // Always true; no range check is applied to the ADS interval.
            get { return true; }
        }

        public override int NumberOfFieldsInMessage
        {
            get { return 10; }
        }

        protected override void SetData()
        {
            StringBuilder conversionErrors = new StringBuilder();
            // Ten fields are required although only fields 2 to 6 are read; a sentence of any
            // other length is rejected before parsing.
            if (NmeaData.FieldCount != NumberOfFieldsInMessage)
            {
                throw new Exception(string.Format("Valid number of fields is {0}. Message has {1}", NumberOfFieldsInMessage, NmeaData.FieldCount));
            }
            Uid = NmeaData[2];
            // Conversion failures are collected rather than thrown so that all bad fields in the
            // sentence appear in one message.
            RatdmaConrol = ConvertToType<OnOff>(NmeaData[3], "RATDMAControl", conversionErrors);
            // Only "E", "I" and "X" are recognised; any other text, including an empty field or
            // lower case, becomes UtcSourceSelection.Z and is never reported as a conversion
            // error.
            SourceSelection = ((NmeaData[4] == "E") ? UtcSourceSelection.External : (NmeaData[4] == "I") ? UtcSourceSelection.Internal : (NmeaData[4] == "X") ? UtcSourceSelection.X : UtcSourceSelection.Z);
            AdsInterval = ConvertToType<int>(NmeaData[5], "ADSInterval", conversionErrors);
            CommentBlockControl = ConvertToType<OnOff>(NmeaData[6], "CommentBlockControl", conversionErrors);
            // The properties are set before this check, so a failing sentence leaves them partly
            // filled.
            if (conversionErrors.ToString() != "")
                throw new Exception("There were invalid values in the input. Details: " + conversionErrors);
        }
    }
}
