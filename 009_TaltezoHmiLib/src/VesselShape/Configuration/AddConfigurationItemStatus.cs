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
        /// Current stage 
        /// </summary>
        public AddEquipmentStage Stage;
    }



}
