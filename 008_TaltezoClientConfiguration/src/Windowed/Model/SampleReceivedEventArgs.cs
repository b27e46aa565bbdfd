/*
 * Event data carrying one ICD baseline response in the public field sample.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model
{
    using System;
    using Taltezo.HmiLib.ICD.Commands;

    public class SampleReceivedEventArgs : EventArgs
    {
        public TaltezoICD.BaselineResponse sample;
        public SampleReceivedEventArgs(TaltezoICD.BaselineResponse s)
        {
            sample = s;
        }
    }
}
