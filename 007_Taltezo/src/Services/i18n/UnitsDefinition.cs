/*
 * Keeps the selected unit for each kind of measured quantity and raises UnitsDefinitionChanged
 * whenever one of them actually changes. Each property setter compares the new value with its
 * backing field and raises the event only on a real change. Speed, short distance and long
 * distance together also define a named unit system: CurrentUnitSystem reads a system from those
 * three fields, and SetCurrentUnitSystem writes all three at once. ParseUnitSystem and
 * UnitSystemToString convert between a system and its text name. CaldeviaCultureInfo subscribes to
 * the event and re-raises it as UnitSystemChanged.
 */
using System;

namespace Taltezo.Services.i18n
{
	/// <summary>
	/// Class that contains the current units for all units defined in
	/// the helper classes. When this class is instantiated the default units are
	/// set to nautical.
	/// </summary>
	/// <remarks>$Revision: 2 $</remarks>
	public class UnitsDefinition
	{
		/// <summary>
		/// Only _speed, _shortDistance and _longDistance take part in the unit-system logic; the
		/// other fields are set one at a time and are never touched by SetCurrentUnitSystem.
		/// </summary>
		SpeedUnit									_speed;
		AngularSpeedUnit							_angularSpeed;
		DistanceUnit								_shortDistance;
		DistanceUnit								_longDistance;
		AngleUnit									_angle;
		Taltezo.Services.Conversion.PositionFormat	_position;
		Taltezo.Services.GeoLib.DatumType			_datum;
		AccelerationUnit							_acceleration;
		AngularAccelerationUnit						_angularAcceleration;
		TemperatureUnit								_temperature;
		PressureUnit								_pressure;
		MagneticFieldUnit							_magneticField;
		FrequencyUnit								_frequency;

		/// <summary>
		/// Raised with this instance as sender and EventArgs.Empty, after the backing field already
		/// holds the new value, so a handler can read the updated property.
		/// </summary>
		public event EventHandler UnitsDefinitionChanged;
		
		// Constructor - the default values will be the nautical units
		public UnitsDefinition()
		{
			// These assignments go through the setters, but no handler can be attached while the
			// constructor runs, so OnUnitsDefinitionChanged finds the event null and nothing
			// fires.
			this.Speed = SpeedUnit.Knots;
			this.AngularSpeed = AngularSpeedUnit.DegreesPerMinute;
			this.ShortDistance = DistanceUnit.Meters;
			this.LongDistance = DistanceUnit.NauticalMiles;
			this.Angle = AngleUnit.Degrees;
			this.Position = Taltezo.Services.Conversion.PositionFormat.DecimalSeconds;
			this.Datum = Taltezo.Services.GeoLib.DatumType.WGS84;
			this.Acceleration = AccelerationUnit.MetresPerSquareSecond;
			this.AngularAcceleration = AngularAccelerationUnit.DegreesPerSquareSecond;
			this.Temperature = TemperatureUnit.Celsius;
			this.Pressure = PressureUnit.Pascal;
			this.MagneticField = MagneticFieldUnit.Tesla;
			// With Knots, Meters and NauticalMiles as the defaults, CurrentUnitSystem returns
			// Nautical_m for a new instance, not Nautical.
			this.Frequency = FrequencyUnit.MegaHertz;
		}
		
		#region Public properties
		/// <summary>
		/// Speed
		/// </summary>
		public SpeedUnit							Speed {
			get { 
				return _speed; 
			}
			set 
			{
				// The equality guard means assigning the current value raises no event. Each of
				// the other setters follows the same pattern.
				if (_speed != value) {
					_speed = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Angular Speed
		/// </summary>
		public AngularSpeedUnit					AngularSpeed {
			get { 
				return _angularSpeed; 
			}
			set 
			{
				if (_angularSpeed != value) {
					_angularSpeed = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Short Distance
		/// </summary>
		public DistanceUnit							ShortDistance {
			get { 
				return _shortDistance; 
			}
			set 
			{
				if (_shortDistance != value) {
					_shortDistance = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Long Distance
		/// </summary>
		public DistanceUnit							LongDistance {
			get { 
				return _longDistance; 
			}
			set 
			{
				if (_longDistance != value) {
					_longDistance = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Angle
		/// </summary>
		public AngleUnit							Angle {
			get { 
				return _angle; 
			}
			set 
			{
				if (_angle != value) {
					_angle = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Position
		/// </summary>
		public Taltezo.Services.Conversion.PositionFormat	Position {
			get { 
				return _position; 
			}
			set 
			{
				if (_position != value) {
					_position = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Datum
		/// </summary>
		public Taltezo.Services.GeoLib.DatumType	Datum {
			get { 
				return _datum; 
			}
			set 
			{
				if (_datum != value) {
					_datum = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Acceleration
		/// </summary>
		public AccelerationUnit						Acceleration {
			get { 
				return _acceleration; 
			}
			set 
			{
				if (_acceleration != value) {
					_acceleration = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// AngularAcceleration
		/// </summary>
		public AngularAccelerationUnit				AngularAcceleration {
			get { 
				return _angularAcceleration; 
			}
			set 
			{
				if (_angularAcceleration != value) {
					_angularAcceleration = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Temperature
		/// </summary>
		public TemperatureUnit						Temperature {
			get { 
				return _temperature; 
			}
			set 
			{
				if (_temperature != value) {
					_temperature = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Pressure
		/// </summary>
		public PressureUnit							Pressure {
			get { 
				return _pressure; 
			}
			set
			{
				if (_pressure != value) {
					_pressure = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// MagneticField
		/// </summary>
		public MagneticFieldUnit					MagneticField {
			get { 
				return _magneticField; 
			}
			set
			{
				if (_magneticField != value) {
					_magneticField = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Frequency
		/// </summary>
		public FrequencyUnit						Frequency {
			get { 
				return _frequency; 
			}
			set
			{
				if (_frequency != value) {
					_frequency = value;
					OnUnitsDefinitionChanged(EventArgs.Empty);
				}
			}
		}		

		/// <summary>
		/// Returns the unit system based on speed, short and long distance.
		/// </summary>
		public UnitSystem CurrentUnitSystem
		{
			get
			{
				// The checks run in order and the first match wins. The nine triples are all
				// different, so the order does not change the result. Any other mix, such as Knots
				// with Kilometers as the long distance, falls through to Unknown.
				if (this.Speed == SpeedUnit.FeetPerSecond && this.ShortDistance == DistanceUnit.Feet && this.LongDistance == DistanceUnit.Feet)
				{
					return UnitSystem.Imperial;
				}
				
				if (this.Speed == SpeedUnit.MilesPerHour && this.ShortDistance == DistanceUnit.Feet && this.LongDistance == DistanceUnit.Miles)
				{
					return UnitSystem.Imperial_mi;
				}
				
				if (this.Speed == SpeedUnit.MetersPerSecond && this.ShortDistance == DistanceUnit.Meters && this.LongDistance == DistanceUnit.Meters)
				{
					return UnitSystem.Metric;
				}
				
				if (this.Speed == SpeedUnit.KilometersPerHour && this.ShortDistance == DistanceUnit.Meters && this.LongDistance == DistanceUnit.Kilometers)
				{
					return UnitSystem.Metric_km;
				}
				
				// Nautical needs NauticalMiles for the short distance as well. A
				// Knots/Meters/NauticalMiles setup therefore matches Nautical_m further down
				// instead.
				if (this.Speed == SpeedUnit.Knots && this.ShortDistance == DistanceUnit.NauticalMiles && this.LongDistance == DistanceUnit.NauticalMiles)
				{
					return UnitSystem.Nautical;
				}

				if (this.Speed == SpeedUnit.Knots && this.ShortDistance == DistanceUnit.Cables && this.LongDistance == DistanceUnit.NauticalMiles)
				{
					return UnitSystem.Nautical_c;
				}

				if (this.Speed == SpeedUnit.Knots && this.ShortDistance == DistanceUnit.Fathoms && this.LongDistance == DistanceUnit.NauticalMiles)
				{
					return UnitSystem.Nautical_f;
				}

				if (this.Speed == SpeedUnit.Knots && this.ShortDistance == DistanceUnit.Feet && this.LongDistance == DistanceUnit.NauticalMiles)
				{
					return UnitSystem.Nautical_ft;
				}

				if (this.Speed == SpeedUnit.Knots && this.ShortDistance == DistanceUnit.Meters && this.LongDistance == DistanceUnit.NauticalMiles)
				{
					return UnitSystem.Nautical_m;
				}

				return UnitSystem.Unknown;
			}
		}

		#endregion
		
		#region Public Methods
		/// <summary>
		/// Sets the current units to the same system as the selected unit system
		/// </summary>
		/// <param name="newUnitSystem">New unit system.</param>
		public void SetCurrentUnitSystem(UnitSystem newUnitSystem)
		{
			// The fields are written directly rather than through the setters, so switching all
			// three units raises a single event instead of up to three. If the value matches no
			// case, for example Unknown, the fields stay as they are.
			switch (newUnitSystem)
			{
			case UnitSystem.Imperial : {
					this._speed = SpeedUnit.FeetPerSecond;
					this._shortDistance = DistanceUnit.Feet;
					this._longDistance = DistanceUnit.Feet;
					break;
				}
			case UnitSystem.Imperial_mi : {
					this._speed = SpeedUnit.MilesPerHour;
					this._shortDistance = DistanceUnit.Feet;
					this._longDistance = DistanceUnit.Miles;
					break;
				}
			case UnitSystem.Metric : {
					this._speed = SpeedUnit.MetersPerSecond;
					this._shortDistance = DistanceUnit.Meters;
					this._longDistance = DistanceUnit.Meters;
					break;
				}
			case UnitSystem.Metric_km : {
					this._speed = SpeedUnit.KilometersPerHour;
					this._shortDistance = DistanceUnit.Meters;
					this._longDistance = DistanceUnit.Kilometers;
					break;
				}
			case UnitSystem.Nautical : {
					this._speed = SpeedUnit.Knots;
					this._shortDistance = DistanceUnit.NauticalMiles;
					this._longDistance = DistanceUnit.NauticalMiles;
					break;
				}
			case UnitSystem.Nautical_c : {
					this._speed = SpeedUnit.Knots;
					this._shortDistance = DistanceUnit.Cables;
					this._longDistance = DistanceUnit.NauticalMiles;
					break;
				}
			case UnitSystem.Nautical_f : {
					this._speed = SpeedUnit.Knots;
					this._shortDistance = DistanceUnit.Fathoms;
					this._longDistance = DistanceUnit.NauticalMiles;
					break;
				}
			case UnitSystem.Nautical_ft : {
					this._speed = SpeedUnit.Knots;
					this._shortDistance = DistanceUnit.Feet;
					this._longDistance = DistanceUnit.NauticalMiles;
					break;
				}
			case UnitSystem.Nautical_m : {
					this._speed = SpeedUnit.Knots;
					this._shortDistance = DistanceUnit.Meters;
					this._longDistance = DistanceUnit.NauticalMiles;
					break;
				}
			}
			// This is raised every time, even when the requested system was already active or no
			// case matched. Subscribers may therefore be notified without any unit having changed.
			this.OnUnitsDefinitionChanged(EventArgs.Empty);
		}
		
		/// <summary>
		/// Parses a unit system candidate string and returns the corresponding unit system
		/// </summary>
		/// <param name="candidate">Candidate that needs to be parsed</param>
		/// <returns>Unit system</returns>
		public static UnitSystem ParseUnitSystem(string candidate)
		{
			// Stays Unknown when none of the comparisons below match. Each comparison calls
			// ToLower again on the same candidate.
			UnitSystem retVal = UnitSystem.Unknown;
			
			// Matching ignores case; unrecognised names yield Unknown and a null candidate
			// throws.
			if (candidate.ToLower().Equals("metric"))
			{
				retVal = UnitSystem.Metric;
			}
			else if (candidate.ToLower().Equals("imperial"))
			{
				retVal = UnitSystem.Imperial;
			}
			else if (candidate.ToLower().Equals("nautical"))
			{
				retVal = UnitSystem.Nautical;
			}
			else if (candidate.ToLower().Equals("metric_km"))
			{
				retVal = UnitSystem.Metric_km;
			}
			else if (candidate.ToLower().Equals("imperial_mi"))
			{
				retVal = UnitSystem.Imperial_mi;
			}
			else if (candidate.ToLower().Equals("nautical_m"))
			{
				retVal = UnitSystem.Nautical_m;
			}
			else if (candidate.ToLower().Equals("nautical_ft"))
			{
				retVal = UnitSystem.Nautical_ft;
			}
			else if (candidate.ToLower().Equals("nautical_cables"))
			{
				// The accepted text is "nautical_cables", not the enum member name. Parsing
				// Enum.ToString output for Nautical_c would therefore return Unknown.
				retVal = UnitSystem.Nautical_c;
			}
			else if (candidate.ToLower().Equals("nautical_fathoms"))
			{
				retVal = UnitSystem.Nautical_f;
			}
			return retVal;
		}
		
		/// <summary>
		/// Returns a string representation of a unit system.
		/// </summary>
		/// <param name="unitSystem">Unit to be converted to string</param>
		/// <returns>String representation of the unit system.</returns>
		public static string UnitSystemToString(UnitSystem unitSystem)
		{
			// These names match what ParseUnitSystem accepts, so each listed system round
			// trips.
			string retVal = String.Empty;
			
			// Unknown and any value not listed leave retVal as String.Empty. That result does not
			// round trip back to a specific system.
			switch (unitSystem)
			{
			case UnitSystem.Metric :
				retVal = "Metric";
				break;
			case UnitSystem.Imperial :
				retVal = "Imperial";
				break;
			case UnitSystem.Nautical :
				retVal = "Nautical";
				break;
			case UnitSystem.Metric_km :
				retVal = "Metric_km";
				break;
			case UnitSystem.Imperial_mi :
				retVal = "Imperial_mi";
				break;
			case UnitSystem.Nautical_m :
				retVal = "Nautical_m";
				break;
			case UnitSystem.Nautical_ft :
				retVal = "Nautical_ft";
				break;
			case UnitSystem.Nautical_c :
				// The name is spelled out as "Nautical_cables" rather than the enum member name,
				// so it matches the string ParseUnitSystem checks for.
				retVal = "Nautical_cables";
				break;
			case UnitSystem.Nautical_f :
				retVal = "Nautical_fathoms";
				break;
			}
			
			return retVal;
		}
		#endregion

		/// <summary>
		/// Safely fire event using first checking for event being null
		/// </summary>
		protected void OnUnitsDefinitionChanged(EventArgs e) 
		{
			// Handlers run synchronously in subscription order on the caller's thread. An
			// exception thrown by a handler propagates out of the property setter or
			// SetCurrentUnitSystem after the field has already been updated.
			if (UnitsDefinitionChanged != null)  
			{
				UnitsDefinitionChanged(this, e);
			}
		}
	}
}
