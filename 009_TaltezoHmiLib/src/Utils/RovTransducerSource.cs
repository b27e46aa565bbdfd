namespace Taltezo.HmiLib.Utils
{
	/// <summary>
	/// Defines the source of the transducer depth data
	/// </summary>
	public enum RovTransducerSource
	{
        /// <summary>
        /// Unknown is zero, the default when no source is known.
        /// </summary>
        Unknown,
		//Non-filtered, master transducer
		Master,
		//Nonfiltered, slave transducer
		Slave,		
		//Filtered transducer depth combined using algorithm requiring master and slave measurement.
		Combined,
        //Offset
        Offset
    }
}
