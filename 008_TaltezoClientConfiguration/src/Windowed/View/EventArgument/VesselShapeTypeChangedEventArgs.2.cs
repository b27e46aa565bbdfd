/*
 * Carries a requested vessel shape type to a handler. ReportError defaults to true with the
 * one-argument constructor. Result is the only value a handler can set and starts as false.
 */
using System;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class VesselShapeTypeChangedEventArgs : EventArgs
    {
        public VesselShapeTypeChangedEventArgs(SymbolShape vesselShapeType)
        {
            VesselShapeType = vesselShapeType;
            ReportError = true;
        }

        public VesselShapeTypeChangedEventArgs(SymbolShape vesselShapeType, bool reportError)
        {
            VesselShapeType = vesselShapeType;
            ReportError = reportError;
        }

        public SymbolShape VesselShapeType { get; private set; }

        public bool ReportError { get; private set; }
        public bool Result { get; set; }
    }
}
