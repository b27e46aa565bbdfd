using System.Collections.Generic;
using System.Collections.ObjectModel;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.HmiLib.Models.DataEventArgs;
using System.Xml;
using System;


namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Interface describing a DGNSS target (RP) 
    /// </summary>
    public interface ITarget : IEquatable<ITarget>, ICloneable
    {
        /// <summary>
        /// Name and geometry of the target; ShapeCrc is a 16-bit checksum of the shape.
        /// </summary>
        string Name { get; set; }
        double Length { get; set; }
        double Beam { get; set; }
        Cart ModelOffset { get; set; }
        ushort ShapeCrc { get; set; }


        /// <summary>
        /// Determines whether target is temporary target
        /// </summary>
        bool IsTemporaryTarget { get; }

        /// <summary>
        /// Determines whether target originates from AIS, HMI or Engine
        /// </summary>
        TargetSource Source { get;}

        /// <summary>
        /// Gets target position
        /// </summary>
        Geog Position { get;  }

        /// <summary>
        /// Sets position (geographical) berth reference point)
        /// Note - should in case be supplemented to ECEF
        /// </summary>
        /// <param name="pos">New position</param>
        /// <param name="posTimeTag">Time tag of the new position</param>
        bool SetPosition(Geog pos, double posTimeTag);

        /// <summary>
        /// Removes the current position.
        /// </summary>
        void ClearPosition();

        /// <summary>
        /// Returns the position of the target
        /// </summary>
        /// <returns></returns>
        Geog GetPositionOfPoint();

        /// <summary>
        /// Returns the position of specified point on this target
        /// </summary>
        /// <param name="mp"></param>
        /// <returns></returns>
        Geog GetPositionOfPoint(MonitoringPoint mp);
         
       /// <summary>
        /// Returns the relative position of specified point on this target w/reference to the defined Reference Point
        /// </summary>
        /// <param name="mp"></param>
        /// <returns></returns>
        Geog GetPositionOfPoint(MonitoringPoint mp, MonitoringPoint rp);

        /// <summary>
        /// Speed with validation state; SOG and COG are given separately below.
        /// </summary>
        ValidatedSpeed Speed { get; set; }

        /// <summary>
        /// Gets and sets estimated position error (EPE) geographical berth refernce
        /// point)
        /// </summary>
        double EPE { get; set; }

        /// <summary>
        /// Gets and sets the EPE relative to an independent reference point.
        /// </summary>
        double EPERelative { get; set; }

        /// <summary>
        /// Gets speed over ground [m/s]
        /// </summary>
        double SOG { get; }

        /// <summary>
        /// Gets course over ground [deg]
        /// </summary>
        double COG { get; }

        /// <summary>
        /// Gets and sets rate turn [deg/s]
        /// </summary>
        double ROT { get; set; }

        /// <summary>
        /// Gets predicted distance [m]
        /// </summary>
        double PredictedDistance { get; }

        /// <summary>
        /// Determines whether target position is lost
        /// </summary>
        bool Lost { get; }

        /// <summary>
        /// Identifier used for equality and ordering of targets.
        /// </summary>
        ITargetId ID { get; }

        /// <summary>
        /// Update this target with the newest values from the specified target.
        /// </summary>
        /// <param name="sourceTarget">Target used as input to update this target</param>
        /// <returns> 
        /// True if the target is updated with new information, false if no new
        /// information has been detected </returns>
        bool Update(ITarget sourceTarget);

        /// <summary>
        /// Reset this target
        /// </summary>
        void Reset();

        /// <summary>
        /// Gets the status indicating if the target has timed out
        /// </summary>
        bool HasTimedOut { get; }

        /// <summary>
        /// Gets the time tag of the most recent information 
        /// </summary>
		double TimeTag { get; }

        /// <summary>
        /// Gets the shape of the target as a symbol
        /// </summary>
        Taltezo.UI.Drawing.SymbolShape Shape { get; }

        /// <summary>
        /// Set heading of RP element
        /// </summary>
        /// <param name="hdg">Heading</param>
        /// <param name="sensor_type">
        /// Identifier of heading sensor type
        /// HMI.HMI_HDT_TYPE.HDT_UNDEFINED to use type determined from json, additional identifiers provided
        /// to assist history and replay mode.
        /// </param>
        bool SetHeading(double hdg, NavEngine.AttitudeData.SensorType sensor_type); 

        /// <summary>
        /// Gets and sets heading
        /// </summary>
        double Heading { get; set; }

        /// <summary>
        /// Determines whether target has defined bounds
        /// </summary>
        bool HasBounds { get; }

        /// <summary>
        /// Determines whether or not the alarm circle is enabled (shown/not shown)
        /// </summary>
        bool AlarmCircleEnabled { get; set; }

        /// <summary>
        /// Alarm circle, this should define a list of bounds, which further should define the action to be taken
        /// when the target is breaching the bounds (changing state).
        /// Setting a new alarm circle will fire the property changed event if the new value differs from the current
        /// </summary>
        AlarmCircle AlarmCircle { get; set; }

        /// <summary>
        /// List of monitoring points
        /// </summary>
        ReadOnlyCollection<MonitoringPoint> MonitoringPoints { get; }

        /// <summary>
        /// List of bonded eqipment elements
        /// </summary>
        ReadOnlyCollection<Equipment> Equipment { get; }

        /// <summary>
        /// Add new monitoring point relative berth reference point
        /// </summary>
        /// <returns></returns>
        bool AddMonitoringPoint(MonitoringPoint new_mp);

        /// <summary>
        /// Returns whether the point was removed.
        /// </summary>
        bool RemoveMonitoringPoint(MonitoringPoint rp);

        /// <summary>
        /// Selected monitoring point
        /// Note - given value defines the new 'origine' of the monitoring points
        /// </summary>
        MonitoringPoint SelectedMonitoringPoint { get; set; }

        /// <summary>
        /// Selected reference point
        /// Note - given value defines the new 'origine' of the monitoring points
        /// </summary>
        MonitoringPoint SelectedReferencePoint { get; set; }

        /// <summary>
        /// Clear all monitoring points, also the selected monitoring point should
        /// be de-selected, and related event fired.
        /// </summary>
        void ClearMonitoringPoints();

        #region Event declarations
        /// <summary>
        /// Position changed, either using SetPosition(), or with SetTargetPosition(...)
        /// </summary>
        event EventHandler PositionChanged;
        /// <summary>
        /// HeadingChanged follows heading updates, AlarmCircleChanged a new alarm circle value.
        /// </summary>
        event EventHandler HeadingChanged;
        event EventHandler AlarmCircleChanged; 
        /// <summary>
        /// Selection changes are reported with target arguments, point list changes with monitoring
        /// point arguments.
        /// </summary>
        event EventHandler<TargetEventArgs> SelectedMonitoringPointChanged;
        event EventHandler<TargetEventArgs> SelectedReferencePointChanged;
        event EventHandler<MonitoringPointEventArgs> MonitoringPointAdded;
        event EventHandler<MonitoringPointEventArgs> MonitoringPointChanged;
        event EventHandler<MonitoringPointEventArgs> MonitoringPointRemoved;
        #endregion // Event declarations
        /// <summary>
        /// Writes the target to an XML stream; the overload below builds document nodes instead.
        /// </summary>
        void Save(XmlTextWriter writer);

        /// <summary>
        /// Save this target as serialized XML-document
        /// </summary>
        /// <param name="document">Target document</param>
        /// <param name="parent">Optional parent node</param>
        void Save(XmlDocument document, XmlNode parent);
    }
}
