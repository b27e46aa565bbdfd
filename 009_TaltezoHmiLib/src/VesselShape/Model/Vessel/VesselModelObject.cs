using System;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
	/// <summary>
	/// Provides access to vessel specifications and dimensions.
	/// </summary>
	public class VesselModelObject : IVesselModelObject
	{
		private string _contextName;
        private float _loa;
        private float _beam;
        private float _depth;
		private PointF3D _vesselModelOffset;
		
		private string _shapeDrawingFormat;
		private string _shapeData;
        private SymbolShape _shapeType;

        private IVesselShapeSpecification _specification;
		
		private System.Collections.Generic.Dictionary<String, IStorageParameterValidator> _validators;

		/// <summary>
		/// Create a new VesselModelObject
		/// </summary>
		public VesselModelObject(string contextName)
		{
			_contextName = contextName;
			// Validators are filled by Load; until then every Validate call falls back to the
			// built-in ranges.
			_validators = new System.Collections.Generic.Dictionary<string, IStorageParameterValidator>();
		}

		/// <summary>
		/// Vessel Shape data
		/// </summary>
		public string Data
		{
			get { return _shapeData; }
		}

		/// <summary>
		/// True if the ShapeData is remote.
		/// </summary>
		public bool IsVesselShapeLocatedRemote
		{
            // Throws if no specification has been loaded yet, because _shapeData is null until
            // LoadSpecification runs.
            get { return _shapeData.ToLower() == "remote"; }
		}

		/// <summary>
		/// True if the current ShapeType is 'Customized'.
		/// </summary>
		public bool IsVesselShapeCustomized
		{
            get { return _shapeType == SymbolShape.Custom; } 
        }

		/// <summary>
		/// LOA. The Length Over All dimension of the vessel in meters
		/// </summary>
        public float LOA
		{
            get { return _loa; }
            set { _loa = value; }
		}

		/// <summary>
		/// Beam dimension of the vessel in meters
		/// </summary>
		public float Beam
		{
            get { return _beam; }
            set { _beam = value; }
		}

		/// <summary>
		/// Height. Dimension of vessel from waterline to top of canopy/texture
		/// </summary>
		public float Height
		{
            get { return _depth; }
            set { _depth = value; }
		}
		
		/// <summary>
		/// Offsets the vessel model from origo.
		/// </summary>
		public PointF3D VesselModelOffset
		{
			get { return _vesselModelOffset; }
			set { _vesselModelOffset = value; }
		}

        public float ProximityLimit
        { get; set; }

        public ushort VesselModelChecksum { get; set; }

        /// <summary>
        /// For the movable ship, this attribute access stored vessel specification. 
        /// Setting this value is intended for a brief change in visual appereance for the movable ship, but will not be stored.
        /// </summary>
        public IVesselShapeSpecification VesselSpecification        
        {
            get { return _specification; }
            // The value is held in memory only; Save writes the shape format from it but never the
            // image or text content.
            set
            {
                if (value != _specification)
                {
                    _specification = value;
                }
            }
        }

        /// <summary>
		/// Validate Length Over All parameter.
		/// </summary>
        /// <param name="newLoa">Length Over All length to be validated.</param>
		/// <param name="errorMessage">Null if the method is successful; in the other case a message is given.</param>
		/// <returns>True if Length Over All is valid, false if invalid.</returns>
        public bool ValidateLoa(float newLoa, out String errorMessage)
		{
			bool validationResult = false;
			// A validator from storage takes priority; the fixed range below applies only when
			// none exists for the key.
			bool hasValidatorForItem = Validate(newLoa, "LOA", out validationResult, out errorMessage);
			
			if (!hasValidatorForItem)
			{
				// Accepts 0 < LOA <= 1000; NaN is rejected on its own because every comparison
				// with NaN is false.
				if (Single.IsNaN(newLoa) || newLoa <= 0.0f || newLoa > 1000.0f)
				{
					validationResult = false;
					errorMessage = "LOA is not in the range <0.0, 1000.0]";
				}
				else
					validationResult = true;
			}

			return validationResult;
		}

		/// <summary>
		/// Validate beam parameter.
		/// </summary>
		/// <param name="newBeam">Beam length to be validated.</param>
		/// <param name="errorMessage">Null if the method is successful; in the other case a message is given.</param>
		/// <returns>True if the beam length is valid; false otherwise.</returns>
		public bool ValidateBeam(float newBeam, out String errorMessage)
		{
			bool validationResult = false;
			bool hasValidatorForItem = Validate(newBeam, "Beam", out validationResult, out errorMessage);
			
			if (!hasValidatorForItem)
			{
				// Accepts 0 < Beam <= 500.
				if (Single.IsNaN(newBeam) || newBeam <= 0.0f || newBeam > 500.0f)
				{
					validationResult = false;
					errorMessage = "Beam is not in the range <0.0, 500.0]";
				}
				else
					validationResult = true;
			}

			return validationResult;
		}

		/// <summary>
		/// Validate height parameter.
		/// </summary>
		/// <param name="newHeight">Height to be validated.</param>
		/// <param name="errorMessage">Null if the method is successful; in the other case a message is given.</param>
		/// <returns>True if the height is valid; false otherwise.</returns>
		public bool ValidateHeight(float newHeight, out String errorMessage)
		{
			bool validationResult = false;
			bool hasValidatorForItem = Validate(newHeight, "Height", out validationResult, out errorMessage);

			if (!hasValidatorForItem)
			{
				// Accepts 0 < Height <= 500.
				if (Single.IsNaN(newHeight) || newHeight <= 0.0f || newHeight > 500.0f)
				{
					validationResult = false;
					errorMessage = "Height is not in the range <0.0, 500.0]";
				}
				else
					validationResult = true;
			}

			return validationResult;
		}

		/// <summary>
        /// Load vessel context from storage container and optionally remote.
		/// </summary>
		/// <param name="container">Storage container that has model parameters.</param>
        /// <param name="loadRemote">True if shape image should also be loaded from storage container.</param>
		/// <returns>True if loading from container was successful.</returns>
        public bool Load(IStorageContainer container, bool loadRemote)
		{
            bool isSuccessfull1 = false, isSuccessfull2 = false, isSuccessfull3 = false, isSuccessfull4 = false;
            // Only a container whose identifier matches the context name is read; case is ignored.
            if (container != null && String.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
            {
                // Defaults of 100, 25 and 22 m are used when a key is missing, and the load then
                // reports false.
                _loa = container.GetFloat("LOA", 100.0f, out isSuccessfull1);
                // Validators from an earlier Load on the same object are replaced.
                _validators["LOA"] = LoadValidator(container, "LOA");

                _beam = container.GetFloat("Beam", 25.0f, out isSuccessfull2);
                _validators["Beam"] = LoadValidator(container, "Beam");

                _depth = container.GetFloat("Height", 22.0f, out isSuccessfull3);
                _validators["Height"] = LoadValidator(container, "Height");

				// A missing or unparsable offset falls back to PointF3D.Default, and its success
				// flag does not affect the result.
				string vesselModelOffsetString = container.GetString("ModelOffset", "0.0 0.0 0.0", out isSuccessfull4);
				Value3D value = ConfigValue3DParser.ParseValue3D(vesselModelOffsetString);
				if (value.IsValid)
				{
					_vesselModelOffset = new PointF3D(
						Convert.ToSingle(value.First),
						Convert.ToSingle(value.Second),
						Convert.ToSingle(value.Third)
						);
				}
				else
				{
					_vesselModelOffset = PointF3D.Default;
				}


                // The non-short-circuit & makes LoadSpecification always run, so the shape is
                // loaded even when a size is missing.
                return (isSuccessfull1 & isSuccessfull2 & isSuccessfull3 & LoadSpecification(container, loadRemote));
            }

            return false;
		}

		/// <summary>
		/// Save vessel context to storage container and optionally remote.
		/// </summary>
		/// <param name="container">Storage container where we save the model parameters.</param>
        /// <param name="storeRemote">True if shape image should also be saved to storage container.</param>
		public bool Save(IStorageContainer container, bool storeRemote)
		{
			if (container != null && String.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
			{
				// Only changed values are written; floats are compared after rounding to 5
				// decimals.
				if (ValueComparison.ValueHasChanged(_loa, container, "LOA")) container.SetFloat("LOA", _loa);
				if (ValueComparison.ValueHasChanged(_beam, container, "Beam")) container.SetFloat("Beam", _beam);
                if (ValueComparison.ValueHasChanged(_depth, container, "Height")) container.SetFloat("Height", _depth);

                string newOffset = ConfigValue3DParser.BuildValue3D(_vesselModelOffset.X, _vesselModelOffset.Y, _vesselModelOffset.Z);
                if (ValueComparison.ValueHasChanged(newOffset, container, "ModelOffset")) container.SetString("ModelOffset", newOffset);
                // The result depends only on the specification being present; the dimension writes
                // have no return value.
                return SaveSpecifcation(container, storeRemote);
            }

			return false;
        }

		/// <summary>
		/// Creates a storage parameter validator
		/// </summary>
		/// <param name="container">Storage container where we load the parameter.</param>
		/// <param name="identifier">Parameter identifier in the storage container.</param>
		private IStorageParameterValidator LoadValidator(IStorageContainer container, String identifier) 
		{
			IStorageParameter parameter = container.GetParameter(identifier);
			if (parameter != null)
				return parameter.Validator;
			else
				return null;
		}


		/// <summary>
		/// Load vessel specification from storage container.
		/// </summary>
		/// <param name="container">Storage container where all vessel shape specification is located.</param>
        /// <param name="remote">If 'remote' is true, the shape image will be loaded from the storage container, else the base shape image will be loaded.</param>
        private bool LoadSpecification(IStorageContainer container, bool remote)
		{
            bool isSuccessfull1 = false, isSuccessfull2 = false;
            string shapeDrawingFormat = container.GetString("ShapeFormat", "Basic", out isSuccessfull1);
            string shapeTypeString = container.GetString("Shape", "Ship", out isSuccessfull2);

            var shapeType = Shapes.StringToSymbolShape(shapeTypeString);
            LoadSpecification(shapeType, shapeDrawingFormat, remote);

            // Succeeds only when both ShapeFormat and Shape were found.
            return isSuccessfull2 ? isSuccessfull1 : false;
        }

		/// <summary>
		/// Load vessel specification from input objects.
		/// </summary>
        /// <param name="shapeType">Vessel shape type.</param>
        /// <param name="shapeFormat">Contains format for vesel shape</param>
        /// <param name="shapeRemote">If 'shapeRemote' is true, the shape image shall be loaded from the external source, else the base shape image will be loaded.</param>
        public void LoadSpecification(SymbolShape shapeType, string shapeFormat, bool shapeRemote)
        {
            _shapeDrawingFormat = shapeFormat;
            // This only records the flag; the specification is always the basic shape until
            // LoadFromExternalSource is called.
            _shapeData = shapeRemote ? "remote" : "local";
            _shapeType = shapeType;

            _specification = LoadBasicShape(_shapeType, _shapeDrawingFormat);
        }

        public bool LoadFromExternalSource(IExternalSource externalSource)
        {
            if (externalSource == null)
            {
                _specification = LoadBasicShape(_shapeType, _shapeDrawingFormat);
            }
            else
            {
                // Format matching ignores case. Any format other than Image or Text, "Basic"
                // included, keeps the basic shape.
                switch (_shapeDrawingFormat.ToUpperInvariant())
                {
                    case "IMAGE":
                        _specification = new ImageBasedVesselShapeSpecification(externalSource);
                        break;
                    case "TEXT":
                        _specification = new TextBasedVesselShapeSpecification(externalSource);
                        break;
                    default:
                        _specification = LoadBasicShape(_shapeType, _shapeDrawingFormat);
                        break;
                }
            }

            // Always returns true, including when the source is null.
            return true;
        }

        private static IVesselShapeSpecification LoadBasicShape(SymbolShape shapeType, string shapeDrawingFormat)
        {
            IVesselShapeSpecification shape = null;
            switch (shapeType)
            {
                // Any shape type not listed here gets the plain vessel outline.
                case SymbolShape.Custom:
                    shape = new BasicCustomShapeSpecification(shapeDrawingFormat);
                    break;
                case SymbolShape.Jackup_3_Leg:
                    shape = new BasicJackup3LegShapeSpecification();
                    break;
                case SymbolShape.Jackup_4_Leg:
                    shape = new BasicJackup4LegShapeSpecification();
                    break;
                case SymbolShape.Rig:
                    shape = new BasicRigShapeSpecification();
                    break;
                default:
                    shape = new BasicVesselShapeSpecification();
                    break;
            }
            return shape;
        }

        private bool SaveSpecifcation(IStorageContainer container, bool remote)
        {
            if (_specification != null)
            {
                var shapeData = remote ? "remote" : "local";

                var image = _specification as ImageBasedVesselShapeSpecification;
                var text = _specification as TextBasedVesselShapeSpecification;
                // Image and text specifications are stored as the Custom shape. For a basic shape,
                // Data is written as "Not defined" whatever the remote flag is.
                if (null != image)
                {
                    container.SetString("ShapeFormat", "Image");
                    container.SetString("Data", shapeData);
                    container.SetString("Shape", Shapes.SymbolShapeToDataString(SymbolShape.Custom));
                }
                else if (null != text)
                {
                    container.SetString("ShapeFormat", "Text");
                    container.SetString("Data", shapeData);
                    container.SetString("Shape", Shapes.SymbolShapeToDataString(SymbolShape.Custom));
                }
                else
                {
                    container.SetString("ShapeFormat", "Basic");
                    container.SetString("Data", "Not defined");
                    container.SetString("Shape", Shapes.SymbolShapeToDataString(_specification.VesselShape));
                }

                return true;
            }

            return false;
        }

		/// <summary>
		/// Set value back to default if passed value is not allowd (0)
		/// </summary>
		/// <param name="value">Value to evaluate</param>
		/// <param name="defaultValue">Default value to use if first param is 0</param>
		/// <returns>If first value is 0, default value is returned. </returns>
		private static float EnsureNotZero(float value, float defaultValue)
		{
			if (value == 0.0f)
				return defaultValue;

			return value;
		}

		/// <summary>
		/// Validate a value
		/// </summary>
		/// <param name="value">The value in question.</param>
		/// <param name="key">The parameter identifier in the storage container. For vessel model this is 
		/// one of LOA, Beam and Height.</param>
		/// <param name="validationResult">The result of the validation. False if the validation fails.</param>
		/// <param name="errorMessage">Explanation message if the 'validationResult' is false.</param>
		/// <returns>True if the validator exists and has been able to validate the value, False otherwise.</returns>
		private bool Validate(Object value, String key, out bool validationResult, out String errorMessage)
		{
			bool hasValidatorForItem = false;
			validationResult = false;
			errorMessage = String.Empty;
			
			IStorageParameterValidator validator;
			// TryGetValue leaves validator null when the key is missing; a key stored with a null
			// validator is treated the same.
			_validators.TryGetValue(key, out validator);
			if (validator != null)
			{
				ValidationResult result = validator.ValidateValue(value);
				switch(result)
				{
					case ValidationResult.Success:
						validationResult = true;
						errorMessage = String.Empty;
						break;
					case ValidationResult.MinimumFailure:
						validationResult = false;
						// Limits are formatted with the framework culture so the decimal separator
						// does not depend on the user's locale.
						errorMessage = key + " is below minimum value of " + Convert.ToString(validator.MinimumValue,ENFormat.FrameworkCulture);
						break;
					case ValidationResult.MaximumFailure:
						validationResult = false;
						errorMessage = key + " is above maximum value of " + Convert.ToString(validator.MaximumValue,ENFormat.FrameworkCulture);
						break;
					case ValidationResult.ValueSetFailure:
						validationResult = false;
						errorMessage = key + " has an invalid value";
						break;
					default:
						validationResult = false;
						errorMessage = "Invalid validation result";
						break;
				}
				
				hasValidatorForItem = true;
			}
			
			return hasValidatorForItem;
		}

	}
}
