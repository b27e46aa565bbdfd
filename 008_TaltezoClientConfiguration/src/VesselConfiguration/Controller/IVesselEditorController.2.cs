using System;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;

namespace Taltezo.ClientConfiguration.VesselConfiguration.Controller
{
    /// <summary>
    /// Controller that connects the vessel editor view to its model. It raises
    /// ConfigurationModified when the configuration changes.
    /// </summary>
    public interface IVesselEditorController
    {
        event EventHandler ConfigurationModified;

        /// <summary>
        /// Gets and sets the vessel editor view
        /// </summary>
        IVesselEditor View { set; get; }

        /// <summary>
        /// Gets and sets the vessel editor model
        /// </summary>
        IVesselEditorModel DataModel { set; get; }

        /// <summary>
        /// Loads the vessel editor view with information from model class
        /// </summary>
        void Load();

        /// <summary>
        /// Kept separate from Load in the interface; their difference is not defined here.
        /// </summary>
        void Reload();
    }
}
