using Taltezo.Services.Conversion;
using Taltezo.Services.Sensors;

namespace Taltezo.Services.MRU
{
    /// <summary>
    /// One variable of the MRU5+ base variable table (Mru5pBaseVariables); its id is the member's value.
    /// Equal to any sensor variable of the same id.
    /// </summary>
    public class Mru5pVariable : ISensorVariable
    {
        public Mru5pVariable(Mru5pBaseVariables variable, DataType dataType, Mru5pVisibilityLevel visibility, string description)
        {
            Id = (ushort)variable;
            Name = variable.ToString().Substring("MRU5P_BV_".Length);
            DataType = dataType;
            Visibility = visibility;
            Description = description;
        }

        public ushort Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public DataType DataType { get; private set; }

        /// <summary>The level at which the variable is offered; NotAvailable ones are never offered.</summary>
        public Mru5pVisibilityLevel Visibility { get; private set; }

        public SensorUnits DefaultUnit { get { return SensorUnits.None; } }

        public MonitoringPoints MonitoringPoint { get { return MonitoringPoints.None; } }

        public string UnitText { get { return string.Empty; } }

        public bool Equals(ISensorVariable other)
        {
            return other != null && other.Id == Id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ISensorVariable);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
