/*
 * Holds the state of one displayed target and raises change events when its position, heading,
 * alarm circle, selections or monitoring points change. The position and heading setters return
 * false and stay silent when the value is unchanged, but every position call still stores the time
 * tag. A point's geographic position comes from its offset to the selected reference point: the
 * offset is turned by the heading and divided by WGS84 radii of curvature. Update takes over a
 * matching target's state through the virtual CopyFrom, and both Save overloads write the same
 * attribute list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Taltezo.HmiLib.Models.DataEventArgs;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// A vessel or object shown to the operator (own vessel, AIS, ROV, Seatrack or user-placed
    /// target): position with its time tag (GPS seconds), heading (radians), speed, dimensions,
    /// monitoring points and equipment. Points are placed from the selected reference point.
    /// </summary>
    public abstract class Target : ITarget
    {
        // WGS84 semi-major axis (m) and first eccentricity squared.
        private const double SEMI_MAJOR_AXIS = 6378137.0;
        private const double ECCENTRICITY2 = 0.00669437999014;

        /// <summary>
        /// Outside code sees these lists only as read-only views, so adding and removing go through
        /// the methods that raise events and keep the selections consistent.
        /// </summary>
        private readonly List<MonitoringPoint> _monitoringPoints = new List<MonitoringPoint>();
        private readonly List<Equipment> _equipment = new List<Equipment>();
        private MonitoringPoint _selectedMonitoringPoint;
        private MonitoringPoint _selectedReferencePoint;
        private AlarmCircle _alarmCircle;
        /// <summary>
        /// Every assignment builds a new Geog, so the field is never null. Validity is judged with
        /// Geog.IsValid instead.
        /// </summary>
        private Geog _position = new Geog();
        /// <summary>
        /// NaN means no heading; GetPositionOfPoint then turns offsets as if the heading were 0.
        /// </summary>
        private double _heading = double.NaN;

        public event EventHandler PositionChanged;
        public event EventHandler HeadingChanged;
        public event EventHandler AlarmCircleChanged;
        public event EventHandler TargetDimensionsUpdated;
        public event EventHandler<TargetEventArgs> SelectedMonitoringPointChanged;
        public event EventHandler<TargetEventArgs> SelectedReferencePointChanged;
        public event EventHandler<MonitoringPointEventArgs> MonitoringPointAdded;
        public event EventHandler<MonitoringPointEventArgs> MonitoringPointChanged;
        public event EventHandler<MonitoringPointEventArgs> MonitoringPointRemoved;

        /// <summary>
        /// Unknown measurements start as NaN and the dimensions at 0. Until data arrives, HasBounds
        /// is therefore false and PredictedDistance is NaN.
        /// </summary>
        protected Target(ITargetId id, TargetSource source)
        {
            ID = id;
            Source = source;
            Name = string.Empty;
            ModelOffset = new Cart();
            Speed = new ValidatedSpeed(double.NaN, double.NaN);
            EPE = double.NaN;
            EPERelative = double.NaN;
            ROT = double.NaN;
            Roll = double.NaN;
            Pitch = double.NaN;
            TimeTag = double.NaN;
            Shape = SymbolShape.Ship;
        }

        public abstract object Clone();

        public ITargetId ID { get; private set; }
        public TargetSource Source { get; private set; }
        public string Name { get; set; }
        public double Length { get; set; }
        public double Beam { get; set; }
        public double Height { get; set; }
        public double Roll { get; set; }
        public double Pitch { get; set; }
        public Cart ModelOffset { get; set; }
        public ushort ShapeCrc { get; set; }
        public virtual bool IsTemporaryTarget { get { return false; } }
        public SymbolShape Shape { get; protected set; }
        public ValidatedSpeed Speed { get; set; }
        public double EPE { get; set; }
        public double EPERelative { get; set; }
        public double ROT { get; set; }
        public double TimeTag { get; private set; }
        public bool HasTimedOut { get; protected set; }
        public bool AlarmCircleEnabled { get; set; }

        public double SOG { get { return Speed != null ? Speed.SOG : double.NaN; } }
        public double COG { get { return Speed != null ? Speed.COG : double.NaN; } }

        /// <summary>
        /// Distance (m) moved at SOG since the last position; NaN without speed or time tag.
        /// </summary>
        public double PredictedDistance
        {
            // NaN whenever SOG or TimeTag is NaN, since NaN carries through the product. For
            // example, SOG 5 and a fix 4 s old give 20.
            get { return SOG * (GPSTime.DateTimeToGpsTime(GPSTime.UtcNow) - TimeTag); }
        }

        /// <summary>
        /// The target has no valid position or has timed out.
        /// </summary>
        public bool Lost
        {
            get { return HasTimedOut || !Geog.IsValid(_position); }
        }

        public bool HasBounds
        {
            get { return Length > 0 && Beam > 0; }
        }

        public Geog Position
        {
            get { return _position; }
        }

        public bool SetPosition(Geog pos, double posTimeTag)
        {
            TimeTag = posTimeTag;
            // The time tag is stored before this check. A repeated identical fix, or a null pos,
            // therefore still refreshes TimeTag (and so PredictedDistance) without raising
            // PositionChanged.
            if (pos == null || (pos.Latitude == _position.Latitude && pos.Longitude == _position.Longitude && pos.Altitude == _position.Altitude))
                return false;
            _position = new Geog(pos);
            OnEvent(PositionChanged);
            return true;
        }

        public void ClearPosition()
        {
            // Unlike SetPosition, this raises PositionChanged every time, even when the position
            // was already cleared.
            _position = new Geog();
            TimeTag = double.NaN;
            OnEvent(PositionChanged);
        }

        public double Heading
        {
            get { return _heading; }
            // Assigning the property goes through the same change check and event as SetHeading.
            set { SetHeading(value, AttitudeData.SensorType.Gyro); }
        }

        public bool SetHeading(double hdg, AttitudeData.SensorType sensor_type)
        {
            // double.Equals treats NaN as equal to NaN, unlike ==. Setting NaN over NaN therefore
            // returns false and raises nothing.
            if (hdg.Equals(_heading))
                return false;
            _heading = hdg;
            OnEvent(HeadingChanged);
            return true;
        }

        public AlarmCircle AlarmCircle
        {
            get { return _alarmCircle; }
            set
            {
                // There is no change check: every assignment raises AlarmCircleChanged, even when
                // it is the same instance.
                _alarmCircle = value;
                OnEvent(AlarmCircleChanged);
            }
        }

        public ReadOnlyCollection<MonitoringPoint> MonitoringPoints
        {
            get { return _monitoringPoints.AsReadOnly(); }
        }

        public ReadOnlyCollection<Equipment> Equipment
        {
            get { return _equipment.AsReadOnly(); }
        }

        public bool AddMonitoringPoint(MonitoringPoint new_mp)
        {
            // Null, and any point the list already contains, is rejected with false and no event.
            if (new_mp == null || _monitoringPoints.Contains(new_mp))
                return false;
            _monitoringPoints.Add(new_mp);
            if (MonitoringPointAdded != null)
                MonitoringPointAdded(this, new MonitoringPointEventArgs(new_mp, this));
            return true;
        }

        public bool RemoveMonitoringPoint(MonitoringPoint rp)
        {
            // Any selection pointing at the removed point is cleared through its setter before the
            // removal event. Listeners therefore see the selection-changed event first.
            if (!_monitoringPoints.Remove(rp))
                return false;
            if (ReferenceEquals(_selectedMonitoringPoint, rp))
                SelectedMonitoringPoint = null;
            if (ReferenceEquals(_selectedReferencePoint, rp))
                SelectedReferencePoint = null;
            if (MonitoringPointRemoved != null)
                MonitoringPointRemoved(this, new MonitoringPointEventArgs(rp, this));
            return true;
        }

        public void ClearMonitoringPoints()
        {
            // Loops over a copy because RemoveMonitoringPoint changes the list, and changing a
            // List during its own foreach throws.
            foreach (MonitoringPoint mp in new List<MonitoringPoint>(_monitoringPoints))
                RemoveMonitoringPoint(mp);
        }

        public MonitoringPoint SelectedMonitoringPoint
        {
            get { return _selectedMonitoringPoint; }
            set
            {
                // Compared by reference, so assigning the same instance raises nothing; null
                // clears the selection.
                if (!ReferenceEquals(_selectedMonitoringPoint, value))
                {
                    _selectedMonitoringPoint = value;
                    if (SelectedMonitoringPointChanged != null)
                        SelectedMonitoringPointChanged(this, new TargetEventArgs(this));
                }
            }
        }

        public MonitoringPoint SelectedReferencePoint
        {
            get { return _selectedReferencePoint; }
            set
            {
                if (!ReferenceEquals(_selectedReferencePoint, value))
                {
                    _selectedReferencePoint = value;
                    if (SelectedReferencePointChanged != null)
                        SelectedReferencePointChanged(this, new TargetEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Position of the selected monitoring point.
        /// </summary>
        public Geog GetPositionOfPoint()
        {
            return GetPositionOfPoint(_selectedMonitoringPoint);
        }

        public Geog GetPositionOfPoint(MonitoringPoint mp)
        {
            // Uses the selected reference point, which may be null. In that case offsets are
            // measured from the vessel frame's origin.
            return GetPositionOfPoint(mp, _selectedReferencePoint);
        }

        /// <summary>
        /// The position is that of the reference point rp; the point mp lies its offset from rp
        /// (forward, starboard, down), turned by the heading. Without a point the position itself.
        /// </summary>
        public Geog GetPositionOfPoint(MonitoringPoint mp, MonitoringPoint rp)
        {
            // Without a valid own position there is nothing to offset from, so an empty Geog is
            // returned.
            if (!Geog.IsValid(_position))
                return new Geog();
            if (mp == null)
                return new Geog(_position);
            // With no reference point, the point's location is measured from the frame's origin
            // (Cart.Zero).
            Cart reference = rp != null ? rp.Location : Cart.Zero;
            double forward = mp.Location.X - reference.X;
            double starboard = mp.Location.Y - reference.Y;
            double down = mp.Location.Z - reference.Z;
            double heading = double.IsNaN(_heading) ? 0 : _heading;
            // Turns the vessel-frame offset by the heading, measured in radians clockwise from
            // north. With heading π/2, 10 m forward and 0 starboard, the result is north ≈ 0 and
            // east 10.
            double north = forward * Math.Cos(heading) - starboard * Math.Sin(heading);
            double east = forward * Math.Sin(heading) + starboard * Math.Cos(heading);
            // Radii of curvature in the meridian and the prime vertical at the position.
            double w = 1 - ECCENTRICITY2 * Math.Pow(Math.Sin(_position.Latitude), 2);
            double meridian = SEMI_MAJOR_AXIS * (1 - ECCENTRICITY2) / Math.Pow(w, 1.5);
            double primeVertical = SEMI_MAJOR_AXIS / Math.Sqrt(w);
            // Converts metres to radians of latitude and longitude. At latitude 0, w is 1 and the
            // meridian radius is about 6335439 m, so 10 m north adds about 1.58e-6 rad. Longitude
            // also divides by cos(latitude). Altitude drops by down, because Z points downward.
            return new Geog(_position.Latitude + north / meridian,
                            _position.Longitude + east / (primeVertical * Math.Cos(_position.Latitude)),
                            _position.Altitude - down);
        }

        public bool Update(ITarget sourceTarget)
        {
            Target source = sourceTarget as Target;
            // Only a Target with the same ID is taken over. Any other ITarget, or a different ID,
            // returns false and changes nothing.
            if (source == null || !Equals(source))
                return false;
            CopyFrom(source);
            return true;
        }

        public virtual void Reset()
        {
            // ClearPosition raises PositionChanged, but the heading is reset directly on the
            // field, so HeadingChanged is not raised. Name, dimensions and monitoring points are
            // kept.
            ClearPosition();
            _heading = double.NaN;
            Speed = new ValidatedSpeed(double.NaN, double.NaN);
            EPE = double.NaN;
            EPERelative = double.NaN;
            ROT = double.NaN;
            HasTimedOut = false;
        }

        /// <summary>
        /// Takes over every value of the source but its ID and source kind.
        /// </summary>
        protected virtual void CopyFrom(Target source)
        {
            // No events are raised. ModelOffset and the position are rebuilt from the source's
            // values. Speed and the alarm circle are assigned directly, the point and equipment
            // lists are refilled with the source's entries, and the selections are taken over as
            // they are.
            Name = source.Name;
            Length = source.Length;
            Beam = source.Beam;
            Height = source.Height;
            Roll = source.Roll;
            Pitch = source.Pitch;
            ModelOffset = source.ModelOffset != null ? new Cart(source.ModelOffset) : null;
            ShapeCrc = source.ShapeCrc;
            Shape = source.Shape;
            _position = new Geog(source._position);
            TimeTag = source.TimeTag;
            _heading = source._heading;
            Speed = source.Speed;
            EPE = source.EPE;
            EPERelative = source.EPERelative;
            ROT = source.ROT;
            HasTimedOut = source.HasTimedOut;
            AlarmCircleEnabled = source.AlarmCircleEnabled;
            _alarmCircle = source._alarmCircle;
            _monitoringPoints.Clear();
            _monitoringPoints.AddRange(source._monitoringPoints);
            _equipment.Clear();
            _equipment.AddRange(source._equipment);
            _selectedMonitoringPoint = source._selectedMonitoringPoint;
            _selectedReferencePoint = source._selectedReferencePoint;
        }

        /// <summary>
        /// Lets derived classes raise TargetDimensionsUpdated; nothing in this class calls it.
        /// </summary>
        protected void OnTargetDimensionsUpdated(EventArgs e)
        {
            if (TargetDimensionsUpdated != null)
                TargetDimensionsUpdated(this, e);
        }

        public bool Equals(ITarget other)
        {
            // Identity is the ID alone, and Update relies on this to match targets. A target
            // without an ID equals nothing.
            return other != null && ID != null && ID.Equals(other.ID);
        }

        public void Save(XmlTextWriter writer)
        {
            // Writes one empty Target element carrying the pairs from Attributes; the XmlDocument
            // overload below produces the same attributes.
            writer.WriteStartElement("Target");
            foreach (KeyValuePair<string, string> attribute in Attributes())
                writer.WriteAttributeString(attribute.Key, attribute.Value);
            writer.WriteEndElement();
        }

        public void Save(XmlDocument document, XmlNode parent)
        {
            XmlElement element = document.CreateElement("Target");
            foreach (KeyValuePair<string, string> attribute in Attributes())
                element.SetAttribute(attribute.Key, attribute.Value);
            parent.AppendChild(element);
        }

        private IEnumerable<KeyValuePair<string, string>> Attributes()
        {
            // A missing ID or name is written as an empty string. Numbers go through ENFormat with
            // the "R" format. Heading, speed, altitude and height are not among the attributes.
            yield return new KeyValuePair<string, string>("Id", ID != null ? ID.Id.ToString(ENFormat.FrameworkCulture) : string.Empty);
            yield return new KeyValuePair<string, string>("Source", Source.ToString());
            yield return new KeyValuePair<string, string>("Name", Name ?? string.Empty);
            yield return new KeyValuePair<string, string>("Latitude", ENFormat.DoubleToString(_position.Latitude, "R"));
            yield return new KeyValuePair<string, string>("Longitude", ENFormat.DoubleToString(_position.Longitude, "R"));
            yield return new KeyValuePair<string, string>("Length", ENFormat.DoubleToString(Length, "R"));
            yield return new KeyValuePair<string, string>("Beam", ENFormat.DoubleToString(Beam, "R"));
        }

        private void OnEvent(EventHandler handler)
        {
            // Skips the call when no handler is attached.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
