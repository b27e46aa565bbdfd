using System;
using System.Xml;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
	/// <summary>
	/// Product is settable on the model, so a caller can set it before building or importing a
	/// hierarchy.
	/// </summary>
	public interface IConfigurationEditorModel
	{
		IConfigurationEditorResource[] GetResources();
		IConfigurationEditorNode[] BuildConfigurationEditorHierarchy();
		/// <summary>
		/// Both import overloads return the node array and pass the configuration's time stamp out
		/// separately.
		/// </summary>
		IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(string fileName, out DateTime timeStamp);
		IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(XmlDocument xmlDocument, out DateTime timeStamp);
		TaltezoProduct Product { get; set; }
        void SaveConfigurationEditorHierachy(IConfigurationEditorNode[] nodes);
		/// <summary>
		/// The time tag is written into the exported document, and the document can then be written
		/// to disk with SaveXmlToFile.
		/// </summary>
		XmlDocument ExportConfigurationEditorHierachyToXml(IConfigurationEditorNode[] nodes, DateTime timeTag);
		bool SaveXmlToFile(XmlDocument doc, string fileName);
	}

	/// <summary>
    /// Configuration editor node interface
    /// </summary>
	public interface IConfigurationEditorNode
	{
		/// <summary>
		/// Identifies the node. The view's AddConfigurationEditorNode takes a node id and its
		/// parent's id, so the id presumably needs to be unique.
		/// </summary>
		string Id { get; }
		string DisplayName { get; }
		/// <summary>
		/// String tag that can be used to identify the node
		/// </summary>
		string Tag { get; }
		/// <summary>
		/// Links the node to a resource returned by GetResources through a matching resource Id.
		/// </summary>
		string ResourceId { get; }
		IConfigurationEditorNode[] ChildConfigurationEditorNodes { get; }
		void AddChildNode(IConfigurationEditorNode childNode);
		void RemoveChildNode(IConfigurationEditorNode childNode);
		void ClearChildren();
		/// <summary>
		/// Settable, so the object shown for a node can be replaced after the node is built.
		/// </summary>
		IConfigurationObject ConfigurationObject { get; set; }
		IConfigurationOperation[] ConfigurationOperations { get; }
	}

	/// <summary>
	/// Configuration editor resource
	/// </summary>
	public interface IConfigurationEditorResource
	{
		string Id { get; }
		object Resource { get; }
	}

    /// <summary>
    /// Interface that must be implemented in order to be a generic configuration object
    /// </summary>
	public interface IConfigurationObject
	{
		/// <summary>
		/// Raised when the object's values change.
		/// </summary>
		event EventHandler Modified;
	}

/// <summary>
/// interface for operations that can be invoked on a visible configuration object
/// </summary>
	public interface IConfigurationOperation
	{
		string Id { get; }
		string DisplayName { get; }
		void Invoke();
	}

    /// <summary>
    /// Interface to set up a lookup dictionary
    /// </summary>
    public interface ILookupSupport
    {
        /// <summary>
        /// Should return all <b>LookupItem</b>s for the specified property
        /// </summary>
        /// <param name="propertyName">The name of the property to which the lookup will be set</param>
        /// <returns>An array of pairs of key/name</returns>
        /// <example>=> lookupItems[0].Key = "1" : lookupItems[0].Name = "Nav1"</example>
        LookupItem[] GetLookupItems(string propertyName);
    }
}
