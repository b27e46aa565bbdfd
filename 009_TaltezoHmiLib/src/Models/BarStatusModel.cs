using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Taltezo.HmiLib.Models.DataEntities;

using Taltezo.HmiLib.Models.DataEventArgs;
using System.Collections.ObjectModel;

namespace Taltezo.HmiLib.Models
{
    /// <summary>
    /// Single shared model of data link items. Changes are collected between BeginUpdateLinkItems
    /// and EndUpdateLinkItems, and the updated and removed events are raised once, at the end of
    /// that batch.
    /// </summary>
    public class BarStatusModel : IBarStatusModel
    {
        #region Fields
        /// <summary>
        /// Contains the static instance of the BarStatusModel
        /// </summary>
        private static BarStatusModel _instance;

        /// <summary>
        /// Contains the current link items.
        /// </summary>
        private List<LinkInfo> _currentDataSet;
        /// <summary>
        /// Hold the items changed or removed in the current batch. They are cleared only when a new
        /// batch begins, and the event arguments wrap these same lists.
        /// </summary>
        private List<LinkInfo> _lastUpdated;
        private List<LinkInfo> _lastDeleted;
        private bool _updating;
        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected BarStatusModel()
        {
            _currentDataSet = new List<LinkInfo>();
            _lastUpdated = new List<LinkInfo>(20);
            _lastDeleted = new List<LinkInfo>(20);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a reference to the one instance of the BarStatusModel class.
        /// </summary>
        public static BarStatusModel Instance
        {
            get
            {
                // Created on first access. Every later call returns the same instance.
                if (_instance == null)
                {
                    _instance = new BarStatusModel();
                }
                return _instance;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event for BarStatusDataUpdated.
        /// </summary>
        public event EventHandler<BarStatusEventArgs> BarStatusDataUpdated;

        /// <summary>
        /// Event for BarStatusDataRemoved.
        /// </summary>
        public event EventHandler<BarStatusEventArgs> BarStatusDataRemoved;

        /// <summary>
        /// Event for Data Timeout.
        /// </summary>
        public event EventHandler BarStatusDataTimeout;

        /// <summary>
        /// Event for Link Timeout.
        /// </summary>
        public event EventHandler BarStatusLinkTimeout;

        #endregion

        #region Properties

        /// <summary>
        /// A read-only view over the live list, not a snapshot. It reflects later adds and removes.
        /// </summary>
        public ReadOnlyCollection<LinkInfo> CurrentDataSet
        {
            get
            {
                return _currentDataSet.AsReadOnly();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Begin updating of all device information
        /// </summary>
        public void BeginUpdateLinkItems()
        {
            // A second Begin during an open batch is ignored and keeps the changes already
            // collected.
            if (!_updating)
            {
                _updating = true;
                _lastUpdated.Clear();
                _lastDeleted.Clear();
            }
        }

        /// <summary>
        /// Ends the data update and generates corresponding events.
        /// </summary>
        public void EndUpdateLinkItems()
        {
            if (_updating)
            {
                // The flag is cleared before the events are raised. If a handler starts a new
                // batch, the lists that the arguments wrap are cleared under later handlers.
                _updating = false;
                if (BarStatusDataUpdated != null)
                {
                    // Raised even when nothing changed in the batch, with an empty collection.
                    BarStatusEventArgs e= new BarStatusEventArgs(_lastUpdated.AsReadOnly());
                    BarStatusDataUpdated(this, e);
                }
                if (BarStatusDataRemoved != null)
                {
                    BarStatusEventArgs e = new BarStatusEventArgs(_lastDeleted.AsReadOnly());

                    BarStatusDataRemoved(this, e);
                }
            }
        }

        /// <summary>
        /// Creates and adds a new item based on the given interface id. Only one item per interface id is created,
        /// if an item already exists then the current item is updated with related values.
        /// </summary>
        /// <param name="id">Id of the interface.</param>        
        /// <param name="name">Name of the interface.</param>
        /// <param name="deviceCount">Number of devices connected to this interface.</param>
        /// <param name="activeDeviceCount">Number of active devices on this interface.</param>
        /// <param name="signalAge">Age of the the signal.</param>
        /// <param name="maxSignalAge">Maximum age supported by this signal</param>
        /// <param name="type">The type of the interface.</param>
        /// <param name="status">Latest registered status.</param>
        public void UpdateLinkItem(int id, string name, int deviceCount,int activeDeviceCount,double signalAge,double maxSignalAge, LinkTypes type, LinkStatus status)
        {
            // Calls outside a Begin/End batch are ignored. The item is neither created nor
            // updated.
            if (_updating)
            {
                LinkInfo candidate = null;
                lock (_currentDataSet)
                {
                    // Items are matched by Key.InterfaceID, so each interface id has at most one
                    // item.
                    candidate = _currentDataSet.FirstOrDefault(candidate1 => candidate1.Key.InterfaceID == id);

                    // If the interface was not on the list, we add it.
                    if (candidate == null)
                    {
                        candidate = new LinkInfo(id);
                        _currentDataSet.Add(candidate);
                    }
                }
                // Only items whose Update returns true are reported. An item reported more than
                // once in a batch appears once per report.
                if (candidate.Update(name, deviceCount,activeDeviceCount,signalAge,maxSignalAge, type, status))
                {
                    _lastUpdated.Add(candidate);

                }

            }
        }

        public void Remove(int id)
        {
            if (_updating)
            {
                // An unknown id is ignored. Calls outside a batch are ignored as well.
                LinkInfo candidate = _currentDataSet.FirstOrDefault(item => item.Key.InterfaceID == id);
                if (candidate != null)
                {
                    _currentDataSet.Remove(candidate);
                    _lastDeleted.Add(candidate);
                }
            }
        }

        /// <summary>
        /// Timeout events are raised at once, whether or not a batch is open.
        /// </summary>
        public void DataTimedOut()
        {
            if (BarStatusDataTimeout != null)
            {
                BarStatusDataTimeout(this, EventArgs.Empty);
            }
        }

        public void StatusTimedOut()
        {
            if (BarStatusLinkTimeout != null)
            {
                BarStatusLinkTimeout(this, EventArgs.Empty);
            }
        }
        #endregion  
    }
}
