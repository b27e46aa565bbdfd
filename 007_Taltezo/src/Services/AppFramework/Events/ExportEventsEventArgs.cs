using System;
using System.Collections.Generic;

namespace Taltezo.Services.AppFramework.Events
{
    /// <summary>
    /// Event arg class carrying the alarm events to be exported
    /// </summary>
	/// <remarks>$Revision: 2 $$Date: 2004/11/15 14:00:00 $</remarks>
    public class ExportEventsEventArgs : System.EventArgs
    {
        #region Constructors
        /// <summary>
        /// Class constructor
        /// </summary>
        public ExportEventsEventArgs()
            : base()
        {
            // Starts with an empty list so Events is not null unless a caller sets it so.
            this.Events = new List<Taltezo.Services.AppFramework.Events.IAlarmEntry>();
        }
        #endregion

        /// <summary>
        /// Gets or sets the events that should be exported
        /// </summary>
        public List<IAlarmEntry> Events { get; set; }
    }
}
