using Taltezo.HmiLib.VesselShape.View;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Layer which acts as parent to all ConfigurationScreenObject's
    /// </summary>
    public class ConfigurationLayer : BaseConfigurationLayer<IConfigurationScreenObject>
    {
        #region ctor
        /// <summary>
        /// Initializes a new instance of the ConfigurationLayer class.
        /// </summary>
        /// <param name="name">Name of the layer.</param>
        /// <param name="hostControl">Parent of the layer</param>
        /// <param name="onScreen">Delegate that converts from meters to pixel</param>
        public ConfigurationLayer(String name, System.Windows.Forms.Control hostControl, ConfigurationDelegates.PixelConversion onScreen)
            : base(name, hostControl, onScreen)
        { }
        #endregion
        /// <summary>
        /// Adds the specified ConfigurationScreenObject to the layer
        /// A ConfigurationScreenObject is always a native ConfigurationItem
        /// </summary>
        /// <param name="item">The item to add.</param>
        public override void AddItem(IConfigurationScreenObject item)
        {
            // Null items are ignored, so nothing is added, no refresh happens and no ItemAdded
            // event is raised.
            if (item != null)
            {
                // The conversion delegate must be assigned before UpdateCache, because the cache
                // is built in pixels through it.
                item.ConvertMetersToPixels = OnScreen;
                item.UpdateCache();
                // The item is stored under its Id, and ChangeItem later finds it only by that Id.
                this.NativeItems.Add(item.Id, item);
                this.HostControl.Refresh();
                OnItemAdded(item);
            }   
        }
        /// <summary>
        /// Changes the specified item
        /// </summary>
        /// <param name="item">The item to change.</param>
        public override void ChangeItem(IConfigurationScreenObject item)
        {
            // Never create a new item here.  Update and Changed events will only be for modification of viewObject).
            if (NativeItems.ContainsKey(item.Id))
            {
                // The stored instance is updated in place rather than replaced, so references held
                // elsewhere stay valid. Items whose Id is not stored are ignored.
                IConfigurationScreenObject t = NativeItems[item.Id] as IConfigurationScreenObject;
                t.Update(item.ViewObject.Location, item.ViewObject.Size, item.Direction, item.Name);
                HostControl.Refresh();
                // The event carries the item that was passed in, not the stored instance that was
                // just updated.
                OnItemChanged(item);
            }
        }
    }
}
