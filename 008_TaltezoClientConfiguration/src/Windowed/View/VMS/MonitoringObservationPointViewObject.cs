/*
 * Holds the editable values of one monitoring observation point for the view: the owning
 * monitoring point ID and the point ID are fixed at construction, while the variable, value type
 * and warning and alarm limits can be changed.
 */
using System;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.View.VMS
{
    public class MonitoringObservationPointViewObject : IMonitoringObservationPointViewObject, ICloneable
    {
        private int _parentMonitoringPointId;
        private int _id;
        private ISensorVariable _type;
        private StatisticType _valueType;
        private double _warningValue;
        private double _alarmValue;

        public MonitoringObservationPointViewObject(int parentMonitoringPointId, int id, ISensorVariable type)
        {
            _parentMonitoringPointId = parentMonitoringPointId;
            _id = id;
            _type = type;
            // Without explicit limits the value type is the enum's zero value and both limits
            // start at 0.0.
            _valueType = default(StatisticType);
            _warningValue = 0.0;
            _alarmValue = 0.0;
        }

        public MonitoringObservationPointViewObject(int parentMonitoringPointId, int id, ISensorVariable type, StatisticType valueType, double warningValue, double alarmValue)
        {
            _parentMonitoringPointId = parentMonitoringPointId;
            _id = id;
            _type = type;
            _valueType = valueType;
            _warningValue = warningValue;
            _alarmValue = alarmValue;
        }

        public int ParentMonitoringPointId
        {
            get { return _parentMonitoringPointId; }
        }

        public int ID
        {
            get { return _id; }
        }

        public ISensorVariable Variable
        {
            get { return _type; }
            set { _type = value; }
        }

        public StatisticType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        public double WarningValue
        {
            get { return _warningValue; }
            set { _warningValue = value; }
        }

        public double AlarmValue
        {
            get { return _alarmValue; }
            set { _alarmValue = value; }
        }

        public Object Clone()
        {
            // The copy is a new view object, but Variable refers to the same ISensorVariable
            // instance as the original.
            return new MonitoringObservationPointViewObject(ParentMonitoringPointId, ID, Variable, ValueType, WarningValue, AlarmValue);
        }
    }
}
