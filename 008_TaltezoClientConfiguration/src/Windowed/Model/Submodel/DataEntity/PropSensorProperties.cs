/*
 * Adds one dirty-tracked sensor type name to the shared interface properties, plus a friendly
 * display name for each listed sensor type. The name lives in the parameter whose identifier is
 * exactly "Messages". Load and Save call the base class first and then handle only that parameter.
 * AcceptEmpty lets that parameter be empty without the base Load reporting an error.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	internal class PropSensorProperties : SharedProperties
	{
		#region Creation

		public enum PropSensorType
		{
			SETRA470,
			CL31,
			PWD22,
		};

		private readonly NetworkDirection _direction;

		public PropSensorProperties(NetworkDirection direction)
		{
			_direction = direction;
			SensorTypeName = new DirtyValue<String>();
		}

		#endregion Creation

		#region INetworkInterface implementation

		public override NetworkDirection Direction
		{
			get { return _direction; }
		}

		public override Boolean AllowUserEdit
		{
			get { return true; }
		}

		#endregion INetworkInterface implementation

		public DirtyValue<string> SensorTypeName
		{
			get;
			private set;
		}

		#region Conversion methods

		/// <summary>
		/// The default arm returns a placeholder for any value outside the three members, such as
		/// an integer cast to the enum.
		/// </summary>
		public static string PropSensorTypeToFriendlyString(PropSensorType type)
		{
			switch (type)
			{
				default: return "- - -";
				case PropSensorType.SETRA470: return "Setra 470";
				case PropSensorType.CL31: return "CL31";
				case PropSensorType.PWD22: return "PWD22";
			}
		}

		#endregion Conversion methods

		#region IStorableEntity-implementation

		public override Boolean Load(IStorageContainer container, IDictionary<String, IStorageContainer> externals, out String error)
		{
			var baseLoaded = base.Load(container, externals, out error);

			foreach (IStorageParameter parameter in container.Parameters)
			{
				string paramId = parameter.Identifier;
				switch (paramId)
				{
					default: break;
					case "Messages":
						// A null value leaves the name unchanged; an empty string is accepted
						// because AcceptEmpty allows this parameter.
						if (parameter.Value != null)
						{
							// Sets Value directly, whereas the base class loads its fields through
							// InitialValue.
							SensorTypeName.Value = parameter.Value.ToString();
						}
						break;
				}
			}

			return baseLoaded;
		}

		public override Boolean Save(IStorageContainer container, IDictionary<String, IStorageContainer> externals)
		{
			var baseSaved = base.Save(container, externals);

			foreach (var parameter in container.Parameters)
			{
				string paramId = parameter.Identifier;
				switch (paramId)
				{
					default: break;
					case "Messages":
						// Writes whenever the name is dirty, without comparing it to the stored
						// text first.
						if (SensorTypeName.IsDirty)
						{
							var value = SensorTypeName.Value;
							parameter.Value = value;
							SensorTypeName.ResetDirtyFlag();
						}
						break;
				}
			}

			return baseSaved;
		}

		protected override Boolean AcceptEmpty(IStorageParameter parameter)
		{
			// Matches case-insensitively, while Load and Save need the exact identifier
			// "Messages".
			if (StringComparer.OrdinalIgnoreCase.Equals(parameter.Identifier, "Messages"))
			{
				return true;
			}

			return base.AcceptEmpty(parameter);
		}
		#endregion IStorableEntity-implementation
	}
}
