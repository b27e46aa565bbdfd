namespace CommonCode
{
    /// <summary>
    /// One live connection to the receiver as the screens use it: the stream that carries the
    /// bytes, the processor that turns them into GPSDatabase values, and the configurator that
    /// writes and reads the receiver settings.
    /// </summary>
    public class SerialConnection
    {
        public ISerialStream Stream { get; private set; }
        public IProcessor Processor { get; private set; }
        public ISerialConfigurator Configurator { get; private set; }

        public SerialConnection(ISerialStream stream, IProcessor processor, ISerialConfigurator configurator)
        {
            Stream = stream;
            Processor = processor;
            Configurator = configurator;
        }
    }
}
