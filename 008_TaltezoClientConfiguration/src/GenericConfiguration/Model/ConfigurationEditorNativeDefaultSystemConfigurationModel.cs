/*
 * Maps a configuration context tree to editor nodes and back, and to and from an XML file.
 * BuildConfigurationEditorHierarchy walks the ConfigWrapper context (the root, or a named context)
 * and turns each context into a node whose PropertyTable holds its parameters.
 * SaveConfigurationEditorHierachy walks the edited first node and writes changed values back to
 * the matching contexts. Export writes the same node tree as nested context and parameter
 * elements, with a timeTag on the root, and Import reads that layout back as string-typed
 * properties. Node ids are dotted paths built by CreateKey from an empty prefix, so a context A
 * under the root gets the id .A.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;
using System.ComponentModel;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.Services.Configuration.Configlib;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Globalization;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model {
	public class ConfigurationEditorNativeDefaultSystemConfigurationModel : IConfigurationEditorModel {
		#region Fields

		/// <summary>
		/// The name of the context to edit; when it is null or empty, every lookup here uses the
		/// root context.
		/// </summary>
		private string configContextName;

		private bool savedWithChanges;

		#endregion Fields

		#region Constructors  

		public ConfigurationEditorNativeDefaultSystemConfigurationModel(string configContextName) {
			this.configContextName = configContextName;
		}

		#endregion Constructors  

		#region IConfigurationEditorModel Explicit Interface Member Implementations

		public TaltezoProduct Product { get; set; }

		public IConfigurationEditorResource[] GetResources() {
			// This model supplies no resources, so the result is always an empty array.
			return new IConfigurationEditorResource[] { };
		}

		/// <summary>
		/// Returns a one-element array: the whole context tree under a single node whose id and
		/// names are all Root.
		/// </summary>
		public IConfigurationEditorNode[] BuildConfigurationEditorHierarchy() {
			List<IConfigurationEditorNode> nodes = new List<IConfigurationEditorNode>();
			ConfigContext currentContext = ConfigWrapper.Instance.RootContext;
			if (!String.IsNullOrEmpty(configContextName))
				currentContext = ConfigWrapper.Instance.GetContextByName(configContextName, currentContext);

			nodes.Add((ConfigurationEditorNode)ProcessConfigurationObject(currentContext, String.Empty, "Root", "Root"));

			return nodes.ToArray();
		}

		/// <summary>
		/// When the file name is empty or the file does not exist, returns an empty array and a
		/// MinValue timestamp.
		/// </summary>
		public IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(string fileName,
		                                                                            out DateTime timeStamp) {
			XmlDocument doc = LoadXmlFromFile(fileName);
			if (doc != null) {
				return ImportConfigurationEditorHierarchyFromXml(doc, out timeStamp);
			}
			timeStamp = DateTime.MinValue;
			return new IConfigurationEditorNode[] { };
		}

		/// <summary>
		/// Gives an empty array when the root element has no name attribute, because BuildNodeTree
		/// then returns null.
		/// </summary>
		public IConfigurationEditorNode[] ImportConfigurationEditorHierarchyFromXml(XmlDocument xmlDocument,
		                                                                            out DateTime timeStamp) {
			List<IConfigurationEditorNode> nodes = new List<IConfigurationEditorNode>();
			IConfigurationEditorNode node = ProcessConfigurationObjectFromXML(xmlDocument, out timeStamp);
			if (node != null) {
				nodes.Add(node);
			}
			return nodes.ToArray();
		}

		/// <summary>
		/// Only nodes[0] is saved, and its children are matched to contexts by their Tag; an empty
		/// array throws.
		/// </summary>
		public void SaveConfigurationEditorHierachy(IConfigurationEditorNode[] nodes) {
			ConfigContext currentContext = ConfigWrapper.Instance.RootContext;
			if (!String.IsNullOrEmpty(configContextName))
				currentContext = ConfigWrapper.Instance.GetContextByName(configContextName, currentContext);

			IConfigurationEditorNode node = nodes[0];
			ProcessSaveConfigurationObject(currentContext, node);
		}

		/// <summary>
		/// The context found here is only tested for null later; if it is null, the document holds
		/// just the XML declaration.
		/// </summary>
		public XmlDocument ExportConfigurationEditorHierachyToXml(IConfigurationEditorNode[] nodes, DateTime timeTag) {
			ConfigContext currentContext = ConfigWrapper.Instance.RootContext;
			if (!String.IsNullOrEmpty(configContextName))
				currentContext = ConfigWrapper.Instance.GetContextByName(configContextName, currentContext);
			IConfigurationEditorNode node = nodes[0];

			XmlDocument document = new XmlDocument();
			XmlDeclaration doctype = document.CreateXmlDeclaration("1.0", null, null);
			document.AppendChild(doctype);
			XmlElement rootXmlElement = document.CreateElement("context");
			XmlAttribute displayName = document.CreateAttribute("name");
			displayName.Value = node.DisplayName;
			rootXmlElement.Attributes.Append(displayName);

			XmlAttribute timeTagAttribute = document.CreateAttribute("timeTag");
			// The time tag is written with the framework culture so that Import can parse it back
			// with the same culture.
			timeTagAttribute.Value = timeTag.ToString(ENFormat.FrameworkCulture);
			rootXmlElement.Attributes.Append(timeTagAttribute);

			return ProcessSaveConfigurationXMLObject(currentContext, node, document, rootXmlElement);
		}

		public virtual bool SaveXmlToFile(XmlDocument doc, string fileName) {
			if (doc != null) {
				doc.Save(fileName);
				return true;
			}
			return false;
		}

		protected virtual XmlDocument LoadXmlFromFile(string fileName) {
			XmlDocument doc = null;
			if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName)) {
				doc = new XmlDocument();
				// With no resolver, external entities and DTDs referenced by the file are not
				// resolved while loading.
				doc.XmlResolver = null;
				doc.Load(fileName);
			}
			return doc;
		}

		#endregion IConfigurationEditorModel Explicit Interface Member Implementations

		#region Methods

		/// <summary>
		/// Recurses into child contexts first, then fills this node's table with one spec and one
		/// data entry per parameter. The prefix grows by one dotted segment per level, for example
		/// prefix .A and child B give the id .A.B.
		/// </summary>
		private ConfigurationEditorNode ProcessConfigurationObject(ConfigContext configContext, string prefix, string id, string name) {
			PropertyTable table = new PropertyTable();
			ConfigurationEditorNode node = new ConfigurationEditorNode(id, name, name, String.Empty, table);
			ConfigContextCollection configContexts = new ConfigContextCollection(configContext);

			foreach (ConfigContext context in (IEnumerable)configContexts) {
				string key = CreateKey(prefix, context.Name);
				ConfigurationEditorNode childNode = ProcessConfigurationObject(context, key, key, context.Name);
				node.AddChildNode(childNode);
			}

			ConfigParamCollection configParameters = new ConfigParamCollection(configContext);
			foreach (ConfigParam configParameter in configParameters) {
				ConfigParamData data = CreateParamData(configParameter);
				PropertySpec spec = CreatePropertySpecification(configContext, configParameter);

				table.Properties.Add(spec);
				table[data.Name] = data;
			}
			return node;
		}

		/// <summary>
		/// Enum values give a ConstrainedType, a Min or Max gives a RangedType, and anything else
		/// keeps the raw value. Enum values are checked first, so a parameter with both becomes
		/// constrained.
		/// </summary>
		private static ConfigParamData CreateParamData(ConfigParam configParameter) {
			if (configParameter.MetaInfo != null) {
				ConfigMetaInfo meta = configParameter.MetaInfo;
				//ConstrainedValue
				if (IsConstrainedValue(meta)) {
					int numEnumValues = meta.GetNumEnumValues();
					ConstrainedType currentValue = new ConstrainedType();
					currentValue.Type = ConfigGeneral.ConvertMetaInfoType(meta.TypeId);
					currentValue.Value = configParameter.Value;
					// A missing StrictEnum counts as not strict.
					currentValue.Strict = meta.StrictEnum.HasValue ? meta.StrictEnum.Value : false;
					object[] constants = new object[numEnumValues];
					for (int i = 0; i < numEnumValues; i++) {
						ConfigMetaInfoEnumValue enumValue = (ConfigMetaInfoEnumValue)meta.GetEnumValue(i);
						constants[i] = enumValue.Value;
					}
					currentValue.Constraints = constants;
					return new ConfigParamData(configParameter.Name, currentValue);
				}
				//RangedValue
				else if (IsRangedValue(meta)) {
					RangedType rangedType = new RangedType();
					rangedType.Type = ConfigGeneral.ConvertMetaInfoType(meta.TypeId);
					rangedType.Value = configParameter.Value;
					// An empty bound stays null; otherwise the text is converted to the
					// parameter's type with the framework culture, and text that does not fit that
					// type throws.
					rangedType.Minimum = String.IsNullOrEmpty(meta.Min) ?
						null : Convert.ChangeType(meta.Min, rangedType.Type, ENFormat.FrameworkCulture);
					rangedType.Maximum = String.IsNullOrEmpty(meta.Max) ?
						null : Convert.ChangeType(meta.Max, rangedType.Type, ENFormat.FrameworkCulture);
					return new ConfigParamData(configParameter.Name, rangedType);
				}
			}
			return new ConfigParamData(configParameter);
		}

		/// <summary>
		/// Makes the same choice as CreateParamData, so each spec's type matches the data object
		/// stored under the same name; parameters without meta info are declared as strings.
		/// </summary>
		private static PropertySpec CreatePropertySpecification(ConfigContext configContext, ConfigParam configParameter) {
			PropertySpec property = null;
			if (configParameter.MetaInfo != null) {
				ConfigMetaInfo meta = configParameter.MetaInfo;

				Type type = null;
				Attribute[] attributes = null;

				if (IsConstrainedValue(meta)) {
					type = typeof(ConstrainedType);
					// Only enums whose StrictEnum is unset or false get the
					// ContrainedTypeConverter attribute; strict ones leave attributes null.
					if (meta.StrictEnum == null || !meta.StrictEnum.Value) {
						attributes = new Attribute[] { 
							new TypeConverterAttribute(typeof(ContrainedTypeConverter))
						};
					}
				} else if (IsRangedValue(meta)) {
					type = typeof(RangedType);
				} else {
					type = ConfigGeneral.ConvertMetaInfoType(meta.TypeId);
				}

				property = new PropertySpec(configParameter.Name, type, configContext.Name, meta.Description);
				property.Attributes = attributes;
			} else {
				property = new PropertySpec(configParameter.Name, typeof(System.String), configContext.Name);
			}
			return property;
		}

		private static bool IsConstrainedValue(ConfigMetaInfo metaInfo) {
			return ((metaInfo.GetNumEnumValues() > 0));
		}

		private static bool IsRangedValue(ConfigMetaInfo metaInfo) {
			return ((!String.IsNullOrEmpty(metaInfo.Min)) || (!String.IsNullOrEmpty(metaInfo.Max)));
		}

		private ConfigurationEditorNode ProcessConfigurationObjectFromXML(XmlDocument doc, out DateTime timeStamp) {
			if (doc != null) {
				// Expects the layout Export writes: the XML declaration first, then the root
				// context element.
				XmlNode rootNode = doc.FirstChild.NextSibling;

				XmlAttribute timeStampAttribute = rootNode.Attributes["timeTag"];
				if (timeStampAttribute != null) {
					// The text is read as UTC; a missing or unparseable timeTag leaves the
					// timestamp at DateTime.MinValue.
					DateTime.TryParse(timeStampAttribute.Value, ENFormat.FrameworkCulture,
							DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out timeStamp);
				} else {
					timeStamp = DateTime.MinValue;
				}

				return BuildNodeTree(rootNode, String.Empty, true);
			} else {
				timeStamp = DateTime.MinValue;
				return null;
			}
		}

		/// <summary>
		/// The root's id is its own name, and every other node's id is its dotted prefix; the
		/// root's children get keys from an empty prefix, for example .A.
		/// </summary>
		private ConfigurationEditorNode BuildNodeTree(XmlNode currentNode, string prefix, bool isRoot) {
			PropertyTable table = new PropertyTable();
			if (currentNode.Attributes["name"] == null)
				return null;
			string name = currentNode.Attributes["name"].Value.ToString();
			ConfigurationEditorNode node;
			if (isRoot)
				node = new ConfigurationEditorNode(name, name, name, String.Empty, table);
			else
				node = new ConfigurationEditorNode(prefix, name, name, String.Empty, table);

			// Child nodes other than context and parameter elements, such as text or comments, are
			// ignored.
			foreach (XmlNode childNode in currentNode.ChildNodes) {
				if (childNode.Name == "context") {
					// Unlike the root, a child context element without a name attribute throws
					// here before the recursive call can return null.
					string childName = childNode.Attributes["name"].Value.ToString();
					string key = CreateKey(prefix, childName);
					ConfigurationEditorNode childConfigurationEditorNode = BuildNodeTree(childNode, key, false);
					node.AddChildNode(childConfigurationEditorNode);
				} else if (childNode.Name == "parameter") {
					string paramName = childNode.Attributes["name"].Value.ToString();

					ConfigParamXMLData data = new ConfigParamXMLData(childNode);

					// Every imported spec uses type string and this context's name.
					PropertySpec spec = new PropertySpec(paramName, typeof(string), name);
					table.Properties.Add(spec);
					table[paramName] = data;
				}
			}

			return node;
		}

		private static String CreateKey(String prefix, String name) {
			return prefix + "." + name;
		}

		/// <summary>
		/// Children are saved first, each context found by its node's Tag. Then every property's
		/// parameter is looked up by name and written only when its text differs ordinally. Change
		/// records the old and new text after a write, is set to null when they are equal, and is
		/// left as it was when no parameter is found.
		/// </summary>
		private void ProcessSaveConfigurationObject(ConfigContext configContext, IConfigurationEditorNode node) {
			if (configContext != null && node != null) {
				foreach (IConfigurationEditorNode childNode in node.ChildConfigurationEditorNodes) {
					ConfigContext childContext =
						ConfigWrapper.Instance.GetContextByName(childNode.Tag, configContext);
					ProcessSaveConfigurationObject(childContext, childNode);
				}

				PropertyTable table = node.ConfigurationObject as PropertyTable;
				foreach (PropertySpec spec in table.Properties) {
					IPropertyData data = table[spec.Name];
					ConfigParam configParam = ConfigWrapper.Instance.GetParamByName(data.Name, configContext);
					if (configParam != null) {
						String oldValue = configParam.Value;
						// Wrapped values are compared by their ToString text.
						String newValue = data.Value.ToString();
						if (!String.Equals(oldValue, newValue, StringComparison.Ordinal)) {
							ConfigWrapper.Instance.SetParamByName(data.Name, data.Value.ToString(), configContext);
							data.Change = new StorageChange(oldValue, newValue, StorageChangeType.Change);
						} else {
							data.Change = null;
						}
					}
				}
			}
		}

		private XmlDocument ProcessSaveConfigurationXMLObject(ConfigContext configContext, IConfigurationEditorNode node,
			XmlDocument doc, XmlElement xmlNode) {

			if (configContext != null && node != null) {
				// Appends the filled root element after the declaration.
				doc.AppendChild(BuildXMLTree(node, xmlNode, doc));
			}
			return doc;
		}

		/// <summary>
		/// Writes child context elements first, each named by its DisplayName, then this node's
		/// parameters as parameter elements holding the value's ToString text; this nesting matches
		/// what BuildNodeTree reads.
		/// </summary>
		private XmlElement BuildXMLTree(IConfigurationEditorNode node, XmlElement xmlNode, XmlDocument doc) {
			foreach (IConfigurationEditorNode childNode in node.ChildConfigurationEditorNodes) {
				XmlElement childXmlNode = doc.CreateElement("context");
				XmlAttribute childContextName = doc.CreateAttribute("name");
				childContextName.Value = childNode.DisplayName;
				childXmlNode.Attributes.Append(childContextName);
				xmlNode.AppendChild(childXmlNode);
				BuildXMLTree(childNode, childXmlNode, doc);
			}

			PropertyTable table = node.ConfigurationObject as PropertyTable;
			foreach (PropertySpec spec in table.Properties) {
				IPropertyData data = table[spec.Name];
				XmlElement parameterNode = doc.CreateElement("parameter");
				parameterNode.SetAttribute("name", data.Name);
				parameterNode.AppendChild(doc.CreateTextNode(data.Value.ToString()));
				xmlNode.AppendChild(parameterNode);
			}
			return xmlNode;
		}


		private bool SaveFile(string filename, string text) {
			if (filename == null || text == null)
				return false;

			try {
				bool isExisting = File.Exists(filename);

				TextWriter writer = new StreamWriter(filename, false, Encoding.Default);
				writer.WriteLine(text.Replace("\n", "\r\n"));
				writer.WriteLine();
				writer.Close();

				savedWithChanges = isExisting;

				return true;
			} catch (IOException ex) {
				EventLog.WriteEntry("EngineConfig",
					string.Format("Exception saving file: {0}", ex.Message),
					EventLogEntryType.Error);

				return false;
			}
		}

		#endregion 
	}
}
