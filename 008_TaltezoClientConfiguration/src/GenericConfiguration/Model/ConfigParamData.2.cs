/*
 * представляет информационный параметр конфинурации.
 * реализует интерфейс IPropertyData используемый в модели для класса PropertyTable.
*/
using Taltezo.Services.Configuration.Configlib;
using Taltezo.ClientConfiguration.GenericConfiguration.Model.ConfigurationObject;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model {
    /// <summary>
    /// Keeps a parameter name that cannot change after construction and a value the editor may
    /// replace; Change stays null until a save compares the old and new text and records the
    /// result.
    /// </summary>
    public class ConfigParamData : IPropertyData {
        private string _name;
        private object _value;

        /// <summary>
        /// Reads the parameter's name and plain value once, at construction time.
        /// </summary>
        public ConfigParamData(ConfigParam configParam) {
            _name = configParam.Name;
            _value = configParam.Value;
        }

        /// <summary>
        /// Used when the value is wrapped, such as a ConstrainedType or RangedType built from meta
        /// info, in place of the parameter's plain value.
        /// </summary>
        public ConfigParamData(string name, object value) {
            _name = name;
            _value = value;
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
