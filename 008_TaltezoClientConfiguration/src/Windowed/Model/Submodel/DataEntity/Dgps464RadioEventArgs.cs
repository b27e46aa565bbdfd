/*
 * Event data carrying one Dgps464Properties instance, set at construction and reassignable only
 * inside the class.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class Dgps464RadioEventArgs : EventArgs
    {
        public Dgps464RadioEventArgs(Dgps464Properties radio)
        {
            Radio = radio;
        }

        public Dgps464Properties Radio { get; private set; }
    }
}
