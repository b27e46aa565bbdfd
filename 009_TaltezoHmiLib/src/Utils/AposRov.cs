using Taltezo.Services.Nmea;
using Taltezo.Services.Utils;

namespace Taltezo.HmiLib.Utils
{
    /// <summary>
    /// Custom Sonardyne coordinate system
    /// </summary>
    enum AposRovCoordinateSystem
    {
        /// <summary>
        /// Unknown is zero, so an unset field reads as Unknown.
        /// </summary>
        Unknown,
        Polar,
        Carthesian,
        UTM,
        Radians   
    }
    /// <summary>
    /// Orientation of measurements
    /// </summary>
    enum AposRovOrientation
    {
        Unknown,
        HeadUp,
        North,
        East
    }

    /// <summary>
    /// Kind of value in a measurement; Unknown is the default.
    /// </summary>
    public enum AposRovMeasurementType
    {
        Unknown,
        /// <summary>
        /// Raw Measurement
        /// </summary>
        Measured,
        /// <summary>
        /// Filterd Value
        /// </summary>
        Filtered,
        /// <summary>
        /// Predicted value
        /// </summary>
        Predicted
    }

    /// <summary>
    /// Status codes for a measurement; Unknown is the zero default and not a listed code.
    /// </summary>
    public enum AposRovErrorCode
    {
        Unknown,
	    /// <summary> Not ready: PHI/NRY cycling or the spectrum is empty.
		/// </summary>
	    NRy,
        /// <summary>  Amplitude mismatch: Master/Slave spectra are outside PMEM spec.
		/// </summary>
	    AmX,
        /// <summary>  Amplitude mismatch: EDR/EDC spectra are outside PMEM spec.
		/// </summary>
	    AmY,
        /// <summary>  Reject: PMEM is rejecting the spectrum as noise.
		/// </summary>
	    Rej,
        /// <summary> Multi-input: PHI has multiple input signals competing.
		/// </summary>
	    Mi2,
        /// <summary> Multi-input: Noise interference detected in spectrum.
		/// </summary>
	    Mi3,
        /// <summary> Predicted values: PHI has generated predicted spectrum replacing invalidated measured spectrum.
		/// </summary>
	    Pre,
        /// <summary>  Error Detected in the VRU: No new VRU data has been received.
		/// </summary>
	    VRU,
        /// <summary> Error Detected in the VRU: Gyro value is invalid.
		/// </summary>
	    GYR,
        /// <summary>  Error Detected in the VRU: Attitude value is invalid.
		/// </summary>
	    ATT,
        /// <summary> External depth error: Spectra rejected due to depth being outside a- priori boundaries.
		/// </summary>
	    ExD,   
        /// <summary>  External MRU error: Spectra rejected due to MRU data being outside a- priori boundaries
		/// </summary>
        ExM
    }

    /// <summary>
    /// Represents additional information messages for Sonardyne Aposs Rov systems
    /// </summary>
    public enum AposRovAdditionalInformation
    {
        /// <summary>
        /// None is the default when a message carries no additional information.
        /// </summary>
        None,
        Compass,
        Inclinometer,
        Depth,
        TimeTransponderTransducer,
        Velocity
    }
}
