namespace Taltezo.HmiLib.VesselShape.Model
{
    using System;
    using Taltezo.Services.Configuration.Configlib;

    using HmiLib.VesselShape.Common.Utility;

    /// <summary>
    /// A storage container of configuration file parameter.
    /// </summary>
    public class ContextStorageParameter : IStorageParameter
    {
        ConfigParam _configParam;
        string _description;
        Type _type;
        IStorageParameterValidator _validator;
        
        public ContextStorageParameter(ConfigParam configParam, string description, Type type)
        {
            _configParam = configParam;
            _description = description;
            _type = type;

            // A validator is created only when the parameter has meta info; otherwise Validator
            // returns null.
            if (configParam.MetaInfo != null)
            {
                Type t = ConfigGeneral.ConvertMetaInfoType(configParam.MetaInfo.TypeId);
                _validator = new ConfigurationParameterValidator(t, configParam.MetaInfo);
            }
        }

        /// <summary>
        /// Gets the identifier of the parameter.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier
        {
            get { return _configParam.Name; }
        }

        /// <summary>
        /// Gets the description of the parameter.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
        {
            get { return _type; }
        }

        
        public object Value
        {
            get 
            {
                // Returns the raw config text whatever _type says.
                return _configParam.Value; 
            }
            set 
            {
                // The type must match exactly, so subclasses are rejected, and the value must not
                // be null. It is stored as its ToString() text.
                if (value.GetType() == _type)
                {
                    ConfigWrapper.Instance.SetParam(_configParam, value.ToString());
                }
                else
                {
                    throw new ArgumentException("Value has wrong type. Expected " + _type.ToString(), "value");
                }
            }
        }

        /// <summary>
        /// Gets the validator connected to this parameter.
        /// </summary>
        /// <value>The validator.</value>
        public IStorageParameterValidator Validator
        {
            get
            {
                return _validator;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how the contents have changed.
        /// </summary>
        /// <value>
        /// The change.
        /// </value>
        public StorageChange Change { get; set; }
    }
}
