/*
 * Keeps the latest AIS message of each type received for one vessel and builds every displayed or
 * computed value from those messages. Each getter tries the message types in a fixed priority
 * order and falls back to a manually set value, an empty string, zero or NaN. The Message setters
 * and AddMessage replace the stored messages, record the last message number and refresh the base
 * timestamps. While tracking is on, a position setter first pushes the previous valid position
 * into a TimestampQueue, which drops entries past a count limit or older than 1800 seconds.
 * TimedOut picks its age threshold from the vessel's message class and speed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Ais.Targets
{
    /// <summary>
    /// One instance per target; the stored message fields are the only source of most answers, so
    /// the order in which messages arrive decides what each property returns.
    /// </summary>
    public class Vessel : AISObject, IVessel
    {
        /// <summary>
        /// Static, so one limit is shared by every vessel's queue; a new value takes effect on each
        /// queue at its next Enqueue, not immediately.
        /// </summary>
        private static int max_track_positions = 900;
        public static int MaximumTrackingPositions { get { return max_track_positions; } set { max_track_positions = value; } }

        private string callsign = "";
        private string name = "";
        private string imo = "";
        /// <summary>
        /// Holds earlier positions only; the current position stays inside the stored position
        /// message until a newer one replaces it.
        /// </summary>
        private Vessel.TimestampQueue positions;
        /// <summary>
        /// False by default, so no positions are queued until TrackPositions is set to true.
        /// </summary>
        private bool tracking;

        /// <summary>
        /// Each field holds only the most recent message of its type, replaced whole by the
        /// matching setter; null means that type has not been received.
        /// </summary>
        private VdlMsg1 msg1;
        private VdlMsg5 msg5;
        private VdlMsg18 msg18;
        private VdlMsg19 msg19;
        private VdlMsg11 msg11;
        /// <summary>
        /// Part 0 of message 24 is stored here; every other part number goes to msg24b.
        /// </summary>
        private VdlMsg24 msg24a;
        private VdlMsg24 msg24b;

        /// <summary>
        /// These binary payloads are filled only by AddMessage, from messages 6 and 8; each new
        /// payload of a type replaces the previous one.
        /// </summary>
        private AisMessage.CapabilityReply capabilities;
        private AisMessage.HeightOverKeel hok;
        private AisMessage.NumberOfPersonsOnBoard persons;
        private AisMessage.VTSAdviceWaypoints vtsadvice;
        private AisMessage.VTSTargets vtstargets;
        private AisMessage.VTSWaypoints vtswaypoints;

        private string bs;

        /// <summary>
        /// Number of the most recent message type set through a setter or AddMessage; it stays 0
        /// until the first message arrives.
        /// </summary>
        private int lastreceived;

        /// <summary>
        /// Used by ReferencePoint only when neither msg5 nor msg24b is present.
        /// </summary>
        private AisAntennaReferencePosition refpoint;

        /// <summary>
        /// It stays DateTime.MinValue until a Message1 or Message18 setter runs, so
        /// AgeOfPositionReport is very large before the first position report.
        /// </summary>
        private DateTime pos_ts; // we need a timestamp for the last position message

        //--------------------------------------------
        public Vessel()
        {
            // The queue exists from construction, so the setters and TrackPositions can lock and
            // use it without a null check.
            positions = new TimestampQueue();
            pos_ts = DateTime.MinValue;
        }

        //--------------------------------------------
        public class TimestampQueue : Queue
        {
            /// <summary>
            /// Maps each queued object to the time it was first enqueued. It is created on the
            /// first Enqueue, and its keys depend on the object's Equals and GetHashCode, so equal
            /// positions share one entry.
            /// </summary>
            private Hashtable timestamps;
            /// <summary>
            /// Maximum age of a queued entry, in seconds (30 minutes).
            /// </summary>
            private const double MAX_TRACK_TIME = 1800.0;

            //--------------------------------------------
            public TimestampQueue() : base()
            {
                // empty
            }

            //--------------------------------------------
            public override void Enqueue(Object obj)
            {
                // The object is queued first; the timestamp is recorded next, then the queue is
                // trimmed by count and then by age, so the new entry is itself subject to the
                // count limit.
                base.Enqueue(obj);
 
                if (timestamps == null)
                    timestamps = new Hashtable();

                // The Hashtable indexer returns null for a missing key. An object that is already
                // present keeps its first timestamp, which avoids the duplicate-key exception that
                // Add would throw.
                if (timestamps[obj] == null)
                    timestamps.Add(obj, DateTime.Now);

                // With the default limit of 900, the 901st Enqueue removes the oldest entry.
                while (Count > Vessel.max_track_positions)
                    Dequeue();

                // Only the head is tested, so trimming stops at the first entry younger than 1800
                // seconds. This works because the head is always the oldest entry.
                while( Count > 0 && TimeStampForObject(Peek()).AddSeconds(MAX_TRACK_TIME) < DateTime.Now)
                    Dequeue();
            }

            //--------------------------------------------
            public DateTime TimeStampForObject(object obj)
            {
                // Unboxing a null Hashtable entry to DateTime throws NullReferenceException, which
                // happens when the object was never recorded or the table is still null. The catch
                // then returns the current time, so such an entry looks fresh and is not trimmed
                // by age.
                try
                {
                    return (DateTime)timestamps[obj];
                }
                catch (NullReferenceException)
                {
                    return DateTime.Now;
                }
            }

            //--------------------------------------------
            public override object Dequeue()
            {
                object o = base.Dequeue();
                // Keeps the timestamp table in step with the queue when entries are removed from
                // the head.
                timestamps.Remove(o);
                return o;
            }
        }

        //--------------------------------------------
        public TimestampQueue Positions
        {
            // Returns the live queue, not a copy; readers should lock SyncRoot, as the setters do
            // while enqueueing.
            get { return positions; }
        }

        //--------------------------------------------
        public bool Valid
        {
            get
            {
                return !MMSI.Equals("");
            }
        }

        //--------------------------------------------
        public override uint MMSI
        {
            get
            {
                // Priority order is msg1, msg5, msg18, msg19, msg11, msg24a, msg24b; the result is
                // 0 when no message has been stored.
                if (msg1 != null)
                    return msg1.MMSI;
                else if (msg5 != null)
                    return msg5.MMSI;
                else if (msg18 != null)
                    return msg18.MMSI;
                else if (msg19 != null)
                    return msg19.MMSI;
                else if (msg11 != null)
                    return msg11.MMSI;
                else if (msg24a != null)
                    return msg24a.MMSI;
                else if (msg24b != null)
                    return msg24b.MMSI;
                else
                    return 0;
            }
            set
            {
                // Every assignment throws; the MMSI can only come from the stored messages.
                throw new ArgumentException("MMSI property is read-only", "value");
            }
        }
        //--------------------------------------------
        public string Name
        {
            get
            {
                // A value assigned through the setter is returned only when none of msg5, msg19 or
                // msg24a has arrived.
                if (msg5 != null) return msg5.Name;
                else if (msg19 != null) return msg19.Name;
                else if (msg24a != null) return msg24a.Name;                
                else return name;
            }
            set
            {
                name = value;
            }
        }

        //--------------------------------------------
        public string CallSign
        {
            get
            {
                if (msg5 != null) return msg5.CallSign;
                else if (msg24b != null) return msg24b.CallSign;
                else return callsign;
            }
            set
            {
                callsign = value;
            }
        }

        //--------------------------------------------
        public Geog Position
        {
            get
            {
                // Returns null when no position-bearing message has been stored, so callers must
                // check before using the result.
                if (msg1 != null) return msg1.Position;
                else if (msg18 != null) return msg18.Position;
                else if (msg19 != null) return msg19.Position;
                else if (msg11 != null) return msg11.Position;
                else return null;
            }
        }

        //--------------------------------------------
        public string Longitude(bool minutes)
        {
            // A message whose position fails Geog.IsValid is skipped, and the next message type is
            // tried; the result is "" when none is valid. The second argument is true for
            // longitude here and false for latitude below.
            if ((msg1 != null) && Geog.IsValid(msg1.Position)) return PositionToString(msg1.Position.Longitude, true, minutes);
            else if ((msg18 != null) && Geog.IsValid(msg18.Position)) return PositionToString(msg18.Position.Longitude, true, minutes);
            else if ((msg19 != null) && Geog.IsValid(msg19.Position)) return PositionToString(msg19.Position.Longitude, true, minutes);
            else if ((msg11 != null) && Geog.IsValid(msg11.Position)) return PositionToString(msg11.Position.Longitude, true, minutes);
            else return "";
        }

        //--------------------------------------------
        public string Latitude(bool minutes)
        {
            if ((msg1 != null) && Geog.IsValid(msg1.Position)) return PositionToString(msg1.Position.Latitude, false, minutes);
            else if ((msg18 != null) && Geog.IsValid(msg18.Position)) return PositionToString(msg18.Position.Latitude, false, minutes);
            else if ((msg19 != null) && Geog.IsValid(msg19.Position)) return PositionToString(msg19.Position.Latitude, false, minutes);
            else if ((msg11 != null) && Geog.IsValid(msg11.Position)) return PositionToString(msg11.Position.Latitude, false, minutes);
            else return "";
        }

        //--------------------------------------------
        public string SOG
        {
            get
            {
                // The string form goes through SpeedToString; the numeric value is available from
                // SpeedOverGround.
                if (msg1 != null) return SpeedToString(msg1.SOG);
                else if (msg18 != null) return SpeedToString(msg18.SOG);
                else if (msg19 != null) return SpeedToString(msg19.SOG);
                else return "";
            }
        }

        //--------------------------------------------
        public double SpeedOverGround
        {
            get
            {
                // Returns 0 when no dynamic message exists, which cannot be told apart from a
                // vessel lying still.
                if (msg1 != null) return msg1.SOG;
                else if (msg18 != null) return msg18.SOG;
                else if (msg19 != null) return msg19.SOG;
                else return 0;
            }
        }

        //--------------------------------------------
        public double Heading
        {
            get
            {
                // The result is in radians. The invalid-heading sentinel maps to NaN, but having
                // no dynamic message at all gives 0.0, which is a real heading.
                if (msg1 != null)
                {
                    if (msg1.HDG == AisMessage.INVALID_HEADING_DEG) return double.NaN;
                    else return Conversion.Units.DegToRad(msg1.HDG);
                }
                else if (msg18 != null)
                {
                    if (msg18.HDG == AisMessage.INVALID_HEADING_DEG) return double.NaN;
                    else return Conversion.Units.DegToRad(msg18.HDG);
                }
                else if (msg19 != null)
                {
                    if (msg19.HDG == AisMessage.INVALID_HEADING_DEG) return double.NaN;
                    else return Conversion.Units.DegToRad(msg19.HDG);
                }
                else return 0.0;
            }
        }

        //--------------------------------------------
        public string HDG
        {
            get
            {
                if (msg1 != null) return HeadingToString(msg1.HDG);
                else if (msg18 != null) return HeadingToString(msg18.HDG);
                else if (msg19 != null) return HeadingToString(msg19.HDG);
                else return "";
            }
        }

        //--------------------------------------------
        public string COG
        {
            get
            {
                if (msg1 != null) return CourseToString(msg1.COG);
                else if (msg18 != null) return CourseToString(msg18.COG);
                else if (msg19 != null) return CourseToString(msg19.COG);
                else return "";
            }
        }

        //--------------------------------------------
        public double CourseOverGround
        {
            get
            {
                if (msg1 != null) return msg1.COG;
                else if (msg18 != null) return msg18.COG;
                else if (msg19 != null) return msg19.COG;
                else return 0;
            }
        }

        //--------------------------------------------
        public string CargoAndShip
        {
            get
            {
                // CargoAndShip uses the same source order as DangerousGoods: msg5, then msg19,
                // then msg24b.
                if (msg5 != null) return CargoAndShipToString(msg5.CargoAndShip);
                else if (msg19 != null) return CargoAndShipToString(msg19.CargoAndShip);
                else if (msg24b != null) return CargoAndShipToString(msg24b.CargoAndShip);
                else return "";
            }
        }

        //--------------------------------------------
        public string Destination
        {
            get
            {
                if (msg5 != null) return msg5.Destination;
                else return "";
            }
        }

        //--------------------------------------------
        public string ETA
        {
            get
            {
                // A stored ETA equal to DateTime.MinValue shows as "-", a set ETA formats like
                // "07-14 18:30", and "" means no msg5 has been received.
                if (msg5 != null)
                {
                    DateTime eta = msg5.ETA;
                    if (!eta.Equals(DateTime.MinValue)) return msg5.ETA.ToString("MM-dd HH:mm");
                    return "-";
                }
                return "";
            }
        }

        //--------------------------------------------
        public string NavStatus
        {
            get
            {
                // Only msg1 carries a navigational status, so a vessel known only from class B
                // messages shows "".
                if (msg1 != null) return NavStatusToString(msg1.NavigationalStatus);
                else return "";
            }
        }

        //--------------------------------------------
        public string PositioningDevice
        {
            get
            {
                if (msg5 != null) return FixDeviceToString(msg5.PositioningDevice);
                else if (msg19 != null) return FixDeviceToString(msg19.PositioningDevice);
                else if (msg11 != null) return FixDeviceToString(msg11.FixDevice);
                else return "";
            }
        }

        //--------------------------------------------
        public string Class
        {
            get
            {
                // Any class A message wins, so a target that has sent both message 1 and message
                // 18 is reported as "Class A".
                if (msg1 != null || msg5 != null || msg11 != null) return "Class A";
                else if (msg18 != null || msg19 != null || msg24a != null || msg24b != null) return "Class B";
                else return "Unknown";
            }
        }

        //--------------------------------------------
        public string Received
        {
            get
            {
                // LastMessage comes from the base class; ToLongTimeString formats it in the
                // current culture.
                return LastMessage.ToLongTimeString();
            }
        }

        //--------------------------------------------
        public string BaseStation
        {
            get
            {
                if (bs != null) return bs;
                else return "";
            }
            set
            {
                bs = value;
                if (bs.Equals(""))
                    Console.WriteLine("Error");
            }
        }

        //--------------------------------------------
        public VdlMsg1 Message1
        {
            get
            {
                return msg1;
            }
            set
            {
                // The position of the message being replaced is queued, not the new one. For
                // reports P1 then P2, P1 enters the track when P2 arrives, and P2 stays in msg1.
                if (msg1 != null)
                {
                    if (Taltezo.Services.GeoLib.Geog.IsValid(msg1.Position) && tracking)    // If the vessel is tracked the positions
                    {                                                                    // are enqueued for calculating track wake dist. 
                        lock (positions.SyncRoot)
                        {
                            positions.Enqueue(msg1.Position);
                        }
                    }
                }

                this.msg1 = value;
                // The number recorded here is what LastMessageReceived returns.
                this.lastreceived = 1;

                // UpdatePosTS copies whatever TimeStamp holds after UpdateTS has run, so these two
                // calls must stay in this order.
                UpdateTS();
                UpdatePosTS(); // we need it in AgeOfPositionReport
            }
            
        }

        //--------------------------------------------
        public VdlMsg5 Message5
        {
            get
            {
                return msg5;
            }
            set
            {
                // Message 5 carries no position, so it neither adds to the track nor touches
                // pos_ts.
                this.lastreceived = 5;
                this.msg5 = value;
                UpdateTS();
            }
        }

        //--------------------------------------------
        public VdlMsg11 Message11
        {
            get
            {
                return msg11;
            }
            set
            {
                this.lastreceived = 11;
                this.msg11 = value;
                UpdateTS();
            }
        }

        //--------------------------------------------
        public VdlMsg18 Message18
        {
            get
            {
                return msg18;
            }
            set
            {
                // Same track handling as Message1: the previous class B position is queued before
                // msg18 is replaced.
                if (msg18 != null)
                {
                    if (Taltezo.Services.GeoLib.Geog.IsValid(msg18.Position) && tracking)    // If the vessel is tracked the positions
                    {                                                                    // are enqueued for calculating track wake dist. 
                        lock (positions.SyncRoot)
                        {
                            positions.Enqueue(msg18.Position);
                        }
                    }
                }

                this.lastreceived = 18;
                this.msg18 = value;
                UpdateTS();
                UpdatePosTS(); // we need it in AgeOfPositionReport
            }
        }

        //--------------------------------------------
        public VdlMsg19 Message19
        {
            get
            {
                return msg19;
            }
            set
            {
                // The previous msg19 position is queued under the same conditions as for messages
                // 1 and 18.
                if (msg19 != null)
                {
                    if (Taltezo.Services.GeoLib.Geog.IsValid(msg19.Position) && tracking)    // If the vessel is tracked the positions
                    {                                                                    // are enqueued for calculating track wake dist. 
                        lock (positions.SyncRoot)
                        {
                            positions.Enqueue(msg19.Position);
                        }
                    }
                }


                this.msg19 = value;
                this.lastreceived = 19;
                UpdateTS();
            }
        }


        //--------------------------------------------
        public VdlMsg24 Message24
        {
            set
            {
                // Part number 0 goes to msg24a, which is read by Name. Any other part goes to
                // msg24b, which is read by CallSign, CargoAndShip, ReferencePoint and
                // DangerousGoods.
                if (value.MessagePartNumber == 0)
                    msg24a = value;
                else
                    msg24b = value;
                this.lastreceived = 24;
                UpdateTS();
            }
        }

        //--------------------------------------------
        public override bool TimedOut
        {
            get
            {
                // Class A thresholds tighten as speed over ground rises. For example, at 12 knots
                // a message age of 12 exceeds 11, so the target is timed out. With msg5 but no
                // msg1, the limit is 182.
                if (msg1 != null || msg5 != null)
                {
                    if (msg1 != null)
                    {
                        if (msg1.SOG <= 3) return (AgeOfLastMessage > 181);
                        else if (msg1.SOG <= 14) return (AgeOfLastMessage > 11);
                        else if (msg1.SOG <= 23) return (AgeOfLastMessage > 8);
                        else return (AgeOfLastMessage >= 2);
                    }
                    else // no message1 available; use message5 timeout
                        return (AgeOfLastMessage > 182);
                }

                // Class B, or no recognised message at all: the speed comes from msg18, then
                // msg19, and stays 0.0 when neither exists, which selects the 180 threshold.
                double sog = 0.0;

                if (msg18 != null) sog = msg18.SOG;
                else if (msg19 != null) sog = msg19.SOG;
                // For example, at 10 knots an age of 31 exceeds 30 and the target is timed out;
                // from just above 14 knots upward the limit is 5.
                if (sog <= 2.0) return (AgeOfLastMessage > 180);
                else if (sog <= 14.0) return (AgeOfLastMessage > 30);
                else if (sog <= 23.0) return (AgeOfLastMessage > 5);

                // Above 23 kn the same 5 s threshold applies.
                return (AgeOfLastMessage > 5);
            }
        }

        //--------------------------------------------
        public bool LostTarget
        {
            get
            {
                // SatelliteSource, TargetLostTimeout and SatTargetLostTimeout come from the base
                // class; only the threshold differs between the two sources.
                if ( !SatelliteSource )
                    return AgeOfLastMessage > TargetLostTimeout;
                else
                    return AgeOfLastMessage > SatTargetLostTimeout;
            }
        }

        //--------------------------------------------
        public bool Accuracy
        {
            get
            {
                // Only msg1 and msg19 are consulted; a vessel known from msg18 alone reports
                // false.
                if (msg1 != null)
                {
                    if (msg1.Accuracy == AisPositionAccuracy.High) return true;
                    else return false;
                }
                else if (msg19 != null)
                {
                    if (msg19.Accuracy == AisPositionAccuracy.High) return true;
                    else return false;
                }
                return false;
            }
        }

        //--------------------------------------------
        public string MaxStaticDraught
        {
            get
            {
                // Formatted to two decimals, so 7.5 becomes "7.50"; "-" means no msg5 has arrived.
                if (msg5 != null) return msg5.MaxStaticDraught.ToString("0.00");
                else return "-";
            }
        }

        //--------------------------------------------
        public string IMONumber
        {
            get
            {
                // The IMO number from msg5 takes precedence over any value assigned through the
                // setter.
                if (msg5 != null) return msg5.IMONumber.ToString();
                else return imo;
            }
            set
            {
                imo = value;
            }
        }

        //--------------------------------------------
        public bool RAIM
        {
            get
            {
                // Sources in order are msg1, msg19, msg11; the result is false when none of them
                // is present.
                if (msg1 != null) return msg1.RAIM;
                else if (msg19 != null) return msg19.RAIM;
                else if (msg11 != null) return msg11.RAIM;
                else return false;
            }
        }

        //--------------------------------------------
        public AisAntennaReferencePosition ReferencePoint
        {
            get
            {
                // The antenna reference from msg5 or msg24b overrides anything assigned through
                // the setter.
                if (msg5 != null) return msg5.ReferencePoint;
                else if (msg24b != null) return msg24b.ReferencePoint;
                else return refpoint;
            }
            set
            {
                refpoint = value;
            }
        }

        //--------------------------------------------
        public double ROT
        {
            get
            {
                // Converts msg1.ROT from degrees to radians; NaN means no msg1 has been stored.
                if (msg1 != null) return Conversion.Units.DegToRad(msg1.ROT);
                else return Double.NaN;
            }
        }

        //--------------------------------------------
        public sbyte ROTAIS
        {
            get
            {
                // Returns -128 when no msg1 is present, instead of any real rate-of-turn code.
                if (msg1 != null) return msg1.ROTAIS;
                else return -128; // see recom M1371 appendix 1
            }
        }

        //--------------------------------------------
        public bool DTE
        {
            get
            {
                if (msg5 != null) return msg5.DTE;
                else return false;
            }
        }

        //--------------------------------------------
        // Utility for sorting
        public ushort UTCSecond
        {
            get
            {
                // Without msg1 it returns 60, one past the valid 0 to 59 range, so such vessels
                // sort after all others in an ascending sort.
                if (msg1 != null) return msg1.UTCSecond;
                else return 60;
            }
        }

        //--------------------------------------------
        public DateTime Msg11Time
        {
            get
            {
                // DateTime.MinValue means no message 11 has been received.
                if (msg11 != null) return msg11.TimeStamp;
                else return DateTime.MinValue;
            }
        }

        //--------------------------------------------
        public override void AddMessage(AisMessage msg)
        {
            // The base class handles the message first; lastreceived is then overwritten with this
            // message's number, whatever its type.
            base.AddMessage(msg);
            this.lastreceived = msg.MsgNo;

            // test for FI messages contained in msg 6 or 8
            AisMessage.BinaryMessage b = null;
            // Only messages 6 and 8 are unwrapped; for any other message type b stays null and
            // nothing further is stored.
            if (msg is VdlMsg6) b = ((VdlMsg6)(msg)).Message;
            else if (msg is VdlMsg8) b = ((VdlMsg8)msg).Message;
            if (b != null)
            {
                // Each recognised payload type replaces its own field; any other payload type is
                // ignored here.
                if (b is AisMessage.CapabilityReply)
                    capabilities = b as AisMessage.CapabilityReply;
                else if (b is AisMessage.HeightOverKeel)
                    hok = b as AisMessage.HeightOverKeel;
                else if (b is AisMessage.NumberOfPersonsOnBoard)
                    persons = b as AisMessage.NumberOfPersonsOnBoard;
                else if (b is AisMessage.VTSAdviceWaypoints)
                    vtsadvice = b as AisMessage.VTSAdviceWaypoints;
                else if (b is AisMessage.VTSWaypoints)
                    vtswaypoints = b as AisMessage.VTSWaypoints;
                else if (b is AisMessage.VTSTargets)
                    vtstargets = b as AisMessage.VTSTargets;
            }
        }

        //--------------------------------------------
        public AisMessage.CapabilityReply FICapabilities
        {
            get
            {
                return capabilities;
            }
        }

        //--------------------------------------------
        public AisMessage.HeightOverKeel HOK
        {
            get
            {
                return hok;
            }
        }

        //--------------------------------------------
        public AisMessage.NumberOfPersonsOnBoard NumberOfPersonsOnBoard
        {
            get
            {
                return persons;
            }
        }

        //--------------------------------------------
        public AisMessage.VTSAdviceWaypoints VTSAdviceWaypoints
        {
            get
            {
                return vtsadvice;
            }
        }

        //--------------------------------------------
        public AisMessage.VTSTargets VTSTargets
        {
            get
            {
                return vtstargets;
            }
        }

        //--------------------------------------------
        public AisMessage.VTSWaypoints VTSWaypoints
        {
            get
            {
                return vtswaypoints;
            }
        }

        //--------------------------------------------
        public override string ToolTipText
        {
            get
            {
                // Lines are joined with "\r\n" and always begin with the MMSI.
                StringBuilder sb = new StringBuilder();
                sb.Append("MMSI: ");
                sb.Append(MMSI);
                // The name line appears only when msg5 exists, even though Name can also come from
                // msg19 or msg24a.
                if (Message5 != null)
                {
                    sb.Append("\r\nName: ");
                    sb.Append(Name);
                }
                // NavStatus is "" for class B reports, so a vessel known only from message 18 or
                // 19 shows an empty status.
                if (Message1 != null || Message18 != null || Message19 != null)
                {
                    sb.Append("\r\nStatus: ");
                    sb.Append(NavStatus);
                    sb.Append("\r\nCOG: ");
                    sb.Append(COG);
                    sb.Append("  SOG: ");
                    sb.Append(SOG);
                    sb.Append(" ");
                    // SpeedOverGround is converted from knots to metres per second before being
                    // passed to Conversion.Speed.Unit.
                    sb.Append(Conversion.Speed.Unit(Conversion.Units.Knots2mps(this.SpeedOverGround)));
                    sb.Append("  HDG: ");
                    sb.Append(HDG);
                }

                return sb.ToString();
            }
        }

        //--------------------------------------------
        /// <summary>
        /// Returns int of the last received message.
        /// </summary>
        public int LastMessageReceived
        {
            get
            {
                return this.lastreceived;
            }
        }

        //--------------------------------------------
        public bool TrackPositions
        {
            get
            {
                return this.tracking;
            }
            set
            {
                // Turning tracking off empties the queue. Turning it back on starts from an empty
                // track, which fills from the second position report onwards.
                this.tracking = value;
                if (!this.tracking && positions.Count > 0)
                    positions.Clear();
            }
        }

        //--------------------------------------------
        private void UpdatePosTS()
        {
            // Copies the base TimeStamp instead of reading the clock, so the position age matches
            // the time recorded for the message.
            pos_ts = TimeStamp;
        }

        //--------------------------------------------
        public double AgeOfPositionReport
        {
            get
            {
                // The age is measured in seconds against Conversion.GPSTime.UtcNow.
                return (Conversion.GPSTime.UtcNow - pos_ts).TotalSeconds;
            }
        }

        //--------------------------------------------
        public bool DangerousGoods
        {
            get
            {
                // The cargo source order matches CargoAndShip. A code of 0, meaning none found,
                // gives false.
                int cargo = 0;
                if (msg5 != null) cargo = msg5.CargoAndShip;
                else if (msg19 != null) cargo = msg19.CargoAndShip;
                else if (msg24b != null) cargo = msg24b.CargoAndShip;
                if (cargo == 0) return false;
                // The test works on the decimal digits of the code, so a single-digit code returns
                // false at the length check.
                string cs = cargo.ToString();
                if (cs.Length < 2) return false;
                // For example, 71 gives '7' and '1', which returns true. 52 returns false because
                // of its first digit, and 70 returns false because of its second.
                if (cs[0] != '3' && cs[0] != '5' )
                {
                    // last four nod bits are non-zero
                    if (cs[1] == '1' || cs[1] == '2' || cs[1] == '3' || cs[1] == '4' ) return true;
                }
                return false;
            }
        }
    }
}
