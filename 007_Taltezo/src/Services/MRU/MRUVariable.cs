/*
 * Describes one MRU5 variable as a sensor variable: its numeric id and its name both come from a
 * single MRU5Variables enum value, and the unit text, data type and description are fixed at
 * construction. Equality and hashing look only at the id, so two instances built from the same
 * enum value compare equal even when their units or descriptions differ. Several sensor-interface
 * members return constant defaults: no default unit, no monitoring point and empty unit text.
 */
using System;
using Taltezo.Services.Sensors;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.MRU
{
    public class MRUVariable : IMruVariable, ISensorVariable, IEquatable<ISensorVariable>
    {
        public DataType DataType { get; private set; }
        public SensorUnits DefaultUnit { get { return Sensors.SensorUnits.None;} }

        private ushort _id;
        private string _name;
        private string _unit;
        private string _description;

        #region Public properties
        public ushort Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Description
        {
            get { return _description; }
        }

        public string Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Returns the same number as Id, widened to int.
        /// </summary>
        public int SourceNo
        {
            get { return _id; }
        }

        public MonitoringPoints MonitoringPoint { get { return MonitoringPoints.None; } }

        #endregion

        public MRUVariable(MRU5Variables name, string unit, DataType format, string description)
        {
            // The enum member's numeric value becomes the id, so a member with value 7 gives Id 7
            // and SourceNo 7.
            _id = (ushort)name;
            // The name is the enum member's identifier text, which is also what ToString returns.
            _name = name.ToString();
            _unit = unit;
            DataType = format;
            _description = description;
        }

        #region IEquatable<ISensorVariable> Members

        /// <summary>
        /// Compares ids only, so any ISensorVariable with the same Id is equal here, whatever its
        /// concrete type.
        /// </summary>
        public bool Equals(ISensorVariable variable)
        {
            return this.Id.Equals(variable.Id);
        }

        /// <summary>
        /// Only MRUVariable instances get past this check; other ISensorVariable objects compare
        /// unequal through this overload even when their Id matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MRUVariable)
            {
                MRUVariable mruVariable = obj as MRUVariable;
                return Equals((ISensorVariable)mruVariable);
            }
            return false;
        }

        /// <summary>
        /// Hashing on Id alone keeps the hash consistent with both Equals overloads.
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

        #region ISensorVariable Members

        /// <summary>
        /// Always empty, while the Unit property holds the text given to the constructor.
        /// </summary>
        public string UnitText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
