namespace Taltezo.HmiLib.VesselShape.Model
{
    using System;
    using System.Collections.Generic;
    using Taltezo.Services.Configuration.Configlib;
    using HmiLib.VesselShape.Common.Utility;

    /// <summary>
    /// Context storage container class that may contain child storage containers.
    /// </summary>
    public class ContextStorageContainer : IStorageContainer
    {
        /// <summary>
        /// Each container wraps one config context. Parameters are captured at construction, while
        /// the Get and Set methods read and write the context directly.
        /// </summary>
        ConfigContext _configContext;
        IStorageContainer _parent;
        Dictionary<string, IStorageContainer> _children;
        Dictionary<string, IStorageParameter> _parameters;
        private bool _hasChanged;

        /// <summary>
        /// Creates a container that also loads all child containers.
        /// </summary>
        public ContextStorageContainer(ConfigContext configContext)
            : this(configContext, true) 
        {
        }

        /// <summary>
        /// This constructor also can be used to create a container where there is no need to load all childs. 
        /// Use this with carefull, since it will give you potential seeming confincistenices. 
        /// </summary>
        /// <param name="configContext"></param>
        /// <param name="loadChildren"></param>
        public ContextStorageContainer(ConfigContext configContext, bool loadChildren)
        {
            // Parameters are created before children. Each child builds its own subtree through
            // Create, so the whole tree is loaded at construction.
            _children = new Dictionary<string, IStorageContainer>();
            _parameters = new Dictionary<string, IStorageParameter>();
            _configContext = configContext;

            // CreateParameters goes through AddParameter, which sets _hasChanged. A freshly built
            // container with any parameter therefore reports HasChanged as true.
            CreateParameters();

            // With loadChildren false, ChildContainers is empty. FindDescendant, GetChildContainer
            // and DeleteChildContainer(string) then see no children even if the context has
            // sub-contexts.
            if (loadChildren)
            {
                CreateChildren();
            }
        }

        /// <summary>
        /// CreateChildren
        /// </summary>
        private void CreateChildren()
        {
            // Clearing first makes a repeat call rebuild the children rather than duplicate them.
            // AddChildContainer keeps only the first sub-context of a given name.
            _children.Clear();

            ConfigContextCollection context = new ConfigContextCollection(_configContext);
            foreach (ConfigContext subContext in context)
            {
                IStorageContainer child = Create(subContext);
                AddChildContainer(child);
            }
        }

        /// <summary>
        /// Create Parameters
        /// </summary>
        private void CreateParameters()
        {
            _parameters.Clear();

            ConfigParamCollection parameters = new ConfigParamCollection(_configContext);
            foreach (ConfigParam param in parameters)
            {
                // Every parameter is typed as string with no description, so its Value setter
                // accepts only strings.
                IStorageParameter parameter = new ContextStorageParameter(param, string.Empty, typeof(string));
                AddParameter(parameter);
            }
        }

        /// <summary>
        /// Always loads the full child tree.
        /// </summary>
        public static IStorageContainer Create(ConfigContext configContext)
        {
            return new ContextStorageContainer(configContext);
        }

        /// <summary>
        /// Gets the parent container.
        /// </summary>
        /// <value>The parent container.</value>
        public IStorageContainer Parent
        {
            get
            {
                return _parent;
            }
            protected set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Gets a collection of child containers that are a part of this container.
        /// </summary>
        /// <value>The child containers.</value>
        public ICollection<IStorageContainer> ChildContainers
        {
            get
            {
                return _children.Values;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that is a part of this container.
        /// </summary>
        /// <value>The parameters.</value>
        public ICollection<IStorageParameter> Parameters
        {
            get
            {
                return _parameters.Values;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any of the contained parameters or descendent containers has changed.
        /// </summary>
        /// <value><c>true</c> if any of the contained parameters or descendent containers has changed; otherwise, <c>false</c>.</value>
        public bool HasChanged
        {
            get 
            {
                bool bChildrenHasChanged = false;

                // The own flag is checked first, so the recursive walk of the children is skipped
                // when it is already set. The walk stops at the first changed child.
                if (!_hasChanged)
                {
                    foreach (var child in _children.Values)
                    {
                        if (child.HasChanged)
                        {
                            bChildrenHasChanged = true;
                            break;
                        }
                    }
                }
                
                return _hasChanged || bChildrenHasChanged; 
            }
        }

        /// <summary>
        /// Gets a value indicating whether this container is marked for deletion.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is marked for deletion; otherwise, <c>false</c>.
        /// </value>
        public bool MarkedForDeletion { get; set; }

        /// <summary>
        /// Adds the parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if parameter was added correctly, false otherwise</returns>
        public bool AddParameter(IStorageParameter parameter)
        {
            bool success = false;

            // Duplicate identifiers and parameters of other IStorageParameter types are rejected,
            // and the method returns false.
            if (parameter != null && !_parameters.ContainsKey(parameter.Identifier))
            {
                ContextStorageParameter param = parameter as ContextStorageParameter;

                if (param != null)
                {
                    _parameters.Add(parameter.Identifier, param);
                    _hasChanged = true;
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Deletes a child container from this container.
        /// </summary>
        /// <param name="identifier">The identifier for the child container to remove.</param>
        /// <returns>True if it was successful, false otherwise</returns>
        public bool DeleteChildContainer(string identifier)
        {
            bool success = false;
            IStorageContainer childContainer = null;

            // An unknown identifier returns false without touching the configuration.
            if (_children.TryGetValue(identifier, out childContainer))
            {
                success = DeleteChildContainer(childContainer);
            }

            return success;
        }

        /// <summary>
        /// Deletes a child container from this container.
        /// </summary>
        /// <param name="subContainer">The child container to remove.</param>
        /// <returns>True if it was successful, false otherwise</returns>
        public bool DeleteChildContainer(IStorageContainer subContainer)
        {
            bool success = false;
            // The context is deleted from the configuration before the child is removed. Success
            // requires both steps, and nothing happens if the context is not found.
            ConfigContext context = ConfigWrapper.Instance.GetContextByName(subContainer.Identifier, _configContext);

            if (context != null)
            {
                success = ConfigWrapper.Instance.DeleteContext(context);
                if (_children != null)
                {
                    success &= _children.Remove(subContainer.Identifier);
                }
            }

            return success;
        }

        /// <summary>
        /// Gets a parameter value as a double.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">Default value to use if the identifier could not be found or is invalid.</param>
        /// <param name="bResult">If operation was successful</param>
        /// <returns>The value contained in the container.</returns>
        public double GetDouble(string identifier, double defaultValue, out bool bResult)
        {
            // Reads the config context directly, not the parameters captured at construction.
            return ConfigGeneral.GetDoubleParam(_configContext, identifier, defaultValue, out bResult);
        }

        public double GetDouble(string identifier)
        {
            return ConfigGeneral.GetDoubleParam(_configContext, identifier);
        }

        /// <summary>
        /// Gets a parameter value as a float.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">Default value to use if the identifier could not be found or is invalid.</param>
        /// <param name="bResult">If operation was successful</param>
        /// <returns>The value contained in the container.</returns>
        public float GetFloat(string identifier, float defaultValue, out bool bResult)
        {
            // The stored double is narrowed to float, so precision beyond float is lost.
            return Convert.ToSingle(ConfigGeneral.GetDoubleParam(_configContext, identifier, defaultValue, out bResult));
        }

        public float GetFloat(string identifier)
        {
            return Convert.ToSingle(ConfigGeneral.GetDoubleParam(_configContext, identifier));
        }

        /// <summary>
        /// Gets the integer.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">Default value to use if the identifier could not be found or is invalid.</param>
        /// <param name="bResult">If operation was successful</param>
        /// <returns>The value contained in the container.</returns>
        public int GetInteger(string identifier, int defaultValue, out bool bResult)
        {
            return ConfigGeneral.GetIntegerParam(_configContext, identifier, defaultValue, out bResult);
        }

        public int GetInteger(string identifier)
        {
            return ConfigGeneral.GetIntegerParam(_configContext, identifier);
        }


        /// <summary>
        /// Gets a parameter value as a string.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">Default value to use if the identifier could not be found or is invalid.</param>
        /// <param name="bResult">If operation was successful</param>
        /// <returns>The value contained in the container.</returns>
        public string GetString(string identifier, string defaultValue, out bool bResult)
        {
            return ConfigGeneral.GetStringParam(_configContext, identifier, defaultValue, out bResult);
        }

        public string GetString(string identifier)
        {
            return ConfigGeneral.GetStringParam(_configContext, identifier);
        }

        /// <summary>
        /// Gets a parameter value as a bool.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="defaultValue">Default value to use if the identifier could not be found or is invalid.</param>
        /// <param name="bResult">If operation was successful</param>
        /// <returns>
        /// The value contained in the container.
        /// </returns>
        public bool GetBoolean(string identifier, bool defaultValue, out bool bResult)
        {
            return ConfigGeneral.GetBooleanParam(_configContext, identifier, defaultValue, out bResult);
        }

        public bool GetBoolean(string identifier)
        {
            return ConfigGeneral.GetBooleanParam(_configContext, identifier);
        }


        /// <summary>
        /// Finds a descendant container given its full identifier (dot-separated).
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>A reference to a storage container if one exists.</returns>
        public IStorageContainer FindDescendant(string identifier)
        {
            // Identifiers are compared ordinally, so case matters. The search is depth-first and
            // returns the first match found.
            if (string.CompareOrdinal(Identifier, identifier) == 0)
            {
                return this;
            }

            foreach (var child in ChildContainers)
            {
                IStorageContainer descendant = child.FindDescendant(identifier);
                if (descendant != null)
                {
                    return descendant;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a child container.
        /// </summary>
        /// <param name="childContainer">The child container to add.</param>
        public void AddChildContainer(IStorageContainer childContainer)
        {
            // Only ContextStorageContainer children are accepted, and a duplicate identifier is
            // ignored without error.
            ContextStorageContainer container = childContainer as ContextStorageContainer;

            if (container != null && !_children.ContainsKey(container.Identifier))
            {
                container.Parent = this;
                _children.Add(container.Identifier, container);
            }
        }

        /// <summary>
        /// Gets the child container.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="create">If the container should be created if it does not exist.</param>
        /// <returns>Vessel model data container</returns>
        public IStorageContainer GetChildContainer(string identifier, bool create)
        {
            IStorageContainer childContainer = null;

            if (_children.ContainsKey(identifier))
            {
                childContainer = _children[identifier];
            }
            else if (create)
            {
                // The context is created in the configuration immediately, and the new container
                // loads its own subtree.
                ConfigContext context = ConfigGeneral.GetOrCreateContext(identifier, _configContext);
                childContainer = new ContextStorageContainer(context);
                _children.Add(identifier, childContainer);
            }

            return childContainer;
        }

        /// <summary>
        /// Gets the child container.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>Vessel model data container</returns>
        public IStorageContainer GetChildContainer(string identifier)
        {
            return GetChildContainer(identifier, false);
        }

        /// <summary>
        /// Gets the identifier for the container.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier
        {
            get { return _configContext.Name; }
        }

        /// <summary>
        /// Sets the value of a double parameter.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="value">The value of the parameter.</param>
        public bool SetDouble(string identifier, double value)
        {
            // An unchanged value returns true without writing or marking a change. A differing
            // value marks the container changed even if the write then fails.
            if (!this.GetDouble(identifier).Equals(value))
            {
                _hasChanged = true;
                return ConfigGeneral.SetDoubleParam(_configContext, identifier, value);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the value of a float parameter.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="value">The value of the parameter.</param>
        public bool SetFloat(string identifier, float value)
        {
            // The comparison is done on floats, so a stored double that rounds to the same float
            // counts as unchanged.
            if (!this.GetFloat(identifier).Equals(value))
            {
                _hasChanged = true;
                return ConfigGeneral.SetDoubleParam(_configContext, identifier, value);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the value of an integer parameter.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="value">The value of the parameter.</param>
        public bool SetInteger(string identifier, int value)
        {
            if (!this.GetInteger(identifier).Equals(value))
            {
                _hasChanged = true;
                return ConfigGeneral.SetIntegerParam(_configContext, identifier, value);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the value of a string parameter.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="value">The value of the parameter.</param>
        public bool SetString(string identifier, string value)
        {
            string orgValue = this.GetString(identifier);
            // The comparison is ordinal and case-sensitive, and equal strings are not written.
            if (!orgValue.Equals(value))
            {
                _hasChanged = true;
                return ConfigGeneral.SetStringParam(_configContext, identifier, value);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the value of a boolean parameter
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="value">The value of the parameter.</param>
        public bool SetBoolean(string identifier, bool value)
        {
            if (!GetInteger(identifier).Equals(value))
            {
                _hasChanged = true;
                return ConfigGeneral.SetBooleanParam(_configContext, identifier, value);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns></returns>
        public IStorageParameter GetParameter(string identifier)
        {
            IStorageParameter parameter = null;
            // Returns null for an unknown identifier. Only parameters present at construction or
            // added later are found.
            _parameters.TryGetValue(identifier, out parameter);

            return parameter;
        }

        /// <summary>
        /// Determines whether the parameter exists in the context.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>True of parameter is contained, false otherwise</returns>
        public bool ContainsParameter(string identifier)
        {
            return _parameters.ContainsKey(identifier);
        }
    }
}
