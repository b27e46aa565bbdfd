/*
 * Event data carrying one observation variable, which stays null until a caller sets it.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    public class ObservationVariableEventArgs : EventArgs
    {
        public ObservationVariableEventArgs()
        {

        }

        public IObservationVariableModelObject Observation { get; set; }
    }
}
