/*
 * Read-only description of one sensor variable: its numeric Id, name, data type, default unit,
 * monitoring point and display texts, comparable through IEquatable.
 */
using System;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.Sensors
{
	/// <summary>
	/// Summary description for ISensorVariable.
	/// </summary>
	public interface ISensorVariable : IEquatable<ISensorVariable>
	{
		/// <summary>
		/// SensorVariableID is also ushort-backed, so its values convert to Id with a plain cast.
		/// </summary>
		ushort              Id		            { get; }
		string              Name                { get; }
		Taltezo.Services.Conversion.DataType DataType            { get; }
		SensorUnits         DefaultUnit         { get; }
        MonitoringPoints    MonitoringPoint     { get; }
		string              Description         { get; }
		string              UnitText            { get; }
	}
}
