/*
 * Asks whether a height aiding mode is read-only; ReadOnly defaults to false, so an unanswered
 * request leaves the mode not read-only.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class ReadOnlyHeightAidingModeEventArgs : EventArgs
    {
        public ReadOnlyHeightAidingModeEventArgs(HeightAidingType mode)
        {
            HeightAidingMode = mode;
        }

        public HeightAidingType HeightAidingMode { get; private set; }

        public bool ReadOnly { get; set; }
    }
}
