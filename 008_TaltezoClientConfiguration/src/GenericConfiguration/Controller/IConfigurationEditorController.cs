using System;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;
using Taltezo.ClientConfiguration.GenericConfiguration.View;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Controller
{
    /// <summary>
    /// Interface for classes derived from BaseClientConfigurationController.
    /// </summary>
    public interface IConfigurationEditorController
    {
        /// <summary>
        /// Gets or sets the IConfigurationEditorView that this IConfigurationEditorController controls.
        /// </summary>
        /// <value>IConfigurationEditorView.</value>
        /// <remarks>We recommend the ConfigurationEdited to be assigned before ConfigurationEditorModel.</remarks>
        IConfigurationEditorView ConfigurationEditorView { get; set; }

        /// <summary>
        /// Sets the IConfigurationEditorModel that this IConfigurationEditorController manipuates.
        /// </summary>
        IConfigurationEditorModel ConfigurationEditorModel { set; }

        /// <summary>
        /// Load method that any derived classes must provide to load the model into the view.
        /// </summary>
        void Load();

        /// <summary>
        /// Save method that any derived classes must provide to save the view into the model.
        /// </summary>
        void Save();

        /// <summary>
        /// Event raised when the configuration used by the IConfigurationEditorController has been modified.
        /// </summary>
        event EventHandler ConfigurationModified;

        /// <summary>
        /// Clears the ConfigurationEditorView.
        /// </summary>
        void Clear();

        /// <summary>
        /// Saves the underlying ConfigurationEditorModel to an xml file.
        /// </summary>
        /// <param name="fileName">The name of the file to save to.</param>
        /// <returns>True, if successfull.</returns>
        bool SaveToXml(string fileName);

        /// <summary>
        /// Loads the underlying ConfigurationEditorModel from an xml file.
        /// </summary>
        /// <param name="fileName">The name of the file to load from.</param>
        void LoadFromXml(string fileName);
    }
}
