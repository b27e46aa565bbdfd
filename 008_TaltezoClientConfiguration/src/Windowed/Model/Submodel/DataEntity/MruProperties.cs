/*
 * Holds the editable settings of a motion reference unit sensor on top of the shared sensor
 * settings, and adds a change-tracked IMU type. Load reads the type from the "Type" parameter and
 * remembers the loaded value. Enable refuses to switch the interface on while the type is unknown,
 * unless that remembered value can be restored. Save writes the type back only when it changed,
 * along with the interval and serial baud rate that depend on it.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	public class MruProperties : SensorProperties
	{
		private DirtyValue<IMUType> _type;
		/// <summary>
		/// Value of SensorType captured right after Load; Enable uses it to undo a type that was
		/// later set to unknown.
		/// </summary>
		private IMUType _initial_value;

		public MruProperties()
		{
			_type = new DirtyValue<IMUType>();
		}

		public DirtyValue<IMUType> SensorType
		{
			get { return _type; }
		}


		public override bool AllowUserEdit
		{
			get { return true; }
		}


		public override bool IsMruSensor
		{
			get { return true; }
		}


		public override NetworkDirection Direction
		{
			get { return NetworkDirection.InOut; }
		}


		public override bool Enable(out string message)
		{
			message = string.Empty;

			// An unknown type is replaced by the loaded one when that was known; if nothing known
			// was loaded, enabling fails before base.Enable runs.
			if (SensorType.Value == IMUType.Unknown)
			{
				if (_initial_value != IMUType.Unknown)
					SensorType.Value = _initial_value;
				else
				{
					message = "Interface cannot be enabled unless a proper MRU type is selected";
					return false;
				}
			}
			
			return base.Enable(out message);
		}


		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool success = base.Load(container, externals, out error);
			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						SensorType.InitialValue = ImuTypeHelper.ParseImuType(param.Value.ToString());
						break;
				}
			}

			_initial_value = SensorType.Value;
			return success;
		}


		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool success = base.Save(container, externals);
			// Set when "Type" is written in this pass. The dirty flag is cleared at that point, so
			// "Interval" and "PortSetup" entries met later rely on this flag to see the change.
			bool set_interval = false;
			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						if (!SensorType.IsDirty) continue;
						param.Value = ImuTypeHelper.ImuTypeToFriendlyStringOldStyle(SensorType.Value);
						set_interval = true;
						SensorType.ResetDirtyFlag();
						break;
					case "Interval":
						if (!SensorType.IsDirty && !set_interval) continue;
						// IXSEAMCOMPASS gets interval "10" and 9600 baud below; every other type
						// gets "5" and 19200 baud.
						param.Value = SensorType.Value == IMUType.IXSEAMCOMPASS ? "10" : "5";
						break;
					case "PortSetup":
						var serialport_setup = PortSetup.Value as Taltezo.HmiLib.Network.SerialPortSetup;
						if (serialport_setup != null)
						{
							if (SensorType.IsDirty || set_interval)
							{
								serialport_setup.BaudRate = SensorType.Value == IMUType.IXSEAMCOMPASS
									? Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.BAUD_9600
									: Taltezo.HmiLib.Network.SerialPortSetup.EBaudRate.BAUD_19200;

								param.Value = PreparePortSetupForSave(this);
							}
						}
						break;
				}
			}
			return success;
		}
	}
}
