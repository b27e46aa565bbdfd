using System;
using Taltezo.Services.Nmea;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Decodes and builds AIS message 23, which assigns a reporting rate, Tx/Rx mode and quiet time
    /// to the stations inside a rectangular area, optionally narrowed by station type and ship
    /// type.
    /// </summary>
    public class VdlMsg23 : AisMessage
    {
        private Geog topright;
        private Geog bottomleft;
        private AisStationType station_type;
        private byte type_of_ship;
        private int txrx_mode;
        private int reporting_rate;
        private int quiet_time;


        public VdlMsg23(NmeaSentence sentence)
        {
            // The message ID 23 is passed so the common fields are read against this type.
            // Decoding runs only once every fragment of a multi-sentence message has arrived.
            SetCommonFields( sentence, 23 );
            if ( Complete )
            {
                Decode( );
            }
        }

        /// <summary>
        /// Leaves both corners at a default Geog, so HasValidArea reports false until a decode
        /// fills them in.
        /// </summary>
        public override void Reset()
        {
            topright = new Geog( );
            bottomleft = new Geog( );
            station_type = AisStationType.AllTypes;
            type_of_ship = 0;
            txrx_mode = 0;
            reporting_rate = 0;
            quiet_time = 0;
        }

        /// <summary>
        /// Per the Tx/Rx mode table, modes 0 and 1 transmit on channel A. Modes 2 and 3 do not.
        /// </summary>
        public bool TxA
        {
            get
            {
                return txrx_mode == 0 || txrx_mode == 1;
            }
        }

        /// <summary>
        /// Per the Tx/Rx mode table, modes 0 and 2 transmit on channel B. Modes 1 and 3 do not.
        /// </summary>
        public bool TxB
        {
            get
            {
                return txrx_mode == 0 || txrx_mode == 2;
            }
        }

        /*

        ITU-R M.1371-4 Message 23 formatting

        Name              Start     Length     Item
        MessageID Integer 0         6 bits
        Repeat indicator  6         2 bits     Used by the repeater to indicate how many times a message has been repeated. 0-3, 3 = do not repeat any more.
        Source ID         8         30 bits    MMSI number
        Spare             38        2 bits     Not used. Should be set to zero. Reserved for future use
        NE-Longitude      40        18 bits    Longitude to the upper right corner of the query area
        NE-Latitude       58        17 bits    Latitude
        SW-Longitude      75        18 bits    Longitude to the lower left corner of the query area
        SW-Latitude       93        17 bits    Latitude
        Station Type      110       4 bits     Type of station. See 3.3.1
        Ship Type         114       8 bits     See 3.3.2.
        Spare             122       22 bits    Not used. Should be set to zero. Reserved for future use
        Tx/Rx mode        144       2 bits     See 3.3.3.
        Report Interval   146       4 bits     See 3.3.4.
        Quiet Time        150       4 bits     Quiet time in minutes
        Spare             154       6 bits     Not used. Should be set to zero. Reserved for future use

        3.3.1 Station type
        Value     Description
        0         All types of mobile stations
        1         reserved for future use
        3         reserved for future use
        4         reserved for future use
        5         reserved for future use
        6         reserved for future use
        7         reserved for future use
        8         reserved for future use
        9         reserved for future use
        10        reserved for future use
        11        reserved for future use
        12        reserved for future use
        13        reserved for future use
        14        reserved for future use
        15        reserved for future use

        3.3.2 Ship Type
        Value     Summarized category
        0         Default
        20-29     WIG
        30        Fishing
        31        Towing
        32        Towing: length exceeds 200 m or breadth exceeds 25 m
        33        Engaged in dredging or underwater operations
        34        Engaged in diving operations
        35        Engaged in military operations
        36        Sailing
        37        Pleasure Craft
        38-39     Reserved for future use
        40-49     High speed craft (HSC)
        50        Pilot Vessel
        51        Search and Rescue vessel
        52        Tug
        53        Port Tender
        54        Vessel with Anti-Pollution facilities or equipment
        55        Law Enforcement
        56-57     Spare - Local Vessel
        58        Medical Transport as defined in the 1949 Geneva Convention and Additional Protocols
        59        Ship according to RR Resolution No. 18
        60-69     Passenger
        70-79     Cargo
        80-89     Tanker
        90-99     Other Type

        3.3.3 Tx/Rx mode
        Value     Description
        0         Tx A/Tx B, Rx A/Rx B
        1         Tx A, Rx A/Rx B
        2         Tx B, Rx A/B
        3         Rx A/B

        3.3.4 Report interval
        Value     Description
        0         As per Recommendation ITU-R M.1371
        1         10 min
        2         6 min
        3         3 min
        4         1 min
        5         30 s
        6         15 s
        7         10 s
        8         5 s
        9         2 s
        10-15     Autonomous mode

        */

        protected override bool ProcessMessage()
        {
            // vdlmsg holds the unpacked payload bytes: under 20 bytes (160 bits, the whole
            // message) no field is read.
            if ( vdlmsg.Length < 20 )
            {
                return false;
            }

            // One cursor, bab, is threaded through every reader by ref. The calls must stay in
            // message bit order, because each read starts where the previous one stopped.
            VdlMessage.bitsandbytes bab = new VdlMessage.bitsandbytes( );

            // NMEA 
            // Name              Start     Length     Item
            GetVDLMsgID( ref bab );       // MessageID (Integer)
            GetRepeatIndicator( ref bab ); // Repeat indicator
            GetSourceMMSI( ref bab );     // Source ID
            // Spares are still read so that the cursor moves past them. Removing them would shift
            // every later field.
            GetSpare( ref bab, 2 );       // spare - group 1
            // The north-east corner is read before the south-west one, matching the 40 and 75 bit
            // offsets.
            topright = GetPosition( ref bab );  // upper right
            bottomleft = GetPosition( ref bab ); // bottom left
            station_type = (AisStationType)GetStationType( ref bab ); // Station Type
            type_of_ship = GetTypeOfShip( ref bab );       // Ship type
            GetSpare( ref bab, 22 );      // spare - group 2
            txrx_mode = GetTxRxMode( ref bab );     // Tx/Rx mode
            reporting_rate = GetReportingRate( ref bab );   // report interval
            quiet_time = GetQuietTime( ref bab );      // quiet time
            GetSpare( ref bab, 6 );       // spare - group 3

            // The method returns false even after a full decode, so callers cannot use the result
            // to tell that the fields were filled.
            return false;
        }

        /// <summary>
        /// Each corner is packed as longitude (18 bits) followed by latitude (17 bits), so the two
        /// reads must stay in that order. Altitude is not carried in the message and is fixed at
        /// zero.
        /// </summary>
        protected Geog GetPosition( ref VdlMessage.bitsandbytes bab )
        {
            Geog gps = new Geog( );
            gps.Altitude = 0.0;
            gps.Longitude = ToRadians( GetLongitude( ref bab ) );
            gps.Latitude = ToRadians( GetLatitude( ref bab ) );

            return gps;
        }

        protected int GetLongitude( ref VdlMessage.bitsandbytes bab )
        {
            int lon = 0;
            // The 18-bit field is two's complement, so it is sign-extended after the read.
            bab = VdlMessage.breakbyte( vdlmsg, ref lon, 0, 18,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            if ( ( lon & 0x20000 ) != 0 )
                lon -= 0x40000;
            return lon;
        }

        protected int GetLatitude( ref VdlMessage.bitsandbytes bab )
        {
            int lat = 0;
            // The 17-bit field is two's complement, so it is sign-extended after the read.
            bab = VdlMessage.breakbyte( vdlmsg, ref lat, 0, 17,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            if ( ( lat & 0x10000 ) != 0 )
                lat -= 0x20000;
            return lat;
        }

        /// <summary>
        /// Positions are counted in tenths of a minute. For example, 3000 / 600 gives 5 degrees,
        /// which is then converted to radians.
        /// </summary>
        private double ToRadians( int val )
        {
            return Units.DegToRad( val / ( 60.0 * 10 ) );
        }

        protected int GetStationType( ref VdlMessage.bitsandbytes bab )
        {
            int type = 0;
            bab = VdlMessage.breakbyte( vdlmsg, ref type, 0, 4,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            return type;
        }

        protected byte GetTypeOfShip( ref VdlMessage.bitsandbytes bab )
        {
            int ship_type = 0;
            bab = VdlMessage.breakbyte( vdlmsg, ref ship_type, 0, 8,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            // Only 8 bits are read, so the value is at most 255. The modulo maps 255 to 0 and
            // leaves 0 to 254 unchanged.
            return (byte)( ship_type % 255 );
        }

        protected int GetTxRxMode( ref VdlMessage.bitsandbytes bab )
        {
            int mode = 0;
            // Two bits give a value from 0 to 3, indexing the Tx/Rx mode table.
            bab = VdlMessage.breakbyte( vdlmsg, ref mode, 0, 2,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            return mode;
        }

        protected int GetReportingRate( ref VdlMessage.bitsandbytes bab )
        {
            int rate = 0;
            // Four bits give a value from 0 to 15. Values 10 to 15 mean autonomous mode.
            bab = VdlMessage.breakbyte( vdlmsg, ref rate, 0, 4,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            return rate;
        }

        protected int GetQuietTime( ref VdlMessage.bitsandbytes bab )
        {
            int quiet = 0;
            // Four bits give a quiet time of 0 to 15 minutes.
            bab = VdlMessage.breakbyte( vdlmsg, ref quiet, 0, 4,
                                        bab.ucCurrentPos, bab.ucCurrentByte );
            return quiet;
        }

        public AisStationType StationType
        {
            get { return station_type; }
        }

        public int TypeOfShip
        {
            get { return type_of_ship; }
        }

        public int TxRxMode
        {
            get { return txrx_mode; }
        }

        public int ReportingRate
        {
            get { return reporting_rate; }
        }

        public int QuietTime
        {
            get { return quiet_time; }
        }

        public Geog TopRightPosition
        {
            get { return topright; }
        }

        public Geog BottomLeftPosition
        {
            get { return bottomleft; }
        }

        /// <summary>
        /// Rejects a null corner, or one outside ±90° latitude or ±181° longitude. The longitude
        /// limit allows one degree past 180.
        /// </summary>
        private bool ValidPosition( Geog pos )
        {
            if ( pos == null )
            {
                return false;
            }

            if ( Math.Abs( pos.Latitude ) > Units.DegToRad( 90 ) )
            {
                return false;
            }

            if ( Math.Abs( pos.Longitude ) > Units.DegToRad( 181 ) )
            {
                return false;
            }

            return true;
        }

        public bool HasValidArea
        {
            get
            {
                if ( !ValidPosition( topright ) )
                    return false;
                if ( !ValidPosition( bottomleft ) )
                    return false;

                // An area where both corners share a latitude or a longitude has no extent, so it
                // is rejected.
                if ( topright.Latitude == bottomleft.Latitude ||
                     topright.Longitude == bottomleft.Longitude )
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Builds a single-sentence VDM sentence carrying message 23, with talker BS. Field 1 is
        /// the total sentence count, field 2 is the sentence number, and fields 3 and 4 (sequence
        /// id and channel) are left empty.
        /// </summary>
        public static NmeaSentence MakeVDLMsg23( uint mmsi, Geog topright, Geog bottomleft,
                                                 AisStationType station_type, int type_of_ship,
                                                 int txrx_mode, int reporting_rate, int quiet_time )
        {
            NmeaSentence sentence = new NmeaSentence( );
            sentence.Talker = "BS";
            sentence.SentenceFormatter = "VDM";
            sentence.SentenceType = NmeaSentence.SentenceTypes.Encapsulated;
            sentence.FieldCount = 7;
            sentence[1] = "1"; 
            sentence[2] = "1"; 
            sentence[3] = "";
            sentence[4] = "";
            sentence[5] = "";
            // This fill-bit count is a placeholder. It is overwritten below once the payload has
            // been encoded.
            sentence[6] = "2";
            // This is the inverse of ToRadians, giving tenths of a minute: 5° becomes 3000.
            // The value is cast through int and masked to the field width, giving the
            // two's-complement bits for negative coordinates.
            uint intlon_neast = (uint)( (int)( Units.RadToDeg( topright.Longitude ) * 60 * 10 ) & 0x3FFFF );
            uint intlat_neast = (uint)( (int)( Units.RadToDeg( topright.Latitude ) * 60 * 10 ) & 0x1FFFF );
            uint intlon_swest = (uint)( (int)( Units.RadToDeg( bottomleft.Longitude ) * 60 * 10 ) & 0x3FFFF );
            uint intlat_swest = (uint)( (int)( Units.RadToDeg( bottomleft.Latitude ) * 60 * 10 ) & 0x1FFFF );
            BitBuffer bb = new BitBuffer( );

            // The field order and widths must mirror ProcessMessage and the message table, so that
            // the decoder reads back the same values.
            int pos = 0;
            bb.SetBits( pos, 6, 23 ); // MessageID (Integer)
            pos += 6;
            bb.SetBits( pos, 2, 0 ); // Repeat indicator
            pos += 2;
            bb.SetBits( pos, 30, mmsi ); // Source ID
            pos += 30;
            bb.SetBits( pos, 2, 0 ); // spare - group 1
            pos += 2;
            bb.SetBits( pos, 18, intlon_neast ); // upper right
            pos += 18;
            bb.SetBits( pos, 17, intlat_neast );
            pos += 17;
            bb.SetBits( pos, 18, intlon_swest ); // bottom left
            pos += 18;
            bb.SetBits( pos, 17, intlat_swest );
            pos += 17;
            bb.SetBits( pos, 4, (uint)station_type ); // Station Type
            pos += 4;
            bb.SetBits( pos, 8, (uint)type_of_ship ); // Ship type
            pos += 8;
            bb.SetBits( pos, 22, 0 ); // spare - group 2
            pos += 22;
            bb.SetBits( pos, 2, (uint)txrx_mode ); // Tx/Rx mode
            pos += 2;
            bb.SetBits( pos, 4, (uint)reporting_rate ); // report interval
            pos += 4;
            bb.SetBits( pos, 4, (uint)quiet_time ); // quiet time
            pos += 4;
            // pos is advanced past this final 6-bit spare, so the full 160-bit payload is encoded.
            bb.SetBits( pos, 6, 0 ); // spare - group 3
            pos += 6;

            int num_bits = 0;
            // Writes the 6-bit ASCII payload and reports, through num_bits, the fill-bit count
            // that goes in field 6.
            sentence[5] = ToBinary6bitString( bb, pos, ref num_bits );
            sentence[6] = num_bits.ToString( );

            return sentence;
        }
    }
}
