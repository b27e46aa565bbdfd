using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
	/// <summary>
    /// The base class for all data sources.
	/// Holds the data time tag in since 1 January 1970 in seconds.
	/// </summary>
    public abstract class BaseData
    {
        protected Double _timeTag;
        /// <summary>
        /// Starts true, so data counts as timed out until something sets it to false. Neither
        /// constructor changes it.
        /// </summary>
        protected bool _timeout = true;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BaseData()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="timeTag">The time since 1. January 1970 in seconds.</param>
        public BaseData(Double timeTag)
        {
            this._timeTag = timeTag;
        }

        /// <summary>
        /// Time since 1 January 1970 in seconds.
        /// </summary>
        public Double TimeTag
        {
            get { return this._timeTag; }
            set { this._timeTag = value; }
        }

        /// <summary>
        /// Timeout variable
        /// </summary>
        public bool Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
    }
}
