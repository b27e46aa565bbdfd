using System.Diagnostics;
using System.Security.Permissions;

namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// This interface defines a method to process an NmeaSentence parsed object
	/// </summary>
	/// <remarks>
	/// Implement this interface on any filter class that is supposed to manipulate
	/// a parsed NMEA sentence before it is processed further, like a VDL message decoded into AIS 
	/// or to be able to filter away unused (for this vessel) part of an AIS message.
	/// </remarks>
	public interface INmeaFilter
	{
		/// <summary>
		/// The sentence is passed by reference, so a filter may replace it with a different object.
		/// </summary>
		void Process(ref NmeaSentence sentence);
	}

}
