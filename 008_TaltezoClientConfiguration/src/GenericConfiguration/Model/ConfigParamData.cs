/*
 * Holds a configuration parameter as a name and a value for the configuration editor, built either
 * from a ConfigParam or from an XML parameter node. Both classes give the same IPropertyData
 * shape: the name is fixed at construction, while Value and Change can be set afterwards.
 */
using System;
using System.Xml;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Data class wrapping ConfigParams
    /// </summary>
    public class ConfigParamData : ConfigurationObject.IPropertyData
    {
        private String _name;
        /// <summary>
        /// Typed as object and assigned as given, so it holds whatever ConfigParam.Value or the
        /// caller supplies.
        /// </summary>
        private Object _value;

        #region ctors

        public ConfigParamData(ConfigParam configParam)
        {
            _name = configParam.Name;
            _value = configParam.Value;
        }

        public ConfigParamData(string name, object value)
        {
            _name = name;
            _value = value;
        }
        #endregion

        #region Getters/Setters

        public String Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Get the value of the ConfigParam
        /// </summary>
        public Object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        /// <summary>
        /// Neither constructor sets it, so it holds its type's default until a caller assigns it.
        /// </summary>
        public Taltezo.HmiLib.VesselShape.Model.StorageChange Change
        {
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// Data class wrapping ConfigParamXMLs
    /// </summary>
    public class ConfigParamXMLData : IPropertyData
    {
        private String _name;
        private Object _value;

        #region ctors

        public ConfigParamXMLData(XmlNode paramNode)
        {
            // Reads the node's name attribute; for a node without one, Attributes["name"] is null
            // and this line throws. The value is the node's inner text, so here it is always a
            // string, unlike in ConfigParamData.
            _name = paramNode.Attributes["name"].Value.ToString();
            _value = paramNode.InnerText;
        }
        #endregion

        #region Getters/Setters

        public string Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// Get the value of the ConfigParamXML
        /// </summary>
        public Object Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public Taltezo.HmiLib.VesselShape.Model.StorageChange Change
        {
            get;
            set;
        }

        #endregion

    }
}
