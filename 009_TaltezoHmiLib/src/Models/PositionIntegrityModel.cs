/*
 * Holds the latest position integrity dataset in one shared instance and tells listeners when it
 * changes. Update stores the new set and then raises PositionIntegrityReceived. TimedOut discards
 * the set and raises PositionIntegrityTimeout, so CurrentDataSet is null before the first update
 * and after each timeout.
 */
using System;
using Taltezo.HmiLib.Models.DataEventArgs;
using Taltezo.HmiLib.Models.NavEngine;

namespace Taltezo.HmiLib.Models
{
    public class PositionIntegrityModel : IPositionIntegrityModel
    {
        #region fields

        private static PositionIntegrityModel _instance;
        private PosIntegrityData _currentDataSet = null;

        #endregion // fields

        #region constructor

        /// <summary>
        /// Protected, so outside code reaches the model through Instance, while a subclass can
        /// still construct one.
        /// </summary>
        protected PositionIntegrityModel()
        {
        }

        #endregion // constructor

        #region public properties and events

        /// <summary>
        /// Return access to the singleton PositionIntegrityModel instance.
        /// </summary>
        public static PositionIntegrityModel Instance
        {
            get
            {
                // Created on first access; every later read returns the same object.
                if (_instance == null)
                {
                    _instance = new PositionIntegrityModel();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Event for updated position integrity dataset.
        /// </summary>
        public event EventHandler<PositionIntegrityEventArgs> PositionIntegrityReceived;

        /// <summary>
        /// Event for position integrity time out.
        /// </summary>
        public event EventHandler PositionIntegrityTimeout;

        /// <summary>
        /// Current position integrity dataset.
        /// </summary>
        public PosIntegrityData CurrentDataSet
        {
            get { return _currentDataSet; }
        }

        #endregion // public properties and events

        #region public methods

        public void Update(PosIntegrityData posIntegrityData)
        {
            // Stored before the event fires, so a handler reading CurrentDataSet sees the set it
            // receives; with no subscribers only the store happens.
            _currentDataSet = posIntegrityData;

            if (PositionIntegrityReceived != null)
            {
                PositionIntegrityEventArgs args = new PositionIntegrityEventArgs(posIntegrityData);
                PositionIntegrityReceived(this, args);
            }
        }

        public void TimedOut()
        {
            // Cleared before the event fires, so timeout handlers already see a null
            // CurrentDataSet.
            _currentDataSet = null;

            if (PositionIntegrityTimeout != null)
            {
                PositionIntegrityTimeout(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
