using System;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Interface which defines events of general interest
    /// </summary>
    public interface IViewEvents
    {
        #region Events

        /// <summary>
        /// CursorPositionChanged event is used to indicate when the cursor postion has changed in the view.
        /// </summary>
        event EventHandler<CursorPositionEventArgs> CursorPositionChanged;

        /// <summary>
        /// Raise an event when the vessel image screen bounds needs to be recalculated.
        /// </summary>
        event EventHandler<VesselLayoutEventArgs> VesselScreenLayoutRecalculate;

        /// <summary>
        /// Raise an event when needing to know the reference point screen location.
        /// </summary>
        event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;

        #endregion
    }
}
