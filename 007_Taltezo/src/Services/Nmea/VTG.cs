using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Nmea
{
	/// <summary>
	///  The Track Made Good and Ground Speed (VTG) sentence transmits the actual track 
	///  made good and the speed relative to the ground. 
	/// </summary>
	public class VTG
	{
		#region Enums

		/// <summary>
		/// Units for speed. N = knots, M = meters per second and K = km/h. 
		/// </summary>
		public enum SpeedUnits : int
		{
			/// <summary>
			/// Each value is the character code of the unit letter written to the sentence, so
			/// these numbers must not be renumbered.
			/// </summary>
			Knots=0x4E,
			MetersPerSec=0x4D,
			KmPerHr=0x4B
		}

		/// <summary>
		/// T=”true”; M=”magnetic”.
		/// </summary>
		public enum CourseReference : int
		{
			/// <summary>
			/// Values are the character codes of the reference letters T and M.
			/// </summary>
			True=0x54,
			Magnetic=0x4D
		}
		
		/// <summary>
		/// A=Autonomous; 
		///	D=Differential 
		///	E=Estimated (dead reckoning) 
		///	M=Manual input 
		///	S=Simulator 
		///	N=Data not valid 
		/// </summary>
		public enum ModeIndicator : int
		{
			/// <summary>
			/// Values are the character codes of the mode letters, which lets Mode cast the field
			/// character directly to this enum.
			/// </summary>
			Autonomous=0x41,
			Differential=0x44,
			Estimated=0x45,
			ManualInput=0x4D,
			Simulator=0x53,
			DataNotValid=0x4E
		}

		#endregion
		#region Private Members

		private NmeaSentence	_nmea;
		
		#endregion
		#region Public Properties
		/// <summary>
		/// <para>Property: CourseOverGroundTrue    </para>
		/// <para>Gets or sets the course (in degrees) over ground referenced to true north</para>
		/// </summary>    
		public double CourseOverGroundTrue
		{
			get
			{
				// An empty field reads as NaN, and setting NaN writes an empty field, so missing
				// data survives a round trip.
				if(string.IsNullOrEmpty(this._nmea[(int)SentenceField.Field1]))
					return Double.NaN;

				return ENFormat.StringToDouble(this._nmea[(int)SentenceField.Field1]);
			}
			set
			{
				if(Double.IsNaN(value))
				{
					this._nmea[(int)SentenceField.Field1] = "";
					return;
				}
				this._nmea[(int)SentenceField.Field1] = ENFormat.DoubleToString(value,"0.######");									
			}
		}

		/// <summary>
		/// <para>Property: CourseOverGroundMagnetic    </para>
		/// <para>Gets or sets the course (in degrees) over ground referenced to magnetic north</para>
		/// </summary>    
		public double CourseOverGroundMagnetic
		{
			get
			{
				if(string.IsNullOrEmpty(this._nmea[(int)SentenceField.Field3]))
					return Double.NaN;

				return ENFormat.StringToDouble(this._nmea[(int)SentenceField.Field3]);
			}
			set
			{
				if(Double.IsNaN(value))
				{
					this._nmea[(int)SentenceField.Field3] = "";
					return;
				}
				this._nmea[(int)SentenceField.Field3] = ENFormat.DoubleToString(value,"0.######");									
			}
		}

		/// <summary>
		/// <para>Property: SpeedOverGroundN    </para>
		/// <para>Gets or sets the speed over ground measured in knots.</para>
		/// </summary>    
		public double SpeedOverGroundN
		{
			get
			{
				if(string.IsNullOrEmpty(this._nmea[(int)SentenceField.Field5]))
					return Double.NaN;

				return ENFormat.StringToDouble(this._nmea[(int)SentenceField.Field5]);
			}
			set
			{
				if(Double.IsNaN(value))
				{
					this._nmea[(int)SentenceField.Field5] = "";
					return;
				}
				// Knots keep one decimal, so 12.34 is written as 12.3 while courses keep up to
				// six.
				this._nmea[(int)SentenceField.Field5] = ENFormat.DoubleToString(value,"0.#");									
			}
		}

		/// <summary>
		/// <para>Property: SpeedOverGroundK    </para>
		/// <para>Gets or sets the speed over ground measured in km/h.</para>
		/// </summary>    
		public double SpeedOverGroundK
		{
			get
			{
				if(string.IsNullOrEmpty(this._nmea[(int)SentenceField.Field7]))
					return Double.NaN;

				return ENFormat.StringToDouble(this._nmea[(int)SentenceField.Field7]);
			}
			set
			{
				// Equals treats NaN as equal to NaN, so this matches the IsNaN check used by the
				// other setters.
				if(Double.NaN.Equals(value))
				{
					this._nmea[(int)SentenceField.Field7] = "";
					return;
				}
				this._nmea[(int)SentenceField.Field7] = ENFormat.DoubleToString(value,"0.#####");									
			}
		}

		/// <summary>
		/// <para>Property: FieldCount    </para>
		/// <para>Gets or sets the the number of fields a given sentence should have</para>
		/// </summary>    
		public int FieldCount
		{
			get
			{
				return this._nmea.FieldCount;
			}	
			set
			{
				this._nmea.FieldCount = value;
			}
		}

		/// <summary>
		/// <para>Property: Talker    </para>
		/// <para>Gets or sets the talker indentifier</para>
		/// </summary>    
		public string Talker
		{
			get
			{
				if(this._nmea!=null)
					return this._nmea.Talker;
				else
					return "--";
			}	
			set
			{
				this._nmea.Talker = value;
			}

		}
		
		/// <summary>
		/// Gets the VTG sentence
		/// </summary>
		public string Sentence
		{
			get
			{
				// The unit letters are rewritten each time the sentence is built, so a parsed
				// sentence with other letters comes out normalised.
				this._nmea[(int)SentenceField.Field2] = "T";
				this._nmea[(int)SentenceField.Field4] = "M";
				this._nmea[(int)SentenceField.Field6] = "N";
				this._nmea[(int)SentenceField.Field8] = "K";
				return this._nmea.Sentence;
			}
		}
	
		/// <summary>
		/// <para>Property: Mode    </para>
		/// <para>Gets or sets the mode indicator </para>
		/// </summary>    
		public ModeIndicator Mode
		{
			get
			{
				// The mode field exists only in the longer form; a sentence without it reports
				// Autonomous.
				if(this._nmea.FieldCount==(int)VTG_FieldCount.FieldCount)
					return (ModeIndicator)Convert.ToChar(this._nmea[(int)SentenceField.Field9]);
				else
					return ModeIndicator.Autonomous;
			}	
			set
			{
				// Writes the enum's character code as a single letter, for example Differential as
				// D.
				this._nmea[(int)SentenceField.Field9] = Convert.ToChar(value).ToString();
					
			}
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Constructor takes a NmeaSentence object
		/// </summary>
		/// <param name="sentence">NmeaSentence Object</param>
		/// <exception cref="System.ArgumentException" />
		public VTG(NmeaSentence sentence)
		{
			//Id the passed object is null or the the formatter id is not VTG then throw an alrgumnet exception
			if(sentence == null || !sentence.SentenceFormatter.Equals("VTG"))
				throw (new System.ArgumentException("Non-VTG sentence applied when constructing a VTG instance"));
			
			//Otherwise set the class NmeaSentence Object
			this._nmea = sentence;
									
		}

		/// <summary>
		/// Constructor take one parameter string containing the talker ID
		/// </summary>
		/// <param name="talker">Talker ID which should contain 2 characters</param>
		/// <exception cref="System.ArgumentOutOfRangeException" />
		public VTG(string talker)
		{
			//If the talker ID is empty or the length is less than two throw and argumnet out of range exception
			if(string.IsNullOrEmpty(talker) || talker.Length<2)
				throw (new System.ArgumentOutOfRangeException("VTG: Two characters are required for talker ID"));
			
			//Otherwise create a new sentence instance and set the class objects
			_nmea = new NmeaSentence();
			
			//Set the property sentence address to the specified talker address and the VTG sentence
			_nmea.SetApprovedAddress(talker,"VTG");
		
			//Set the fieldcount to 9
			_nmea.FieldCount= (int)VTG_FieldCount.FieldCount -1; //We exclude the mode visator field

		}

		/// <summary>
		/// Check weather a given sentence is of type VTG and have a valid checksum
		/// </summary>
		/// <param name="s">A sentence string</param>
		/// <returns>Returns true if sentence string is a valid VTG sentence</returns>
		public static bool IsValid(string s)
		{
			// The sentence formatter sits at characters 3 to 5, after the start character and
			// two-letter talker; the format check runs first so Substring only sees a well-formed
			// string.
			return NmeaSentence.IsValidFormat(s) && s.Substring(3,3).Equals("VTG");
		}

		/// <summary>
		/// Parses a string into a VTG object
		/// </summary>
		/// <param name="s">Sentence string</param>
		/// <returns>VTG object</returns>
		public static VTG Parse(string s)
		{
			if(IsValid(s))
			{
				// Returns null rather than throwing for invalid input.
				VTG c = new VTG(new NmeaSentence(s, NmeaSentence.Treatment));
				return c;
			}
			else
				return null;
		}

		#endregion
	}
}
