/*
 * Describes a subview with two read-write angles and an UpdateAngles method that takes no
 * arguments.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public interface ISensorsGNSSAttitudeProcessingView : ISubView
    {
        Double MaxAngle { get; set; }
        Double AverageAngle { get; set; }

        void UpdateAngles();
    }
}
