/*
 * Presents a serial NMEA client as an IRovDataSource. Sentences the client parses and sentences a
 * RawDataConverter recovers from its raw bytes both leave through NmeaSentenceArrived. Connect,
 * disconnect and status events all leave as ConnectionStateChanged, with the client as sender
 * either way.
 */
using System;
using Taltezo.Services.Nmea;


namespace Taltezo.HmiLib.Utils
{
    public class SerialRovDataSourceAdapter : IRovDataSource
    {
        private readonly NmeaSerialDataClient
            _dataSource;

        private readonly RawDataConverter
            _converter;

        public SerialRovDataSourceAdapter(NmeaSerialDataClient dataSource)
        {
            // Only all-hex blocks are decoded; others are dropped here, so plain text sentences
            // come only through the client's own NmeaSentenceArrived.
            _converter = new RawDataConverter {ProcessOnlyHexData = true};
            _converter.NmeaSentenceConverted += OnNmeaSentenceArrived;
            _dataSource = dataSource;
            _dataSource.ConnectCalled += OnConnectStateChanged;
            _dataSource.DisconnectCalled += OnConnectStateChanged;
            _dataSource.StatusChanged += OnConnectStateChanged;
            _dataSource.NmeaSentenceArrived += OnNmeaSentenceArrived;
            _dataSource.DataArrived += OnDataArrived;
        }

        #region IRovDataSource Members

        public event NmeaSentenceEventHandler NmeaSentenceArrived;

        public event EventHandler ConnectionStateChanged;

        #endregion

        #region Private Methods

        private void OnDataArrived(object sender, SerialDataArrivedEventArgs args)
        {
            _converter.ProcessData(args.Data);
        }

        /// <summary>
        /// Shared by the converter and the client, so subscribers cannot tell which path produced a
        /// sentence.
        /// </summary>
        private void OnNmeaSentenceArrived(
            object source, NmeaSentenceEventArgs args)
        {
            OnNmeaSentenceArrived(args);
        }

        private void OnConnectStateChanged(
            object sender, EventArgs e)
        {
            OnConnectionStateChanged(e);
        }

        private void OnNmeaSentenceArrived(NmeaSentenceEventArgs e)
        {
            if (NmeaSentenceArrived != null)
                NmeaSentenceArrived(_dataSource, e);
        }

        private void OnConnectionStateChanged(EventArgs e)
        {
            if (ConnectionStateChanged != null)
                ConnectionStateChanged(_dataSource, e);
        }

        #endregion

    }
}
