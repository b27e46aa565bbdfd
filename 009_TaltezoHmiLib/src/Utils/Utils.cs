using System;
using System.Collections.Generic;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Nmea;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Utils
{

    #region Rov data handling

    /// <summary>
    /// A data handler that retrieves and parses Rov data from an underlying rov data source.
    /// </summary>
    public class RovDataHandler
    {
        #region Private declarations and initialization

        /// <summary>
        /// Internal storage of the rov vessels registered with the RovDatAhandler.
        /// </summary>
        private readonly Dictionary<string, RovVessel> _vesselDictionary;
        /// <summary>
        /// Cached handler for the NMEA sentence arrived event.
        /// </summary>
        /// <remarks>
        /// Since the handler is cached, it is possible to unhook the delegate from the underlying object.
        /// This in turn makes memory management easier, as otherwise the underlying object may keep a 
        /// reference to the RovDataHandler, thus removing the chance of claiming back memory for the latter
        /// as long as the underlying object is alive.
        /// </remarks>
        private Taltezo.Services.Nmea.NmeaSentenceEventHandler _dataHandler;
        /// <summary>
        /// Cached handler for the connection state changed event.
        /// </summary>
        /// <remarks>
        /// Since the handler is cached, it is possible to unhook the delegate from the underlying object.
        /// This in turn makes memory management easier, as otherwise the underlying object may keep a 
        /// reference to the RovDataHandler, thus removing the chance of claiming back memory for the latter
        /// as long as the underlying object is alive.
        /// </remarks>
        private EventHandler _connectionStateChangedHandler;

        /// <summary>
        /// Replaced only through DataSource, which moves the cached handlers from the old source to
        /// the new one.
        /// </summary>
        private IRovDataSource _dataSource;

        /// <summary>
        /// Initializes a new RovDataHandler instance.
        /// </summary>
        public RovDataHandler()
        {
            _vesselDictionary = new Dictionary<string, RovVessel>();
            // NaN means "not set". Vessels created while these are NaN keep their own defaults of
            // 10 and 60 seconds.
            TimeOut = double.NaN;
            DeleteTimeOut = double.NaN;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the data source used by the RovDataHandler
        /// to retrieve rov data.
        /// </summary>
        public IRovDataSource DataSource
        {
            get { return _dataSource; }
            // Handlers are removed from the old source before the field is overwritten; otherwise
            // that source would keep feeding this handler. Assigning the same source again unhooks
            // and rehooks it, so it is never subscribed twice. Assigning null only detaches.
            set
            {
                // Cleanup old data source, if any.
                if (_dataSource != null)
                {
                    if (_dataHandler != null)
                        _dataSource.NmeaSentenceArrived -= _dataHandler;
                    if (_connectionStateChangedHandler != null)
                        _dataSource.ConnectionStateChanged -= _connectionStateChangedHandler;
                }
                // Store the new data source.
                _dataSource = value;
                // Prepare the new data source.
                if (_dataSource != null)
                {
                    // The delegates are created once and reused, so the instance removed later is
                    // the same one that was added.
                    if (_dataHandler == null)
                        _dataHandler = new NmeaSentenceEventHandler(OnDataArrived);
                    _dataSource.NmeaSentenceArrived += _dataHandler;
                    if (_connectionStateChangedHandler == null)
                        _connectionStateChangedHandler = new EventHandler(OnConnectionStateChanged);
                    _dataSource.ConnectionStateChanged += _connectionStateChangedHandler;
                }
            }
        }

        /// <summary>
        /// Gets the rov vessels currently registered with this RovDataHandler.
        /// </summary>
        public ICollection<RovVessel> RovVessels { get { return _vesselDictionary.Values; } }

        /// <summary>
        /// Gets the RovDataAvailable flag indicating whether we have received any sentences that 
        /// may be identified as rov sentences in any given interval or any arbitrary instant.
        /// </summary>
        /// <remarks>
        /// This flag is set to true when a sentence containing some signs of being a valid Rov sentence
        /// has been retrieved from the data source.
        /// Note that this does not ensure that the RovVessels 
        /// collection actually contains one or more rov vessels.
        /// </remarks>
        public bool RovDataAvailable
        {
            get;
            // Set once any recognised message arrives, whatever its Status. This class never sets
            // it back to false.
            protected set;
        }

        /// <summary>
        /// Gets or sets the timeout value for the rov vessels being updated.
        /// </summary>
        public double TimeOut { get; set; }

        /// <summary>
        /// Gets or sets the timeout value for the rov vessels being deleted from the update collection.
        /// </summary>
        public double DeleteTimeOut { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Callback method invoked to retrieve data from its underlying data source.
        /// Prorcess the retrieved data, and takes whatever action necessary to ensure a consistent
        /// set of RovVessel instances retrieved by the RovVessels property.
        /// </summary>
        /// <param name="source">The source of the data, i. e. the underlying data source.</param>
        /// <param name="args">Contains the data structure being retrieved.</param>
        private void OnDataArrived(object source, NmeaSentenceEventArgs args)
        {
            RetrieveRovDataFromNmeaSentence(args.Sentence);
        }

        /// <summary>
        /// A recognised message with Status false still marks data as available, but it creates or
        /// updates no vessel. Keys are VehicleCode exactly as received and are compared with the
        /// default, case-sensitive comparer.
        /// </summary>
        private void RetrieveRovDataFromNmeaSentence(NmeaSentence sentence)
        {
            RovMessage message = RovMessage.FromNmeaSentence(sentence);
            if (message != null)
            {
                // Update the RovVessel for this transducer
                if (message.Status)
                {
                    WriteRovVessel vessel = null;
                    if (_vesselDictionary.ContainsKey(message.VehicleCode))
                    {
                        // Only this class adds entries, and always as WriteRovVessel, so the cast
                        // returns the stored instance.
                        vessel = _vesselDictionary[message.VehicleCode] as WriteRovVessel;
                    }
                    else
                    {
                        // TimeOut and DeleteTimeOut are read only here, when the vessel is
                        // created. Changing them later does not affect vessels that already exist.
                        vessel = new WriteRovVessel(message.VehicleCode, TimeOut, DeleteTimeOut);
                        _vesselDictionary.Add(vessel.VehicleCode, vessel);
                    }
                    vessel.Update(message);
                }
                RovDataAvailable = true;
            }
        }

        /// <summary>
        /// Clears the vessel dictionary when the connection state has changed, as a reset
        /// to make sure that we are not dealing with old rov transponders that have been 
        /// removed from the configuration.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void OnConnectionStateChanged(object source, EventArgs args)
        {
            // Runs on every connect, disconnect and status event the adapter forwards. Because
            // RovVessels exposes the live value collection, callers see it empty at once.
            _vesselDictionary.Clear();
        }

        #endregion

        #region Private Class WriteRovVessel

        /// <summary>
        /// Subclasses the RovVessel, adding methods for updating its public properties.
        /// </summary>
        private sealed class WriteRovVessel : RovVessel
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the WriteRovVessel class. Only the
            /// RovDataHandler is supposed to create rov vessel objects.
            /// </summary>
            /// <param name="transponderCode">The initial identification code for this 
            /// rov vessel.</param>
            public WriteRovVessel(string transponderCode)
            {
                // This constructor keeps RovVessel's default time-outs of 10 and 60 seconds.
                VehicleCode = transponderCode;
            }

            /// <summary>
            /// A NaN time-out falls back to the RovVessel default.
            /// </summary>
            public WriteRovVessel(string transponderCode, double timeOut, double deleteTimeOut)
                : base(timeOut, deleteTimeOut)
            {
                VehicleCode = transponderCode;
            }
            #endregion

            #region Public Methods

            /// <summary>
            /// Each message kind sets only its own fields. An SNS message updates attitude and
            /// heave but not TimeTag, so on its own it does not reset the age. Angles arrive in
            /// degrees and are stored in radians; for example, 90 degrees becomes about 1.5708.
            /// </summary>
            public void Update(RovMessage message)
            {
                if (message != null)
                {
                    if (message is AposRovPositionMessage)
                    {
                        AposRovPositionMessage positionMsg = message as AposRovPositionMessage;
                        Source = positionMsg.Source;
                        VehicleCode = positionMsg.VehicleCode;
                        IsPositionRelative = positionMsg.PositionIsRelative;
                        TimeTag = positionMsg.SystemTimeStamp;
                        Position = positionMsg.Position;
                    }
                    else if (message is RovSnsMessage)
                    {
                        RovSnsMessage sns = message as RovSnsMessage;
                        Roll = Units.NormalizeRollPitch(Units.DegToRad(sns.Roll));
                        Pitch = Units.NormalizeRollPitch(Units.DegToRad(sns.Pitch));
                        Heave = sns.Heave;
                        Heading = Units.NormalizeHeading(Units.DegToRad(sns.Heading));

                    }
                    else if (message is SonardyneMessage)
                    {
                        SonardyneMessage sonardyneMsg = message as SonardyneMessage;
                        Source = sonardyneMsg.Source;
                        VehicleCode = sonardyneMsg.VehicleCode;
                        VehicleType = sonardyneMsg.Type;
                        // Sonardyne positions are always treated as relative. Heave is reset to
                        // NaN so that a value from an earlier SNS message does not remain.
                        IsPositionRelative = true;
                        TimeTag = sonardyneMsg.SystemTimeStamp;
                        Position = sonardyneMsg.Position;
                        Heading = Units.NormalizeHeading(Units.DegToRad(sonardyneMsg.Heading));
                        Pitch = Units.NormalizeRollPitch(Units.DegToRad(sonardyneMsg.Pitch));
                        Roll = Units.NormalizeRollPitch(Units.DegToRad(sonardyneMsg.Roll));
                        Heave = double.NaN;
                        Velocity = sonardyneMsg.Velocity;
                    }
                }
                else
                {
                    // A null message sets TimeTag to MinValue. The age then counts from year 1, so
                    // HasTimedOut and ValidForRemoval both report true.
                    TimeTag = DateTime.MinValue;
                }
            }
            #endregion
        }
        #endregion

    }

    /// <summary>
    /// Represents a rov vessel instance, where the specific attributes for that vessel are
    /// available from the public properties. The values of those attributes are updated in this
    /// instance as new data arrive from the underlying rov vessel data source.
    /// </summary>
    public class RovVessel
    {

        #region Public Properties
        /// <summary>
        /// Gets whether the Position property is absolute or relative to
        /// some other geodetic position.
        /// </summary>
        public bool IsPositionRelative { get; protected set; }

        /// <summary>
        /// Gets the transponder source for this rov vessel.
        /// </summary>
        public RovTransducerSource Source { get; protected set; }

        /// <summary>
        /// Gets the transponder data for this vessel.
        /// </summary>
        public string VehicleCode { get; protected set; }

        /// <summary>
        /// Gets the Type property value for this transducer.
        /// </summary>
        public RovVesselType VehicleType { get; protected set; }

        /// <summary>
        /// Gets the local clock time when this instance was updated with the last
        /// valid rov message.
        /// </summary>
        public DateTime TimeTag { get; protected set; }

        /// <summary>
        /// Gets whether the transducer should be considered a timed out, i.e whether
        /// no messages have arrived from this transducer in a time longer than the
        /// specified time out value.
        /// </summary>
        public bool HasTimedOut
        {
            get
            {
                // Strictly greater, so at exactly the time-out the vessel still counts as current.
                // A vessel never updated has TimeTag at its default and reports timed out.
                return AgeOfLastUpdate > _timeOut;
            }
        }

        /// <summary>
        /// Gets whether the transducer should be considered a timed out and 
        /// valid for removal, i.e whether no messages have arrived from this 
        /// transducer in a time longer than the specified delete time out value.
        /// </summary>
        public bool ValidForRemoval
        {
            get
            {
                return AgeOfLastUpdate > _deleteTimeOut;
            }
        }


        /// <summary>
        /// Seconds since the last update, using the same GPSTime clock that stamps the messages.
        /// Example: last update 12:00:00 and now 12:00:15 gives 15, which is past the 10-second
        /// time-out but not the 60-second delete time-out.
        /// </summary>
        public double AgeOfLastUpdate
        {
            get { return (GPSTime.UtcNow - TimeTag).TotalSeconds; }
        }

        /// <summary>
        /// Gets the position component of the transponder's latest known reported
        /// position.
        /// </summary>
        public Cart Position { get; protected set; }

        /// <summary>
        /// Gets the Roll (rotation component about the x axis) of the latest reported
        /// position.
        /// </summary>
        /// <remarks>
        /// This is always in radians, and always specifying a measure normalized to 
        /// the interval [-PI, PI).
        /// </remarks>
        public double Roll { get; protected set; }

        /// <summary>
        /// Gets the Pitch (rotation component about the y axis) of the latest 
        /// reported position.
        /// </summary>
        /// <remarks>
        /// This is always in radians, and always specifying a measure normalized to 
        /// the interval [-PI, PI).
        /// </remarks>
        public double Pitch { get; protected set; }

        /// <summary>
        /// Gets the heave component for this vessel.
        /// </summary>
        public double Heave { get; protected set; }

        /// <summary>
        /// Gets the heading (Rotation component about the z axis) of the latest 
        /// reported position for this transducer.
        /// </summary>
        /// <remarks>
        /// This is always in radians, and always specifying a compass measure in the
        /// interval [0, 2PI).
        /// </remarks>
        public double Heading { get; protected set; }

        /// <summary>
        /// Only Sonardyne messages set this. Until one arrives it stays 0, not NaN like the
        /// attitude values.
        /// </summary>
        public double Velocity { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the RovVessel class. 
        /// Protected constructor in order to let only adequate subclasses to
        /// create instances of this class.
        /// </summary>
        protected RovVessel()
        {
            // NaN marks attitude that has not been received, so it is not mistaken for a real
            // zero.
            VehicleType = RovVesselType.Unknown;
            Position = Cart.Empty;
            Roll = Double.NaN;
            Pitch = Double.NaN;
            Heave = Double.NaN;
            Heading = Double.NaN;
        }

        protected RovVessel(double timeOut, double deleteTimeOut)
            :this()
        {
            // Field initialisers run before this body, so skipping the assignment leaves the
            // default in place.
            if (!double.IsNaN(timeOut))
                _timeOut = timeOut;
            if (!double.IsNaN(deleteTimeOut))
                _deleteTimeOut = deleteTimeOut;
        }


        /// <summary>
        /// Default in seconds, used when NaN is passed or the one-argument WriteRovVessel
        /// constructor is used.
        /// </summary>
        private readonly double _timeOut = 10;  // secs

        private readonly double _deleteTimeOut = 60;  // secs
        #endregion
 }
    #endregion
}
