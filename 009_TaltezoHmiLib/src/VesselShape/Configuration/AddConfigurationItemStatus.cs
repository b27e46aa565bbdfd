using System;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Configuration
{
    /// <summary>
    /// Argument for equipment drawing configuration
    /// </summary>
    public struct AddConfigurationItemStatus<T> where T : IConfigurationScreenObject
    {
        /// <summary>
        /// Current drawing
        /// </summary>
        public T DrawObject;
        /// <summary>
        /// The coordinates given so far (NaN where none is given yet)
        /// </summary>
        public PointF3D StoredLocation;
        private AddEquipmentStage _stage;

        /// <summary>
        /// Raised when Stage is set.
        /// </summary>
        public event EventHandler StageChanged;

        public AddConfigurationItemStatus(T drawObject)
            : this()
        {
            DrawObject = drawObject;
            StoredLocation = new PointF3D(float.NaN, float.NaN, float.NaN);
        }

        /// <summary>
        /// Current stage 
        /// </summary>
        public AddEquipmentStage Stage
        {
            get { return _stage; }
            set
            {
                _stage = value;
                EventHandler handler = StageChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }



}
