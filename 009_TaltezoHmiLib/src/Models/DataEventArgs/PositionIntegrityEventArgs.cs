/*
 * Event arguments that carry one PosIntegrityData instance, set once in the constructor and
 * exposed read-only, for handlers of position integrity events.
 */
using System;
using Taltezo.HmiLib.Models.NavEngine;

namespace Taltezo.HmiLib.Models.DataEventArgs
{
    public class PositionIntegrityEventArgs : System.EventArgs
    {
        private PosIntegrityData _posIntegrityData;

        public PositionIntegrityEventArgs(PosIntegrityData posIntegrityData)
        {
            _posIntegrityData = posIntegrityData;
        }

        public PosIntegrityData PosIntegrityData
        {
            get
            {
                return _posIntegrityData;
            }
        }
    }
}
