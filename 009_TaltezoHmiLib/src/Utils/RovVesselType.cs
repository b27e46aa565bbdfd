namespace Taltezo.HmiLib.Utils
{
	/// <summary>
	/// Vessel type
	/// </summary>
	public enum RovVesselType
	{
        /// <summary>
        /// Unknown is zero, the default type.
        /// </summary>
        Unknown,
        /// <summary>
        /// Underwater Transponder 
        /// </summary>
        Transponder, 
		/// <summary>
		/// Remote operated vehicle
		/// </summary>
		Rov
        }
}
