using System;
using System.Xml;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Interface used by an IConfigurationEditorController to load and save data.
    /// </summary>
    public interface IConfigurationEditorModel
    {
        /// <summary>
        /// Gets all resources used by the model.
        /// </summary>
        /// <returns>Resources of the model.</returns>
        IConfigurationEditorResource[] GetResources();

        /// <summary>
        /// Builds a Configuration Editor hierarchy.
        /// </summary>
        /// <returns>The constructed hierarchy.</returns>
        IConfigurationEditorNode[] BuildConfigurationEditorHierarchy();

        /// <summary>
        /// Imports a Configuration Editor hierarchy from an xml file.
        /// </summary>
        /// <param name="fileName">The name of the file to import from.</param>
        /// <param name="timeStamp">The timestamp of the source document.</param>
        /// <returns>The imported hierarchy.</returns>
        IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(string fileName, out DateTime timeStamp);

        /// <summary>
        /// Imports a Configuration Editor hierarchy from an xml document.
        /// </summary>
        /// <param name="xmlDocument">The xml document from which to import the hierarchy.</param>
        /// <param name="timeStamp">The timestamp of the xmlDocument.</param>
        /// <returns>The imported hierarchy.</returns>
        /// <remarks>The document is assumed to be valid, ie no validation is done.</remarks>
        IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(XmlDocument xmlDocument, out DateTime timeStamp);

        /// <summary>
        /// Gets or sets the product for which these nodes apply.
        /// </summary>
        /// <value>Taltezo product.</value>
        TaltezoProduct Product { get; set; }

        /// <summary>
        /// Saves a Configuration Editor hierarchy in the model. 
        /// </summary>
        /// <param name="nodes">The hierarchy to store.</param>
        void SaveConfigurationEditorHierachy(IConfigurationEditorNode[] nodes);

        /// <summary>
        /// Exports a Configuration Editor hierarchy to an xml document.
        /// </summary>
        /// <param name="nodes">The Configuration Editor hierarchy to export.</param>
        /// <param name="timeTag">Tags the export file with an identifiable time</param>
        /// <returns>The xml document containing the hierarchy</returns>
        XmlDocument ExportConfigurationEditorHierachyToXml(IConfigurationEditorNode[] nodes, DateTime timeTag);

        /// <summary>
        /// Saves the xml document from memory to XML file
        /// </summary>
        /// <param name="doc">The xml document to save.</param>
        /// <param name="fileName">The name of the file to save to.</param>
        /// <returns>True, if the save succeeded.</returns>
        bool SaveXmlToFile(XmlDocument doc, string fileName);
    }
}
