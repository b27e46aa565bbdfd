using System;
using System.Collections.Generic;
using System.Text;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Common base for NMEA related interface configuration properties.
    /// </summary>
    internal class NmeaProperties : SharedProperties
    {
        /// <summary>
        /// Separator for the space-delimited lists in the Messages and XdrTransducers parameters.
        /// Load and Save must use the same character.
        /// </summary>
        private const char SPLITTER = ' ';

        #region Constructors
        private NetworkDirection _direction;
        /// <summary>
        /// Initializes a new instance of the <see cref="NmeaProperties"/> class.
        /// </summary>
        /// <param name="direction">The direction.</param>
        public NmeaProperties(NetworkDirection direction)
        {
            // The direction is fixed at construction because Direction has no setter.
            _direction = direction;
            // Filters start empty rather than null, so Save can serialize them before any Load and
            // write empty strings.
            NmeaFilter = new List<NmeaType>(0);
            XdrFilter = new List<Taltezo.Services.Nmea.XdrName>(0);
            // Priorities start as fresh values. Load sets their initial values, and Save writes
            // only those that became dirty.
            NavPriority = new DirtyValue<int>();
            MeteoPriority = new DirtyValue<int>();
            TimePriority = new DirtyValue<int>();
        }
        #endregion

        #region SharedProperties
        /// <summary>
        /// Gets the <see cref="NetworkDirection"/> indicating what direction this configuration pertains to.
        /// </summary>
        public override NetworkDirection Direction
        {
            get { return _direction; }
        }
        /// <summary>
        /// Gets or sets a <see cref="System.Collections.Generic.ICollection&lt;T&gt;"/> of NmeaType used for input filters.
        /// </summary>
        public ICollection<NmeaType> NmeaFilter { get;set; }
        /// <summary>
        /// Gets or sets a <see cref="System.Collections.Generic.ICollection&lt;T&gt;"/> of XdrName used for input filters.
        /// </summary>
        public ICollection<Taltezo.Services.Nmea.XdrName> XdrFilter { get;set; }
        /// <summary>
        /// Gets or sets a value used for MWV filtering.
        /// </summary>
        public Taltezo.Services.Nmea.MWV.Reference MwvFilter { get; set; }
        /// <summary>
        /// Gets or sets a <see cref="System.Collections.Generic.ICollection&lt;T&gt;"/> of MRU protocols used for input filters. (Mk1/Mk3)
        /// </summary>
        public ICollection<MRU5DataFormat> MiscFilter { get; set; }

        /// <summary>
        /// Gets or sets the Talker ID used by HDT and GLL messages.
        /// </summary>
        public string HeadingTalkerID { get; set; }
        /// <summary>
        /// Gets the nav priority.
        /// </summary>
        public DirtyValue<int> NavPriority { get; private set; }
        /// <summary>
        /// Gets the meteo priority.
        /// </summary>
        /// <value>The meteo priority.</value>
        public DirtyValue<int> MeteoPriority { get; private set; }
        /// <summary>
        /// Gets the time priority.
        /// </summary>
        /// <value>The time priority.</value>
        public DirtyValue<int> TimePriority { get; private set; }

        public override bool AllowUserEdit
        {
            get { return true; }
        }
        #endregion

        #region Protocol and Configuration Management
        /// <summary>
        /// Fills the properties from the container and externals.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="externals">The external containers.</param>
        /// <param name="error">Error information may be stored here.</param>
        /// <returns>Returns a value indicating success of the operation.</returns>
        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The result comes only from the base load. Unparsable priorities or filter tokens
            // here never make Load fail.
            bool success = base.Load(container, externals, out error);
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Messages":
                        NmeaFilter = LoadCollection<NmeaType>(param.Value.ToString(), NmeaTypeConversion.ParseNmeaTypeShort);
                        break;
                    case "XdrTransducers":
                        // Tokens that match no transducer short name load as XdrName.None
                        // instead of failing.
                        XdrFilter = LoadCollection<Taltezo.Services.Nmea.XdrName>(param.Value.ToString(), ParseXdrType);
                        break;
                    case "NavPriority":
                        Int32 nviValue;
                        // An unparsable or empty value falls back to priority 0 rather than
                        // keeping the previous value.
                        if (Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.FrameworkCulture, out nviValue))
                            NavPriority.InitialValue = nviValue;
                        else
                            NavPriority.InitialValue = 0;
                        break;
                    case "MeteoPriority":
                        Int32 mviValue;
                        if (Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.FrameworkCulture, out mviValue))
                            MeteoPriority.InitialValue = mviValue;
                        else
                            MeteoPriority.InitialValue = 0;
                        break;
                    case "TimesyncPriority":
                        Int32 tsviValue;
                        if(Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.FrameworkCulture, out tsviValue))
                            TimePriority.InitialValue = tsviValue;
                        else
                            TimePriority.InitialValue = 0;
                        break;
                    // Parameters this class does not own are left to the base class.
                    default:
                        continue;
                }
            }
            return success;
        }
        private delegate T StringParser<T>(string candidate);
        /// <summary>
        /// Splits on SPLITTER and drops empty entries, so "HUM  TEMP" gives two items and an empty
        /// string gives an empty list. Duplicates are kept, in order.
        /// </summary>
        private ICollection<T> LoadCollection<T>(string candidate, StringParser<T> parser)
        {
            string[] types = candidate.Split(new char[] { SPLITTER }, StringSplitOptions.RemoveEmptyEntries);
            ICollection<T> result = new List<T>(types.Length);
            foreach (string e in types)
            {
                if (e.Length == 0) continue;
                result.Add(parser(e));
            }
            return result;
        }
        /// <summary>
        /// Parses an XDR transducer name.
        /// </summary>
        /// <param name="candidate">Short string describing a transducer.</param>
        /// <returns>Returns the parsed transducer name.</returns>
        public static Taltezo.Services.Nmea.XdrName ParseXdrType(string candidate)
        {
            // Compares against the short name of every enum member, ignoring case, so "temp"
            // yields Temperature. Members without a short name map to the empty string and never
            // match, since LoadCollection never passes an empty token.
            foreach (Taltezo.Services.Nmea.XdrName xdr in Enum.GetValues(typeof(Taltezo.Services.Nmea.XdrName)))
            {
                if (String.Equals(candidate, XdrTypeToShortString(xdr), StringComparison.OrdinalIgnoreCase))
                    return xdr;
            }
            return Taltezo.Services.Nmea.XdrName.None;
        }
        /// <summary>
        /// Returns the short identifier of the transducer.
        /// </summary>
        /// <param name="xdr">The transducer.</param>
        /// <returns>Returns a string.</returns>
        public static string XdrTypeToShortString(Taltezo.Services.Nmea.XdrName xdr)
        {
            // These short names are the stored form. Changing one makes previously saved
            // configurations load that transducer as Unknown.
            switch (xdr)
            {
                case Taltezo.Services.Nmea.XdrName.Hum: return "HUM";
                case Taltezo.Services.Nmea.XdrName.Press: return "PRESS";
                case Taltezo.Services.Nmea.XdrName.Temp: return "TEMP";
                default: return String.Empty;
            }
        }

        /// <summary>
        /// Returns a descriptive string identifying the transducer.
        /// </summary>
        /// <param name="xdr">The transducer.</param>
        /// <returns>Returns a string.</returns>
        public static string XdrTypeToString(Taltezo.Services.Nmea.XdrName xdr)
        {
            // Example: Humidity gives "Humidity - Humidity XDR filter".
            return String.Format("{0} - {1}", xdr, GetXdrDescription(xdr));
        }

        /// <summary>
        /// Gets a description of the filter for the transducer.
        /// </summary>
        /// <param name="xdr">The transducer.</param>
        /// <returns>Returns the description.</returns>
        public static String GetXdrDescription(Taltezo.Services.Nmea.XdrName xdr)
        {
            switch (xdr)
            {
                case Taltezo.Services.Nmea.XdrName.Hum: return "Humidity XDR filter";
                case Taltezo.Services.Nmea.XdrName.Press: return "Pressure XDR filter";
                case Taltezo.Services.Nmea.XdrName.Temp: return "Temperature XDR filter";
                default: return "n/a";
            }
        }

        /// <summary>
        /// Synchronizes the current information to the specified container and externals.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="externals">The external containers.</param>
        /// <returns>Returns a value indicating success of the operation.</returns>
        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The base save runs first, and its result is what this method returns.
            bool success = base.Save(container, externals);
            if (IOType == InterfaceType.Ethernet)
            {
                var portValue = PortSetup.Value;
            }

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    // Both filter lists are rewritten on every save, unlike the priorities, which
                    // are written only when dirty.
                    case "Messages":
                        param.Value = SaveCollection<NmeaType>(NmeaFilter, NmeaTypeConversion.NmeaTypeToShortString);
                        break;
                    case "XdrTransducers":
                        // Unknown serializes as an empty token, so [Humidity, Unknown] is stored
                        // as "HUM " and reloads as [Humidity].
                        param.Value = SaveCollection<Taltezo.Services.Nmea.XdrName>(XdrFilter, XdrTypeToShortString);
                        break;
                    case "NavPriority":
                        // Skips a value that is not dirty or that already matches the stored
                        // value. In the second case the dirty flag stays set.
                        if (!NavPriority.IsDirty || ValueIsEqual<int>(param, NavPriority.Value))
                            continue;
                        // Written with the same culture Load parses with, so the text round-trips.
                        param.Value = NavPriority.Value.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
                        NavPriority.ResetDirtyFlag();
                        break;
                    case "MeteoPriority":
                        if (!MeteoPriority.IsDirty || ValueIsEqual<int>(param, MeteoPriority.Value))
                            continue;
                        param.Value = MeteoPriority.Value.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
                        MeteoPriority.ResetDirtyFlag();
                        break;
                    case "TimesyncPriority":
                        if (!TimePriority.IsDirty || ValueIsEqual<int>(param, TimePriority.Value))
                            continue;

                        param.Value = TimePriority.Value.ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
                        TimePriority.ResetDirtyFlag();
                        break;
                    default: continue;
                }
            }
            return success;
        }
        private delegate string TypeParser<T>(T candidate);
        /// <summary>
        /// Joins items with SPLITTER and no trailing separator. For example, [Humidity,
        /// Temperature] gives "HUM TEMP", and an empty collection gives "".
        /// </summary>
        private string SaveCollection<T>(ICollection<T> candidate, TypeParser<T> parser)
        {
            StringBuilder bldr = new StringBuilder();
            foreach (T item in candidate)
            {
                if (bldr.Length > 0) bldr.Append(SPLITTER);
                bldr.Append(parser(item));
            }
            return bldr.ToString();
        }

        /// <summary>
        /// An empty Messages or XdrTransducers value is an empty filter list, so it is accepted for
        /// either identifier regardless of case.
        /// </summary>
        protected override bool AcceptEmpty(IStorageParameter parameter)
        {
            if (String.Equals(parameter.Identifier, "Messages", StringComparison.OrdinalIgnoreCase))
                return true;
            if (String.Equals(parameter.Identifier, "XdrTransducers", StringComparison.OrdinalIgnoreCase))
                return true;
            return base.AcceptEmpty(parameter);
        }
        #endregion
    }
}
