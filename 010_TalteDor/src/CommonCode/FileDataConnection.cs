/*
 * Builds a ready-wired SerialConnection from either a GPS file stream or a CAN port. Each factory
 * creates its source and a SerialConfigurator, hands them to the SerialConnection constructor, and
 * then hooks up events. Text produced by the helpers for writing goes out through the source's
 * WriteLine. SetConnection passes its arguments straight through to the stream or port.
 */
using System;
using TalteDor;

namespace CommonCode
{
    public class FileStreamFactory
    {
        private GPSFileStream filestream;
        private ProcessSerialData processor;
        private SerialConfigurator configurator;
        private SerialConnection myConnection;

        public FileStreamFactory()
        {
            filestream = new GPSFileStream();
            processor = new ProcessSerialData();
            configurator = new SerialConfigurator(false);
            myConnection = new SerialConnection( filestream , processor , configurator );

            // Incoming stream data goes to the processor, and settings queries from the stream are
            // answered by the configurator.
            filestream.NewSerialDataReceived += new NewSerialDataEventArgs(processor.processor_NewSerialDataReceived);
            filestream.QuerySettings += new QuerySettingsEventArgs(configurator.configurator_QuerySettings);
            // Both starting and cancelling a search clear the processor's buffer, so data received
            // before either event is discarded.
            filestream.SearchCancelled += new EventHandler(processor.ClearSerialBuffer);
            filestream.SearchStarted += new EventHandler(processor.ClearSerialBuffer);
            
            // The processor and the configurator share one write path, so both write to the same
            // file stream.
            processor.NewSerialDataToWrite += new NewSerialDataToWriteEventArgs(WriteOutString);
            configurator.NewSerialDataToWrite += new NewSerialDataToWriteEventArgs(WriteOutString);            
            
        }

        private void WriteOutString(object sender, string str)
        {
            filestream.WriteLine(str);
        }

        public void SetConnection(int Option, string Filename)
        {
            filestream.SetConnection(Option, Filename);
        }

        public SerialConnection GetSerialConnection()
        {
            return myConnection;
        }
    }

    public class CANFactory
    {
        private GPSCANPort canport;
        private SerialConfigurator configurator;
        private SerialConnection myConnection;

        public CANFactory()
        {
            canport = new GPSCANPort();
            configurator = new SerialConfigurator(true);
            // The CAN port fills both the first and second constructor arguments, taking the place
            // of the separate ProcessSerialData used by the file factory.
            myConnection = new SerialConnection( canport , canport , configurator );
            configurator.CANportQueryRequest += new CANportQueryConfigEventArgs(configurator_CANportQueryRequest);
            configurator.NewSerialDataToWrite += new NewSerialDataToWriteEventArgs(WriteOutString);
        }

        private void configurator_CANportQueryRequest(object sender)
        {
            // The flag starts false and is passed by ref, but its value after the call is not
            // read.
            Boolean CancelSearch = false;
            canport.OnQuerySettings(ref CancelSearch);
        }

        private void WriteOutString(object sender, string str)
        {
            canport.WriteLine(str);            
        }

        public void SetConnection(string sPortName , string sPortDescription , string sBaudRate)
        {
            canport.SetConnection(sPortName, sPortDescription, sBaudRate);            
        }

        public SerialConnection GetSerialConnection()
        {
            return myConnection;
        }
    }
}
