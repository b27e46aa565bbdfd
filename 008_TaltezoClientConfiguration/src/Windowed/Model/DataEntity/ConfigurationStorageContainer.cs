/*
 * Holds one node of a configuration tree: named parameters and named child containers, each found
 * by identifier, with a parent link set when a child is attached. Every typed getter and setter
 * converts to and from text and goes through GetString or SetString, which use the private generic
 * GetParameter and SetParameter over string-typed parameters. A setter skips the write when the
 * value already matches. Writing a changed value or adding a parameter raises a change flag, which
 * HasChanged also collects from the whole subtree. Containers created on demand by
 * GetChildContainer are marked new, and only new containers accept parameters that do not exist
 * yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Taltezo.ClientConfiguration.Windowed.Model.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    /// <summary>
    /// This class represent a data abstraction of a StorageContainer for the ClientConfiguration application.
    /// </summary>
    public class ConfigurationStorageContainer : IStorageContainer
    {
        #region Private fields

        /// <summary>
        /// Number format for doubles and floats; read as a .NET custom numeric format it keeps four
        /// decimals and adds up to three more, so 1.5 becomes "1.5000".
        /// </summary>
        private const string FORMAT = "0.0000###";

        private string m_Identifier;

        /// <summary>
        /// Set by the parent's AddChildContainer; stays null for a root container.
        /// </summary>
        private IStorageContainer m_Parent;

        /// <summary>
        /// Keyed by each parameter's Identifier with the default case-sensitive ordinal string
        /// comparer; AddParameter keeps the keys unique.
        /// </summary>
        private Dictionary<string, IStorageParameter> m_Parameters;

        /// <summary>
        /// Children are keyed the same way, so GetChildContainer and DeleteChildContainer match
        /// identifiers case-sensitively while FindDescendant ignores case.
        /// </summary>
        private Dictionary<string, IStorageContainer> m_Children;

        /// <summary>
        /// Records only this container's own changes; HasChanged combines it with the state of the
        /// children.
        /// </summary>
        private bool m_HasChanged;

        // TRUE if this storagecontainer is 'new'. I.e. it have been created by
        // using the GetChildContainer method with the second parameter - 'create' - set to true.
        private bool m_IsNew;
        #endregion

        #region ctor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationStorageContainer(string identifier) : this(identifier, false)
        {
        }

        /// <summary>
        /// With isNew true, SetParameter adds a parameter that is missing instead of failing.
        /// </summary>
        public ConfigurationStorageContainer(string identifier, bool isNew)
        {
            this.m_Identifier = identifier;
            this.m_Parameters = new Dictionary<string, IStorageParameter>();
            this.m_Children = new Dictionary<string, IStorageContainer>();
            this.m_IsNew = isNew;
        }

        #endregion

        #region IStorageContainer Members

        public string Identifier
        {
            get { return this.m_Identifier; }
        }

        public IStorageContainer Parent
        {
            get { return this.m_Parent; }
            protected set { this.m_Parent = value; }
        }

        public ICollection<IStorageContainer> ChildContainers
        {
            get { return this.m_Children.Values; }
        }

        public ICollection<IStorageParameter> Parameters
        {
            get { return this.m_Parameters.Values; }
        }

        public bool HasChanged
        {
            get
            {
                bool bChanged = false;
                // Skips walking the children when this container has already changed.
                if (!m_HasChanged) 
                {
                    // The first child reporting HasChanged ends the search, and because each child
                    // evaluates this same property, the check covers all descendants.
                    IStorageContainer result = m_Children.Values.FirstOrDefault(candidate => candidate.HasChanged);
                    bChanged = result != null;
                }

                return m_HasChanged || bChanged;
            }
        }

        public bool MarkedForDeletion { get; set; }

        public bool AddParameter(IStorageParameter parameter)
        {
            bool bResult = false;
            // Only ConfigurationParameter instances are stored; any other implementation, a null,
            // or an identifier already present yields false and leaves the container untouched.
            ConfigurationParameter configurationParameter = parameter as ConfigurationParameter;
            if (configurationParameter != null && !this.m_Parameters.ContainsKey(configurationParameter.Identifier))
            {
                this.m_Parameters.Add(configurationParameter.Identifier, configurationParameter);
                this.m_HasChanged = true;
                bResult = true;
            }

            return bResult;
        }

        public string GetString(string identifier)
        {
            bool bDummy;
            // A missing or non-string parameter yields the empty default passed through
            // ValueToDisplay.
            return this.GetString(identifier, string.Empty, out bDummy);
        }

        public string GetString(string identifier, string defaultValue, out bool bResult)
        {
            // GetParameter<string> succeeds only for parameters whose Type is string, so bResult
            // is false both for a missing identifier and for a parameter of another type; the
            // default is converted for display as well.
            string sResult = this.GetParameter(identifier, defaultValue, out bResult);
            return DataTransferUtility.ValueToDisplay(sResult);
        }

        public bool SetString(string identifier, string value)
        {
            // The value is first turned into its stored form, then "!" and "$" are removed and the
            // ends trimmed, so " a!b " is stored as "ab".
            value = DataTransferUtility.ValueToConfig(value);

            // Special handling, make into string builder, replace ! and $, set back into string
            StringBuilder builder = new StringBuilder(value);
            builder.Replace("!", string.Empty);
            builder.Replace("$", string.Empty);
            value = builder.ToString().Trim();

            // Compared with what GetString returns; an exact ordinal match counts as success
            // without touching the parameter or the change flag.
            string current = this.GetString(identifier);
            return string.Equals(current, value, StringComparison.Ordinal) || this.SetParameter(identifier, value);
        }

        public double GetDouble(string identifier)
        {
            bool bDummy;
            return this.GetDouble(identifier, double.NaN, out bDummy);
        }

        public double GetDouble(string identifier, double defaultValue, out bool bResult)
        {
            // The default travels through GetString as text; when the lookup fails, bResult is
            // false and defaultValue itself is returned without parsing.
            string sResult = this.GetString(identifier, ENFormat.DoubleToString(defaultValue, FORMAT, "NaN"), out bResult);
            if (bResult && !string.IsNullOrEmpty(sResult))
            {
                return ENFormat.StringToDouble(sResult);
            }

            return defaultValue;
        }

        public bool SetDouble(string identifier, double value)
        {
            // A missing parameter reads as NaN, and NaN equals nothing, so setting a missing value
            // always reaches SetString; a stored 1.5 set to 1.5 returns true without writing.
            double current = this.GetDouble(identifier);
            return current == value || this.SetString(identifier, ENFormat.DoubleToString(value, FORMAT, "NaN"));
        }

        public float GetFloat(string identifier)
        {
            bool bDummy;
            return this.GetFloat(identifier, float.NaN, out bDummy);
        }

        public float GetFloat(string identifier, float defaultValue, out bool bResult)
        {
            string sResult = this.GetString(identifier, ENFormat.FloatToString(defaultValue, FORMAT), out bResult);
            if (bResult && !string.IsNullOrEmpty(sResult))
            {
                return ENFormat.StringToFloat(sResult);
            }

            return defaultValue;
        }

        public bool SetFloat(string identifier, float value)
        {
            // Same rule as SetDouble: a missing float reads as NaN and is never equal, so the
            // write is always attempted.
            float current = this.GetFloat(identifier);
            return current == value || this.SetString(identifier, ENFormat.FloatToString(value, FORMAT, "NaN"));
        }

        public int GetInteger(string identifier)
        {
            bool bDummy;
            // The short form uses int.MinValue to mean a missing or unreadable value.
            return this.GetInteger(identifier, int.MinValue, out bDummy);
        }

        public int GetInteger(string identifier, int defaultValue, out bool bResult)
        {
            string sResult = this.GetString(identifier, defaultValue.ToString(ENFormat.FrameworkCulture), out bResult);
            if (bResult && !string.IsNullOrEmpty(sResult))
            {
                int value = defaultValue;
                // Parsing uses ENFormat.FrameworkCulture, the same culture SetInteger writes with.
                if (int.TryParse(sResult, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                {
                    return value;
                }

                // Text that is not an integer, such as "1.5", reports false and returns
                // defaultValue.
                bResult = false;
                value = defaultValue;
                return value;
            }

            return defaultValue;
        }

        public bool SetInteger(string identifier, int value)
        {
            int current = this.GetInteger(identifier);
            return current == value || this.SetString(identifier, value.ToString(ENFormat.FrameworkCulture));
        }

        public bool GetBoolean(string identifier)
        {
            bool bDummy;
            return this.GetBoolean(identifier, false, out bDummy);
        }

        public bool GetBoolean(string identifier, bool defaultValue, out bool bResult)
        {
            string sResult = this.GetString(identifier, defaultValue.ToString(ENFormat.FrameworkCulture), out bResult);
            if (bResult && !string.IsNullOrEmpty(sResult))
            {
                bool value = defaultValue;
                // bool.TryParse accepts "True" and "False" in any case; for other text it sets
                // value to false, so the result is false with bResult false even when defaultValue
                // is true.
                bResult = bool.TryParse(sResult, out value);
                return value;
            }

            return defaultValue;
        }

        public bool SetBoolean(string identifier, bool value)
        {
            bool current = this.GetBoolean(identifier);
            // A missing boolean reads as false, so in a new container SetBoolean(id, false) would
            // otherwise short-circuit and never create the parameter. The extra condition forces
            // the write unless the container is not new or already holds the parameter.
            return (current == value && (!this.m_IsNew || this.ContainsParameter(identifier))) || this.SetString(identifier, value.ToString(ENFormat.FrameworkCulture));
        }

        public IStorageParameter GetParameter(string identifier)
        {
            IStorageParameter param = null;
            // Leaves param null when the identifier is absent, so callers get null.
            this.m_Parameters.TryGetValue(identifier, out param);
            return param;
        }

        public IStorageContainer FindDescendant(string identifier)
        {
            // Searches depth-first and checks itself before its children, ignoring case; the first
            // match in dictionary enumeration order wins.
            if (string.Equals(this.Identifier, identifier, StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            foreach (IStorageContainer child in this.ChildContainers)
            {
                IStorageContainer found = child.FindDescendant(identifier);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void AddChildContainer(IStorageContainer childContainer)
        {
            ConfigurationStorageContainer configContainer = childContainer as ConfigurationStorageContainer;
            // A duplicate identifier is ignored without any signal, and the child's Parent is left
            // as it was.
            if (configContainer != null && !this.m_Children.ContainsKey(childContainer.Identifier))
            {
                configContainer.Parent = this;
                this.m_Children.Add(configContainer.Identifier, configContainer);
            }
        }

        /// <summary>
        /// GetChidContainer behavior: identical with GetChildContainer(identifier, false)
        /// </summary>
        public IStorageContainer GetChildContainer(string identifier)
        {
            return this.GetChildContainer(identifier, false);
        }

        /// <summary>
        /// Return the child with identifier as ID. If not found and 'create' parameter is set to true, create a new container
        /// and return it from this function (and add it as a child container), otherwise return null.
        /// </summary>
        public IStorageContainer GetChildContainer(string identifier, bool create)
        {
            IStorageContainer childContainer = null;
            if (!this.m_Children.TryGetValue(identifier, out childContainer))
            {
                // Desired container not found
                if (create)
                {
                    // Created as new so its setters can add parameters; AddChildContainer links it
                    // to this container as its parent.
                    childContainer = new ConfigurationStorageContainer(identifier, true);
                    this.AddChildContainer(childContainer);
                }
            }

            return childContainer;
        }



        public bool DeleteChildContainer(string identifier)
        {
            // Returns false when no child has that identifier; removing a child does not raise
            // this container's change flag.
            return this.m_Children.Remove(identifier);
        }

        public bool DeleteChildContainer(IStorageContainer subContainer)
        {
            // A null container gives false without any lookup.
            return subContainer != null && this.DeleteChildContainer(subContainer.Identifier);
        }

        public bool ContainsParameter(string identifier)
        {
            return this.m_Parameters.ContainsKey(identifier);
        }
        #endregion

        #region Private helpers

        #region Get/Set parameters

        private T GetParameter<T>(string identifier, T defaultValue, out bool bResult)
        {
            T value = defaultValue;
            bResult = false;
            if (this.m_Parameters != null)
            {
                IStorageParameter param = null;
                // The parameter's Type must equal T exactly; a parameter stored with another type
                // is treated like a missing one, and the default is returned.
                if (this.m_Parameters.TryGetValue(identifier, out param) && typeof(T) == param.Type)
                {
                    value = (T)param.Value;
                    bResult = true;
                }
            }

            return value;
        }

        private bool SetParameter<T>(string identifier, T value)
        {
            bool bResult = false;
            if (this.m_Parameters != null)
            {
                IStorageParameter param = null;
                if (this.m_Parameters.TryGetValue(identifier, out param))
                {
                    try
                    {
                        // Assigns only when the stored value differs, so writing the same value
                        // leaves the change flag as it was while still counting as success.
                        if ((param.Value == null && value != null) || !param.Value.Equals(value))
                        {
                            param.Value = value;
                            this.m_HasChanged = true;
                        }

                        bResult = true;
                    }
                    catch (ArgumentException)
                    {
                        // An ArgumentException raised while comparing or assigning becomes a false
                        // result, and the change flag is left unchanged.
                        bResult = false;
                    }
                }
                else
                {
                    // identifier doesn't exist in current container.
                    if (this.m_IsNew)
                    {
                        // In a new container the missing parameter is created with this value; the
                        // add result becomes both the change flag and the return value.
                        this.m_HasChanged = this.AddParameter(new ConfigurationParameter(identifier, value));
                        return this.m_HasChanged;
                    }

                    // Containers not created as new cannot gain parameters through the setters.
                    return false;
                }
            }

            return bResult;
        }

        #endregion

        #endregion
    }
}
