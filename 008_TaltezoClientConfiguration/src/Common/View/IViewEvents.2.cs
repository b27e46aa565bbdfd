using System;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
	/// <summary>
	/// Vessel screen event interface
	/// </summary>
	public interface IViewEvents
    {
        /// <summary>
        /// Cursor position changed event
        /// </summary>
        event EventHandler<CursorPositionEventArgs> CursorPositionChanged;

        /// <summary>
        /// Vessel screen layout recalculate event
        /// </summary>
        event EventHandler<VesselLayoutEventArgs> VesselScreenLayoutRecalculate;

        /// <summary>
        /// Reference point screen layout recalculate event
        /// </summary>
        event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;
        
    }
}
