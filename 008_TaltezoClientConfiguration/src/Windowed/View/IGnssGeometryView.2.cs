using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Controls.Wizard;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// The interface to the Vessel Configuration View.
    /// </summary>
    public interface IGnssGeometryView : IBaseVesselView {
        /// <summary>
        /// Fired when requesting to show the antenna calibration view.
        /// </summary>
        event EventHandler<ItemIdEventArgs> StartCalibrationWizardEvent;
        /// <summary>
        /// Raised when the user requests calculation of the secondary GNSS sensors geometry.
        /// </summary>
        event EventHandler<SecondaryGnssSensorLocationCalculationRequestEventArgs> SecondaryGnssSensorCalculationRequest;
        /// <summary>
        /// Raised when the user requests calculation of the offsets required to achieve a specific 
        /// position.
        /// </summary>
        event EventHandler<SecondaryGnssSensorOffsetCalculationRequestEventArgs> SecondaryGnssSensorReverseCalculationRequest;
        /// <summary>
        /// Fired when the user selected a different antenna from the antenna selection group box.
        /// </summary>
        event EventHandler<ItemIdEventArgs> AntennaSelectionChanged;

        /// <summary>
        /// Gets the container control. 
        /// </summary>
        /// <returns>the Control object</returns>
        Control GetContainer();

        #region Selected Antenna 

        /// <summary>
        /// Gets the antenna type of the currently selected antenna
        /// </summary>
        DirtyValue<string> AntennaType { get; }

        /// <summary>
        /// Gets or sets the position of the secondary antenna. Must set the "AntennaPosition" first.
        /// Working frame coordinates are implicitly assumed
        /// </summary>
        PointF3D SecondaryAntennaPosition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the offset position group box is enabled
        /// </summary>
        bool EnableAntennaOffsetPosition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the antenna beam checkbox is enabled.
        /// </summary>
        bool EnableAntennaBeamCheckBox { get; set; }
        #endregion
        #region Sensors

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the one antenna only
        /// configuration.
        /// </summary>
        bool OneAntennaConfiguration { get; set; }

        /// <summary>
        /// Adds a GNSS antenna to be displayed in the UI.
        /// </summary>
        /// <param name="id">the id of the sensor to add</param>
        /// <param name="name">the name of the sensor</param>
        /// <param name="type">the type of the sensor</param>
        /// <param name="location">the location of the sensor</param>
        /// <param name="size">the size of the sensor</param>
        /// <param name="direction">the direction of the sensor</param>
        /// <param name="baselineLength">the baseline length</param>
        /// <param name="headingOffset">the heading offset</param>
        /// <param name="heightDifference">the height difference</param>
        /// <param name="beamMounted">a value indicating whether or not the sensor is beam mounted</param>
        /// <param name="selected">should it be added as selected or not.</param>
        void AddGnssSensor(int id, string name, EquipmentType type, PointF3D location, SizeF3D size, float direction,
            float baselineLength, float headingOffset, float heightDifference, bool beamMounted, bool selected);

        /// <summary>
        /// Changes the secondary GNSS sensor that is currently selected with the processing result from the Wizard.
        /// </summary>
        /// <param name="baselineLenght">Resulting baseline length</param>
        /// <param name="headingOffset">Resulting heading offset</param>
        /// <param name="heightDifference">Resulting height difference</param>
        void ChangeSecondarySensorFromWizard(float baselineLenght, float headingOffset, float heightDifference);

        #endregion
    }
}
