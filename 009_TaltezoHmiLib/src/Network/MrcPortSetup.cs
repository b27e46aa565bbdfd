using System;

namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// Type of analog port
    /// </summary>
    [Flags]
    public enum AnalogPortType
    {
        Unknown,
        MinMax,
        Function,
        NORMALIZED = 4,
    }

    /// <summary>
    /// Analog value type
    /// </summary>
    [Flags]
    public enum AnalogValueType
    {
        Unknown,
        Current,
        Voltage,
        Temperature = 4,
        mBar = 8,
        RadianUnsigned = 16,
        RTMas = 32
    }
    /// <summary>
    /// Port settings; Direction is read-only and set by the implementation.
    /// </summary>
    public interface IMrcPortSetup
    {
        string Protocol { get; set; }
        int Interval { get; set; }
        int Token { get; set; }
        string Variables { get; set; }

        InterfaceDirection Direction { get; }

    }

    /// <summary>
    /// Direction of a port interface
    /// </summary>
    public enum InterfaceDirection
    {
        /// <summary>
        /// Values are distinct bits, with Undefined as zero.
        /// </summary>
        In = 1,
        Out = 2,
        InOut = 4,
        Undefined = 0
    }

    /// <summary>
    /// Format of a port key
    /// </summary>
    public enum PortKeyFormat
    {
        Configuration,
        Information
    }
}
