/*
 * Contract for the GNSS antenna geometry view, built on the base vessel view. Sensors are added
 * one at a time with location, size, direction, baseline length, heading offset, height
 * difference, beam mounting and selection state. The view raises events for antenna selection, for
 * starting the calibration wizard, and for requesting secondary sensor location or offset
 * calculations. Wizard results come back through ChangeSecondarySensorFromWizard, and a set of
 * flags switches parts of the view on or off.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface IGnssGeometryView : IBaseVesselView
    {
        event EventHandler<ItemIdEventArgs> StartCalibrationWizardEvent;
        event EventHandler<SecondaryGnssSensorLocationCalculationRequestEventArgs> SecondaryGnssSensorCalculationRequest;
        event EventHandler<SecondaryGnssSensorOffsetCalculationRequestEventArgs> SecondaryGnssSensorReverseCalculationRequest;
        event EventHandler<ItemIdEventArgs> AntennaSelectionChanged;

        DirtyValue<string> AntennaType { get; }
        bool ShowAntennaType { get; set; }
        bool ShowHeadingLinkInfo { set; }

        PointF3D SecondaryAntennaPosition { get; set; }
        bool EnableAntennaOffsetPosition { get; set; }
        bool EnableAntennaBeamCheckBox { get; set; }
        bool OneAntennaConfiguration { get; set; }
        bool EnableMruToGnssLeverArmView { get; set; }
        PointF3D MruArmToGnssLocation { get; set; }
        bool EnableCalibrationWizard { get; set; }
        /// <summary>
        /// Returns a WinForms Control, the same type that IAntennaCalibrationView.ShowGraphsView
        /// takes as its container.
        /// </summary>
        Control GetContainer();

        void AddGnssSensor(int id, string name, EquipmentType type, PointF3D location,
                           SizeF3D size, float direction, float baselineLength,
                           float headingOffset, float heightDifference,
                           bool beamMounted, bool selected);

        void ChangeSecondarySensorFromWizard(float baselineLenght, float headingOffset, float heightDifference);
    }
}
