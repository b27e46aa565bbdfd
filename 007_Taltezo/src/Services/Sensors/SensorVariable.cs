/*
 * Holds the fixed catalogue of motion sensor variables and the class that describes each one.
 * MotionSensorVariables is a lazily created shared registry that builds its entries once, in its
 * constructor, keyed by ushort ids 0 through 19. Id 0 is named after SensorVariableID.Off and has
 * no unit, data type or statistics. The rest are float values in radian- or meter-based units that
 * carry six statistic types. Lookups of an unknown id fall back to the entry keyed by
 * SensorVariableID.Off. SensorVariable is immutable after construction and compares and hashes by
 * Id only.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.Statistics;
using Taltezo.Services.MRU;
using Taltezo.Services.Conversion;

#pragma warning disable 1591

namespace Taltezo.Services.Sensors
{
    #region Sensor Variable Repositories

    internal class MotionSensorVariables
    {
        /// <summary>
        /// Keys equal each variable's own Id, because every Add call passes the same number twice.
        /// </summary>
        private IDictionary<ushort, ISensorVariable> _variables;
        private static MotionSensorVariables _instance;

        protected MotionSensorVariables()
        {
            InitializeVariableCollection();
        }



        /// <summary>
        /// Builds the registry on first access; later calls return the same instance and the same
        /// variable objects.
        /// </summary>
        public static MotionSensorVariables Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new MotionSensorVariables();
                return _instance;
            }
        }

        /// <summary>
        /// Dictionary.Values is a live view of the registry, not a copy.
        /// </summary>
        public ICollection<ISensorVariable> AllVariables
        {
            get { return _variables.Values; }
        }

        /// <summary>
        /// An id with no entry is answered with the entry keyed by the numeric value of
        /// SensorVariableID.Off, so a missing id such as 250 gives that entry rather than its own
        /// variable.
        /// </summary>
        public ISensorVariable GetVariableByID(ushort id)
        {
            if (_variables.ContainsKey(id))
                return _variables[id];
            else
            {
                // off variable is returned
                return _variables[(ushort)(SensorVariableID.Off)];
            }
        }

        private void InitializeVariableCollection()
        {
            // One list instance is shared by every variable below. Each variable wraps it in its
            // own read-only view, so all of them expose the same six types in this order.
            List<StatisticType> statisticTypes = new List<StatisticType>(6);
            statisticTypes.Add(StatisticType.Average);
            statisticTypes.Add(StatisticType.Max);
            statisticTypes.Add(StatisticType.Min);
            statisticTypes.Add(StatisticType.RealTime);
            statisticTypes.Add(StatisticType.RMS);
            statisticTypes.Add(StatisticType.StandardDeviation);

            // 18 is only an initial capacity; the dictionary grows as needed for the 20 entries
            // added below.
            _variables = new Dictionary<ushort, ISensorVariable>(18);

            // This entry gets null statistics, so its StatisticTypes stays null. Names come from
            // the enum's ToString, so each Name is the enum member name, for example "Roll".
            _variables.Add(0, new SensorVariable(0, SensorVariableID.Off.ToString(), SensorUnits.None, DataType.FNONE, MonitoringPoints.None, "No value", null));

            _variables.Add(1, new SensorVariable(1, SensorVariableID.Roll.ToString(), SensorUnits.Radian, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(2, new SensorVariable(2, SensorVariableID.Pitch.ToString(), SensorUnits.Radian, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(3, new SensorVariable(3, SensorVariableID.AngVelRoll.ToString(), SensorUnits.RadianPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(4, new SensorVariable(4, SensorVariableID.AngVelPitch.ToString(), SensorUnits.RadianPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(5, new SensorVariable(5, SensorVariableID.AngVelYaw.ToString(), SensorUnits.RadianPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(6, new SensorVariable(6, SensorVariableID.AngAccRoll.ToString(), SensorUnits.RadianPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(7, new SensorVariable(7, SensorVariableID.AngAccPitch.ToString(), SensorUnits.RadianPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(8, new SensorVariable(8, SensorVariableID.AngAccYaw.ToString(), SensorUnits.RadianPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(9, new SensorVariable(9, SensorVariableID.SurgeAcc.ToString(), SensorUnits.MeterPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(10, new SensorVariable(10, SensorVariableID.SwayAcc.ToString(), SensorUnits.MeterPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(11, new SensorVariable(11, SensorVariableID.HeaveAcc.ToString(), SensorUnits.MeterPerSecondSquared, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(12, new SensorVariable(12, SensorVariableID.SurgeVel.ToString(), SensorUnits.MeterPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(13, new SensorVariable(13, SensorVariableID.SwayVel.ToString(), SensorUnits.MeterPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(14, new SensorVariable(14, SensorVariableID.HeaveVel.ToString(), SensorUnits.MeterPerSecond, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(15, new SensorVariable(15, SensorVariableID.SurgePos.ToString(), SensorUnits.Meter, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(16, new SensorVariable(16, SensorVariableID.SwayPos.ToString(), SensorUnits.Meter, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(17, new SensorVariable(17, SensorVariableID.HeavePos.ToString(), SensorUnits.Meter, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            // Inclination angle and direction have their own ids here, but
            // SensorVariableMapper.GetVariableType maps both back to the Roll type.
            _variables.Add(18, new SensorVariable(18, SensorVariableID.InclAng.ToString(), SensorUnits.Radian, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
            _variables.Add(19, new SensorVariable(19, SensorVariableID.InclDir.ToString(), SensorUnits.Radian, DataType.FFLOAT, MonitoringPoints.None, string.Empty, statisticTypes));
        }
    }

    #endregion

    /// <summary>
    /// Implementation of the ISensorVariable interface.
    /// </summary>
    internal class SensorVariable : ISensorVariable, IEquatable<ISensorVariable>
    {
        /// <summary>
        /// When statisticsTypes is null, StatisticTypes keeps its default of null rather than
        /// becoming an empty collection.
        /// </summary>
        public SensorVariable(ushort id, string name, SensorUnits unit, DataType type, MonitoringPoints mp, string description, List<StatisticType> statisticsTypes)
        {
            this.Id = id;
            this.Name = name;
            this.DefaultUnit = unit;
            this.DataType = type;
            this.MonitoringPoint = mp;
            this.Description = description;

            if (statisticsTypes != null)
                this.StatisticTypes = statisticsTypes.AsReadOnly();
                    }

        #region ISensorVariable Members
        public System.Collections.ObjectModel.ReadOnlyCollection<StatisticType> StatisticTypes
        {
            get;
            private set;
        }

        public SensorUnits DefaultUnit
        {
            get;
            private set;
        }

        public DataType DataType
        {
            get;
            private set;
        }
        public MonitoringPoints MonitoringPoint
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }
        /// <summary>
        /// Computed on each read from DefaultUnit through Mru5pLookup, not stored.
        /// </summary>
        public string UnitText
        {
            get
            {
                return Mru5pLookup.GetUnitText(this.DefaultUnit);
            }
        }

        public ushort Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }
        #endregion
        #region IEquatable<ISensorVariable> Members

        /// <summary>
        /// Equality against any ISensorVariable uses Id alone, so two variables with the same Id
        /// but different names compare equal.
        /// </summary>
        public bool Equals(ISensorVariable other)
        {
            return this.Id.Equals(other.Id);
        }


        #endregion

        #region Overrides

        /// <summary>
        /// This overload accepts only SensorVariable instances; another ISensorVariable
        /// implementation with the same Id compares unequal here.
        /// </summary>
        public override bool Equals(object obj)
        {
            SensorVariable var = obj as SensorVariable;
            if (var != null)
            {
                return this.Id.Equals(var.Id);
            }

            return false;
        }

        /// <summary>
        /// Hashes by Id, in line with both Equals overloads, so equal variables share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name;
        }
        #endregion
    }


}

#pragma warning restore 1591
