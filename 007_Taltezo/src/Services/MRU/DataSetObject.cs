/*
 * Holds the setup of one MRU output data set: the data set kind, wire format, a channel limit, an
 * output interval that starts at 100, and the ordered list of variables to send. Add fills that
 * list and enforces the limit, so DataChannels must be set before any Add.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services;
namespace Taltezo.Services.MRU
{
    public class DataSetObject
    {
        private int _dataInterval = 100;
        private MRU5DataFormat _dataProtocol = MRU5DataFormat.MRUBIN;
        private int _dataChannels = 0;
        private List<MRU5Variables> _dataSourceList = new List<MRU5Variables>();
        private MRUDataSet _dataSet;

        public MRUDataSet MRUDataSet
        {
            get { return _dataSet; }
            set { _dataSet = value; }
        }
        public List<MRU5Variables> DataSourceList
        {
            get { return _dataSourceList; }
            set { _dataSourceList = value; }
        }

        public MRU5DataFormat DataProtocol
        {
            get { return _dataProtocol; }
            set { _dataProtocol = value; }
        }
        
        public int DataChannels
        {
            get { return _dataChannels; }
            set { _dataChannels = value; }
        }
        public int DataInterval
        {
            get { return _dataInterval; }
            set { _dataInterval = value; }
        }
        public void Add(MRU5Variables dataSource)
        {
            // With the default of 0 channels every Add throws; adding a variable already in the
            // list also throws, so the list stays at most DataChannels long.
            if (_dataSourceList.Count >= _dataChannels )
            {
                throw new OverflowException();
            }
            if (_dataSourceList.Contains(dataSource))
            {
                throw new Exception("MRU variable already added");
            }
            _dataSourceList.Add(dataSource);
        }

    }
}
