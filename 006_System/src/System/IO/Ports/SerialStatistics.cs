namespace System.IO.Ports
{
    /// <summary>
    /// Counters a SerialPortNative keeps for a session or in total: successful opens, closes and
    /// bytes written.
    /// </summary>
    public class SerialStatistics
    {
        public int Opened { get; set; }
        public int Closed { get; set; }
        public long BytesWrite { get; set; }
    }
}
