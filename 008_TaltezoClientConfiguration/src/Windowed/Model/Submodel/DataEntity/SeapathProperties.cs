/*
 * Adds a minimum SOG value and a CRC switch to the MRU settings and reads and writes them after
 * the base class has handled the shared parameters. It also refuses to disable the interface while
 * it is set to Ethernet.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	internal class SeapathProperties : VmsMruProperties
	{
		public SeapathProperties()
			: base()
		{ }
		public override bool Disable(out string message)
		{
			// For Ethernet, disabling is refused with a message; any other interface type defers
			// to the base check.
			if (IOType == InterfaceType.Ethernet) {
				message = "Cannot disable Seapath interface when set up using ethernet.";
				return false;
			}
			return base.Disable(out message);
		}

		public double MinimumSOG { get; set; }

		public bool DisableBin22Crc { get; set; }

		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			// The base load reads "DataFormat" first, and "Format" is read here afterwards, so if
			// a container holds both, the value from "Format" is kept. Unknown format text gives
			// NONE, not an error.
			bool res = base.Load(container, externals, out error);
			try {
				foreach (IStorageParameter parameter in container.Parameters) {
					switch (parameter.Identifier) {
						case "Format":
							Format = VmsMruProperties.ParseMruFormat(parameter.Value.ToString());
							break;
						case "MinSOG":
							MinimumSOG = ENFormat.StringToDouble(parameter.Value.ToString());
							break;
						case "DisableBin22CRC":
							DisableBin22Crc = bool.Parse(parameter.Value.ToString());
							break;
						default:
							break;
					}
				}
			}
			catch (FormatException) {
				error = "SeapathProperties: Unable to read configuration.";
				res = false;
			}
			// Direction is set to inbound whether or not the load succeeded.
			Direction = NetworkDirection.In;

			return res;
		}

		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool result = base.Save(container, externals);

			foreach (IStorageParameter parameter in container.Parameters) {
				switch (parameter.Identifier) {
					case "Format":
						parameter.Value = VmsMruProperties.MruFormatToShortString(Format);
						break;
					case "MinSOG":
						// MinSOG is rewritten only when ValueIsEqual reports a difference. The
						// method's result comes from the base save alone.
						if (ValueIsEqual<double>(parameter, MinimumSOG)) { break; }
						parameter.Value = ENFormat.DoubleToString(MinimumSOG, "0.00");
						break;
					case "DisableBin22CRC":
						parameter.Value = DisableBin22Crc.ToString(ENFormat.FrameworkCulture);
						break;
					default:
						break;
				}
			}

			return result;
		}
	}
}
