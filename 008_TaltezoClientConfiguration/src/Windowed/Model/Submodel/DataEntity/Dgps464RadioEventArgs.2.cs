/*
 * Carries one Dgps464Properties radio as the payload of an event; Radio is fixed once the object
 * is constructed.
 */
#region Using Directives

using System;

#endregion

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
