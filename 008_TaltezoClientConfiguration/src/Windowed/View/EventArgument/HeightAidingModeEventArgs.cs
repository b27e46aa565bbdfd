/*
 * Carries a height aiding mode, fixed when created, and a text for it that stays null until
 * assigned.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class HeightAidingModeEventArgs : EventArgs
    {
        public HeightAidingModeEventArgs(HeightAidingType mode)
        {
            HeightAidingMode = mode;
        }

        public HeightAidingType HeightAidingMode { get; private set; }

        public string HeightAidingText { get; set; }
    }
}
