using System;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.VesselConfiguration.View;

namespace Taltezo.ClientConfiguration.VesselConfiguration.Controller
{
    /// <summary>
    /// Controller part of the configurator architecture.
    /// </summary>
    public interface IVesselEditorController
    {
        /// <summary>
        /// Event raised when some property that causes the PU to be restarted has changed.
        /// </summary>
        event EventHandler ConfigurationModified;

        /// <summary>
        /// Property to get and set the View object responsible for
        /// visualizing and manipulating the model as well as defining
        /// the notifications that the model will observe.
        /// </summary>
        IVesselEditor View { get; set; }

        /// <summary>
        /// Property to set the Model object responsible for 
        /// storing the underlying data.
        /// </summary>
        IVesselEditorModel DataModel { get; set; }

        /// <summary>
        /// Action to load the model into the view.
        /// </summary>
        void Load();

        /// <summary>
        /// Action to save the view into the model.
        /// </summary>
        void Reload();
    }
}
