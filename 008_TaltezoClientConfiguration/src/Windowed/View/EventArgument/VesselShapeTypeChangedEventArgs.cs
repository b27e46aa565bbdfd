/*
 * Reports a new vessel shape and whether a custom vessel model is used; Result is an output, and
 * ReportError is fixed at construction.
 */
using System;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class VesselShapeTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// This overload sets ReportError to true; use the three-argument overload to turn
        /// reporting off.
        /// </summary>
        public VesselShapeTypeChangedEventArgs(SymbolShape vesselShapeType, bool useCustomVesselModel)
        {
            VesselShapeType = vesselShapeType;
            UseCustomVesselModel = useCustomVesselModel;
            ReportError = true;
        }

        public VesselShapeTypeChangedEventArgs(SymbolShape vesselShapeType, bool useCustomVesselModel, bool reportError)
        {
            VesselShapeType = vesselShapeType;
            UseCustomVesselModel = useCustomVesselModel;
            ReportError = reportError;
        }

        public SymbolShape VesselShapeType { get; private set; }

        public bool UseCustomVesselModel { get; private set; }

        public bool ReportError { get; private set; }

        public bool Result { get; set; }
    }
}
