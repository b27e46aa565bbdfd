using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.SubView.Interface {
    /// <summary>
    /// Interface for the Vessel configuration sub view. This must be implemented by
    /// any vessel drawing view that must fit into the MainDropDownView layout.
    /// </summary>
    public interface IVesselGeometryView : IBaseVesselView {
        #region Event declarations
        /// <summary>
        /// Raised when the user has chosen a different shape in the shape list
        /// dropdown control.
        /// </summary>
        event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;
        /// <summary>
        /// Raised when a new drawing offset has been selected.
        /// </summary>
        event EventHandler VesselDrawingOffsetChanged;
        #endregion

        #region Public Interface
        /// <summary>
        /// Populates the shape type list with the vessel types.
        /// </summary>
        /// <remarks>If the vessel shape list is empty, does nothing.</remarks>
        void PopulateShapeList(IDictionary<SymbolShape, string> shapes);
        #endregion
    }
}
