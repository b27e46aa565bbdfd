/*
 * Holds the settings of an MRU sensor interface and copies them to and from an IStorageContainer
 * by matching parameter identifiers, after the SensorProperties base has handled its own part.
 * Save writes each value as text that the matching Load case parses back, and the format short
 * strings connect that stored text to MRU5DataFormat values. The static helpers build the lists of
 * format and data-set choices, and these lists are longer when TaltezoProductUtils.IsHMS holds for
 * SharedProperties.Product.
 */
using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	internal class VmsMruProperties : SensorProperties, ISimulation
	{
		public VmsMruProperties()
			: base()
		{ }
		// Properties non MRU specific

		public int SimulationInterval { get; set; }

		public bool Simulate { get; set; }

		// MRU specific

		public MRU5DataFormat Format { get; set; }

		public MRUDataSet DataSet { get; set; }

		public bool AutoConfigurate { get; set; }

		public bool ListenOnly { get; set; }

		protected override bool AddDescriptor
		{
			get { return false; }
		}

		public override bool AllowUserEdit
		{
			get {
				return true;
			}
		}

		public override bool IsMruSensor
		{
			get
			{
				return true;
			}
		}

		public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool res = base.Load(container, externals, out error);

			try {
				foreach (IStorageParameter param in container.Parameters) {
					switch (param.Identifier) {
						// SensorProperties
						case "SimulationDataInterval":
							SimulationInterval = Convert.ToInt32(param.Value, ENFormat.FrameworkCulture);
							break;
						case "SimulateData":
							Simulate = Convert.ToBoolean(param.Value, ENFormat.FrameworkCulture);
							break;
						case "InterfaceType":
							// The name is parsed ignoring case and then checked against the type
							// found from the port setup string. On a mismatch, the port setup
							// wins, the error is recorded and the result becomes false, but the
							// loop keeps reading.
							IOType = (InterfaceType)Enum.Parse(typeof(InterfaceType), param.Value.ToString(), true);
							InterfaceType fromString = Implementation.ParseUtilities.FindIOTypeFromPortSetup(PortSetup.Value);
							if (fromString != IOType) {
								IOType = fromString;
								error = "IO type mismatches port setup string";
								res = false;
							}
							break;
						// In secondary data classes forwarded only.
						// MRUProperties
						case "DataFormat":
							Format = ParseMruFormat(param.Value.ToString());
							break;
						case "DataSet":
							// Enum.Parse throws ArgumentException for an unknown name, and
							// bool.Parse throws FormatException for text other than true or false.
							// Both are caught below.
							DataSet = (MRUDataSet)Enum.Parse(typeof(MRUDataSet), param.Value.ToString(), true);
							break;
						case "AutoConfig":
							AutoConfigurate = bool.Parse(param.Value.ToString());
							break;
						// MRU
						case "ListenOnly":
							ListenOnly = bool.Parse(param.Value.ToString());
							break;
					}
				}
			}
			catch (FormatException) {
				error = "MRU configuration: Could not read configuration";
				res = false;
			}
			catch (ArgumentException) {
				error = "MRU configuration: Could not read configuration";
				res = false;
			}
			Direction = NetworkDirection.In;

			return res;
		}

		public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool result = base.Save(container, externals);

			foreach (IStorageParameter parameter in container.Parameters) {
				switch (parameter.Identifier) {
					// SensorProperties
					case "SimulationDataInterval":
						// The stored interval text is kept when ValueIsEqual reports that it
						// already matches. The returned result reflects only the base save.
						if (ValueIsEqual<int>(parameter, SimulationInterval)) { break; }
						parameter.Value = SimulationInterval.ToString(ENFormat.FrameworkCulture);
						break;
					case "SimulateData":
						parameter.Value = Simulate.ToString(ENFormat.FrameworkCulture);
						break;
					case "InterfaceType":
						parameter.Value = IOType.ToString();
						break;
					// In secondary data classes forwarded only.
					// MRUProperties
					case "DataFormat":
						// A format with no short name, such as NONE, is written as an empty
						// string.
						parameter.Value = MruFormatToShortString(Format);
						break;
					case "DataSet":
						parameter.Value = DataSet.ToString();
						break;
					case "AutoConfig":
						parameter.Value = AutoConfigurate.ToString(ENFormat.FrameworkCulture);
						break;
					// MRU
					case "ListenOnly":
						parameter.Value = ListenOnly.ToString(ENFormat.FrameworkCulture);
						break;
				}
			}

			return result;
		}

		protected override bool AcceptEmpty(IStorageParameter parameter)
		{
			// An empty NetworkInterface parameter is accepted, with the name compared ignoring
			// case; every other identifier defers to the base rule.
			if (string.Equals(parameter.Identifier, "NetworkInterface", StringComparison.OrdinalIgnoreCase)) { return true; }
			return base.AcceptEmpty(parameter);
		}

		public static IDictionary<MRU5DataFormat, string> CreateMruFormatList(ISharedProperties properties)
		{
			Dictionary<MRU5DataFormat, string> ret = new Dictionary<MRU5DataFormat, string>();

			// SeapathProperties is tested first because it derives from this class and would
			// otherwise match the second branch. For example, a Seapath instance gets only
			// SPBIN22, a plain instance gets MRUBIN alone when IsHMS is false, and any other type
			// gets an empty dictionary.
			if (properties is SeapathProperties) {
				ret.Add(MRU5DataFormat.SPBIN22, MruFormatToShortString(MRU5DataFormat.SPBIN22));
			}
			else if (properties is VmsMruProperties) {
				ret.Add(MRU5DataFormat.MRUBIN, MruFormatToShortString(MRU5DataFormat.MRUBIN));
				if (TaltezoProductUtils.IsHMS(SharedProperties.Product)) {
					ret.Add(MRU5DataFormat.SPBIN22, MruFormatToShortString(MRU5DataFormat.SPBIN22));
					ret.Add(MRU5DataFormat.SPBIN3, MruFormatToShortString(MRU5DataFormat.SPBIN3));
					ret.Add(MRU5DataFormat.EM3000, MruFormatToShortString(MRU5DataFormat.EM3000));
				}
			}

			return ret;
		}

		public static IDictionary<MRUDataSet, string> CreateMruDataSetList(MRU5DataFormat mruFormat)
		{
			Dictionary<MRUDataSet, string> ret = new Dictionary<MRUDataSet, string>();
			// Each format maps to the data sets it offers. For example, SPBIN3 has no case and
			// gets the single entry NONE shown as "N/A", while MRUBIN gets VMM alone, or EM3000,
			// HMS and VMM when IsHMS holds.
			switch (mruFormat) {
				case MRU5DataFormat.EM3000:
					ret.Add(MRUDataSet.EM3000, "EM3000");
					break;
				case MRU5DataFormat.MRUBIN:
					if (TaltezoProductUtils.IsHMS(SharedProperties.Product)) {
						ret.Add(MRUDataSet.EM3000, "EM3000");
						ret.Add(MRUDataSet.HMS, "HMS");
					}
					ret.Add(MRUDataSet.VMM, "VMM");
					break;
				case MRU5DataFormat.SPBIN22:
					ret.Add(MRUDataSet.VMM, "VMM");
					break;
				default:
					ret.Add(MRUDataSet.NONE, "N/A");
					break;
			}

			return ret;
		}

		public static MRU5DataFormat ParseMruFormat(string candidate)
		{
			// Matching uses the short strings and ignores case, so "spbin22" gives SPBIN22. A
			// non-empty unknown string falls through to NONE, but an empty one matches the first
			// value, in Enum.GetValues order, whose short string is empty.
			foreach (MRU5DataFormat format in Enum.GetValues(typeof(MRU5DataFormat))) {
				if (string.Equals(candidate, MruFormatToShortString(format), StringComparison.OrdinalIgnoreCase)) {
					return format;
				}
			}
			return MRU5DataFormat.NONE;
		}

		public static string MruFormatToString(MRU5DataFormat format)
		{
			switch (format) {
				case MRU5DataFormat.EM3000:
					return "Simrad EM3000 binary format";
				case MRU5DataFormat.MRUBIN:
					return "MRU binary data format";
				case MRU5DataFormat.SPBIN22:
					return "Seapath Binary format 22";
				case MRU5DataFormat.SPBIN3:
					return "Seapath Binary format 3";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// These short names are the stored text that Save writes and ParseMruFormat reads back, so
		/// renaming one makes previously stored text parse as NONE.
		/// </summary>
		public static string MruFormatToShortString(MRU5DataFormat format)
		{
			switch (format) {
				case MRU5DataFormat.EM3000:
					return "EM3000";
				case MRU5DataFormat.MRUBIN:
					return "MRUBIN";
				case MRU5DataFormat.SPBIN22:
					return "SPBIN22";
				case MRU5DataFormat.SPBIN3:
					return "SPBIN3";
				default:
					return string.Empty;
			}
		}
	}
}
