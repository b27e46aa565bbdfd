/*
 * Wraps one XML parameter element as editable property data; the name comes from its name
 * attribute, and the value starts as the element's inner text, so every imported value is a
 * string.
 */
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;
using Taltezo.HmiLib.VesselShape.Model;
using System.Xml;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model {
    public class ConfigParamXMLData : IPropertyData {
        private string _name;
        private object _value;

        public ConfigParamXMLData(XmlNode paramNode) {
            // Throws if the element has no name attribute, because the attribute indexer then
            // returns null.
            _name = paramNode.Attributes["name"].Value.ToString();
            _value = paramNode.InnerText;
        }

        #region IEntityData Members

        public string Name {
            get { return _name; }
        }

        public object Value {
            get { return _value; }
            set { _value = value; }
        }

        public StorageChange Change { get; set; }

        #endregion
    }
}
