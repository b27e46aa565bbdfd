/*
 * Contract for the vessel geometry view. It adds shape type and drawing offset change events to
 * the base vessel view, plus a shape list filled from symbol shapes paired with display strings.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.SubView.Interface
{
    public interface IVesselGeometryView : IBaseVesselView
    {
        event EventHandler<VesselShapeTypeChangedEventArgs> VesselShapeTypeChanged;
        event EventHandler VesselDrawingOffsetChanged;
        void PopulateShapeList(IDictionary<SymbolShape, String> shapes);
    }
}
