/*
 * Presents an Ethernet NMEA source as an IRovDataSource. Sentences the source parses itself and
 * sentences a RawDataConverter recovers from its raw byte blocks both leave through
 * NmeaSentenceArrived. The connect, disconnect and status events all leave as
 * ConnectionStateChanged, with the wrapped source as sender. The source must also implement
 * IEthernetDataSource, or the constructor's cast throws.
 */
using System;
using Taltezo.Services.Nmea;


namespace Taltezo.HmiLib.Utils
{
    public class EthernetRovDataSourceAdapter : IRovDataSource
    {
        private readonly RawDataConverter 
            _converter;

        private readonly INmeaDataSource 
            _dataSource;

        public EthernetRovDataSourceAdapter(INmeaDataSource dataSource)
        {
            // Only blocks made entirely of hex digits and spaces are decoded; other raw blocks are
            // dropped here, so plain text sentences arrive only through the source's own
            // NmeaSentenceArrived, subscribed below.
            _converter = new RawDataConverter {ProcessOnlyHexData = true};
            _converter.NmeaSentenceConverted += OnNmeaSentenceArrived;
            _dataSource = dataSource;
            ((IEthernetDataSource)_dataSource).ConnectCalled += OnConnectStateChanged;
            ((IEthernetDataSource)_dataSource).DisconnectCalled += OnConnectStateChanged;
            ((IEthernetDataSource)_dataSource).StatusChanged += OnConnectStateChanged;
            _dataSource.NmeaSentenceArrived += OnNmeaSentenceArrived;
            ((IEthernetDataSource)_dataSource).DataArrived += OnDataArrived;

        }

        private void OnDataArrived(
            object sender, DataArrivedEventArgs args)
        {
            _converter.ProcessData(args.Data);
        }

        #region IRovDataSource Members

        public event NmeaSentenceEventHandler NmeaSentenceArrived;

        public event EventHandler ConnectionStateChanged;

        #endregion

        #region Private Methods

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
