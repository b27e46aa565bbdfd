/*
 * Holds the editable settings of one MRC port: protocol, interval, token and the list of output
 * variables, all stored inside the port-setup string of a storage container. Load parses that
 * string and afterwards checks the empty parameters against AcceptEmpty. Save writes the current
 * values back into the same port-setup object and reserializes it. Enable and Disable switch the
 * port on or off only by changing Protocol, because IsDisabled is derived from Protocol being
 * None. Variables travel as a space-separated list of numeric ids, and ParseMru5PlusVariables and
 * Mru5PlusVariablesToString convert between that list and the collection.
 */
using System.Collections.Generic;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	using System.Linq;
	using Taltezo.HmiLib.Network;
	using Taltezo.HmiLib.VesselShape.Model;

	public abstract class MrcProperties : SharedProperties
	{
		public MrcProperties()
		{
			// Starts with an empty list so Vars is never null before Load runs; Save walks this
			// collection.
			_publicVars = new List<ISensorVariable>(0);
		}

		#region Property implementations
		public Mru5pProtocols Protocol
		{
			get { return _protocol; }
			set { _protocol = value; }
		}

		public int Interval
		{
			get { return _interval; }
			set { _interval = value; }
		}

		public int Token
		{
			get { return _token; }
			set { _token = value; }
		}

		public ICollection<ISensorVariable> Vars
		{
			get { return _publicVars; }
			set { _publicVars = value; }
		}

        /// <summary>
        /// Set only by Load from the lookup result and cleared by Save, so it stays true only
        /// between a load that remapped ids and the next save.
        /// </summary>
        public bool VarsAreRemapped { get; private set; }

        public override bool AllowUserEdit
        {
            get { return true; }
        }

        public override bool IsDisabled
        {
			// There is no separate enabled flag; Enable and Disable work by moving Protocol to or
			// away from None.
			get { return Protocol == Mru5pProtocols.None; }
        }

		public override NetworkDirection Direction
		{
			get
			{
				// Derived on every read from the current port setup, so Enable sees the direction
				// of the setup loaded or edited last; a setup that is not an IMrcPortSetup reads
				// as Undefined.
				IMrcPortSetup portSetup = PortSetup.Value as IMrcPortSetup;
				if(portSetup != null)
				{
					switch(portSetup.Direction)
					{
						case InterfaceDirection.In:
							return NetworkDirection.In;

						case InterfaceDirection.InOut:
							return NetworkDirection.InOut;

						case InterfaceDirection.Out:
							return NetworkDirection.Out;
					}
				}
				return NetworkDirection.Undefined;
			}
			set
			{
				
			}
		}
		#endregion

		/// <summary>
		/// Gives the initial token for a protocol: None gives -1, the binary and Transduc group
		/// gives 0, and Nmea or Apogee gives 10. Any other value, Mru4pSlave among them, throws
		/// NotSupportedException, so callers must not pass one.
		/// </summary>
		public static int DefaultToken(Mru5pProtocols protocol)
        {
            switch(protocol)
            {
                case Mru5pProtocols.None:
                    return -1;   
                case Mru5pProtocols.Mru4p:
				case Mru5pProtocols.BinaryMru5Input:
				case Mru5pProtocols.BinaryMru5Output:
                case Mru5pProtocols.TransducData:
					case Mru5pProtocols.TransducDataLC2:
					case Mru5pProtocols.CatcUnit1Taltezo:
                    return 0;                    
                case Mru5pProtocols.Nmea:
                case Mru5pProtocols.Apogee:
                    return 10;    
                default:
                    throw new System.NotSupportedException("Protocol " + protocol.ToString() + " has no token");
            }
        }

        #region Protected overrides

        protected override bool AcceptEmpty(IStorageParameter parameter)
        {
            // The variable list may always be empty, since a port can have no output variables.
            if (string.Equals(parameter.Identifier, "vars", System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else if (string.Equals(parameter.Identifier, "Token", System.StringComparison.OrdinalIgnoreCase))
            {
                // Token and Interval may be empty only for the protocols for which Save writes -1
                // (see IncludeInterfaceParameters). Load checks this after every parameter is
                // parsed, so Protocol already holds the loaded value.
                return Protocol == Mru5pProtocols.None || Protocol == Mru5pProtocols.Mru4pSlave;
            }
            else if (string.Equals(parameter.Identifier, "Interval", System.StringComparison.OrdinalIgnoreCase))
            {
                return Protocol == Mru5pProtocols.None || Protocol == Mru5pProtocols.Mru4pSlave;
            }
            else
            {
                return base.AcceptEmpty(parameter);
            }
        }
        #endregion

        #region Implementation of ISharedProperties
        
        public override bool Enable(out string message)
        { 
            message = string.Empty;
            if (Protocol == Mru5pProtocols.None) //enabling will always change protocol, since no disabled protocol exists
            {
                // Example: an In or InOut port becomes Mru4pSlave. Out and Undefined ports become
                // Nmea.
                if (Direction == NetworkDirection.In || Direction == NetworkDirection.InOut)
                {
                    Protocol = Mru5pProtocols.Mru4pSlave;
                }
                else
                {
                    Protocol = Mru5pProtocols.Nmea;
                }
            }
            return true;
        }

        public override bool Disable(out string message)
        {
            message = string.Empty;
            if (Protocol != Mru5pProtocols.None) //disabling will always change protocol, since we cannot create a disabled protocol
            {
                Protocol = Mru5pProtocols.None;
            }

            return true;
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool ok = true;
            error = string.Empty;

            string instance = container.Identifier;

            // A Description external with Version 1 marks the old format, whose variable ids go
            // through the lookup's mapping when parsed.
            bool oldVersion = false;

            List<IStorageParameter> missing = new List<IStorageParameter>();
            if (externals.ContainsKey("Description"))
            {
                int version = externals["Description"].GetInteger("Version");
                oldVersion = version == 1;
            }

            foreach (IStorageParameter p in container.Parameters)
            {
                // Empty parameters are only collected here; whether each is an error depends on
                // Protocol, which may be set later in this loop.
                if (string.IsNullOrEmpty(p.Value.ToString()))
                { // Empty data found.
                    missing.Add(p);
                }

                switch (p.Identifier.ToLower())
                {
                    case "portsetup":
                        ParsedInterface parsedPs = ParseUtilities.ParseNetworkInterface(p.Value.ToString());
                        PortSetup.InitialValue = parsedPs.PortSetup;
                        IsUndefinedPortSetup = parsedPs.IsUndefined;
                        IMrcPortSetup stps = parsedPs.PortSetup as IMrcPortSetup;
                        if(stps != null)
                        {
                            Mru5pProtocols parsedProtocol = MrcParseUtility.ParseMru5PlusProtocol(stps.Protocol);
                            // MRU4P was previously the only supported TO protocol. So if a config of that type is 
                            // being saved the end result will be a config identifier as MRU4P and an invalid 
                            // protocol setting of MRU5+ for the protocol field. So the special configuration 
                            // for protocol field being TO seemed reasonable.
                            if (stps.Direction == InterfaceDirection.Out && parsedProtocol == Mru5pProtocols.Mru4pSlave)
                            {
                                Protocol = Mru5pProtocols.None;
                            }
                            else
                            {
                                Protocol = parsedProtocol;
                            }

                            Interval = stps.Interval;
                            Token = stps.Token;

                            bool varsRemapped;
                            // Mapping is asked for only when the ids have not already been
                            // remapped since the last save, so one load cannot remap them twice.
                            Vars = ParseMru5PlusVariables(stps.Variables, VarsAreRemapped ? false : oldVersion, out varsRemapped);
                            VarsAreRemapped = varsRemapped;
                        }
                        break;

                    case "description":
                        Description.InitialValue = p.Value.ToString();
                        break;
                }
            }

            foreach (IStorageParameter missingParameter in missing)
            {
                // Every rejected parameter sets ok to false, but error keeps only the message of
                // the last one.
                if (AcceptEmpty(missingParameter) == false)
                {
                    error = ConstructErrorMessage(container, missingParameter);
                    ok = false;
                }
            }

            return ok;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
			foreach (IStorageParameter p in container.Parameters)
			{
				switch (p.Identifier.ToLower())
				{
					case "portsetup":
						IMrcPortSetup actualPortSetup = PortSetup.Value as IMrcPortSetup;
						if (actualPortSetup != null)
						{
							// Negative values are clamped to 0, for example a token of -1 is saved
							// as 0. Protocols without interface parameters are written as -1
							// instead.
							int interval = System.Math.Max(this.Interval, 0);
							int token = System.Math.Max(this.Token, 0);
							actualPortSetup.Protocol = MrcParseUtility.Mru5PlusProtocolToString(Protocol);
							actualPortSetup.Interval = IncludeInterfaceParameters(Protocol) ? interval : -1;
							actualPortSetup.Token = IncludeInterfaceParameters(Protocol) ? token : -1;
							// The whole port setup is reserialized, so protocol, interval, token
							// and variables all land in the single portsetup parameter.
							actualPortSetup.Variables = Mru5PlusVariablesToString(Vars);
							p.Value = PortSetup.Value.ToConfigString();
							PortSetup.ResetDirtyFlag();
                            VarsAreRemapped = false;
						}
						break;
					case "description":
						// The description is written only after an edit. Otherwise the stored text
						// is left as it was.
						if (Description.IsDirty)
						{
                            p.Value = Description.Value;
						    Description.ResetDirtyFlag();
						}
						break;
					default:
						break;
				}
			}				
			
			return true;
        }

        private static bool IncludeInterfaceParameters(Mru5pProtocols protocol)
        {
            // None and Mru4pSlave carry no interval or token. This is the same pair that
            // AcceptEmpty lets be empty.
            if (protocol == Mru5pProtocols.None || protocol == Mru5pProtocols.Mru4pSlave)
            {
                return false;
            }
            return true;
        }

        #endregion
        #region Private methods

        private static ICollection<ISensorVariable> ParseMru5PlusVariables(string vars, bool useMapping, out bool remapped)
        {
            remapped = false;
            char[] separator = new char[1] { ' ' };
            // Example: "3  12L 12 99999" splits into four candidates. "12L" loses its suffix and
            // becomes 12, the second 12 is dropped as a duplicate, and 99999 fails the ushort
            // parse and is skipped. An empty string gives an empty list.
            string[] candidates = vars.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
            ICollection<ISensorVariable> publicVariables = new List<ISensorVariable>(candidates.Length);

            foreach (string candidate in candidates)
            {
                ushort id = 0;
                string idPart = candidate;
                // A lone non-digit such as "L" leaves an empty id part, which then fails TryParse
                // and is skipped.
                if (char.IsDigit(candidate[candidate.Length - 1]) == false)
                {	// IE. had a 'L' appended to the ID to signify long format number
                    idPart = candidate.Substring(0, candidate.Length - 1);
                }
                if (ushort.TryParse(idPart, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out id))
                {
                    try
                    {
                        bool lookupRemapped;
                        Mru5pVariable mruVariable = Taltezo.Services.MRU.Mru5pLookup.GetVariable(id, useMapping, out lookupRemapped);
                        // Ids the lookup does not return, or returns as NotAvailable, are left out
                        // of the result.
                        if (mruVariable != null && mruVariable.Visibility != Mru5pVisibilityLevel.NotAvailable)
                        {
                            // The first occurrence of an id wins. The remapped flag counts only
                            // variables that are actually added.
                            if (publicVariables.FirstOrDefault(v => v.Id == mruVariable.Id) == null)
                            { // Prevent duplicates.
                                publicVariables.Add(mruVariable);
                                remapped = remapped || lookupRemapped;
                            }
                        }
                    }
                    catch (System.ArgumentException)
                    {   // Variable not in reference file, ignore.
                    }
                }
            }
            return publicVariables;
        }

        private static string Mru5PlusVariablesToString(ICollection<ISensorVariable> publicVariables)
        {
            System.Text.StringBuilder	varsList = new System.Text.StringBuilder();
			
			// This method uses AppendVariable to write the variables, since order
			// is important. Instances might not be different. The order of the
			// ports in the figure takes precedence.
			foreach (ISensorVariable v in publicVariables)
			{
				AppendVariable(varsList, v);
			}			

			return varsList.ToString();
        }

        private static void AppendVariable(System.Text.StringBuilder builder, ISensorVariable variable)
        {
            // Only Mru5pVariable instances are written; any other ISensorVariable in the
            // collection is skipped.
            if (variable is Mru5pVariable)
            {
                Mru5pVariable mruVariable = variable as Mru5pVariable;
                // A space goes before every id except the first, which matches the space split
                // used when parsing.
                if (builder.Length > 0)
                {
                    builder.Append(" ");
                }
                string id = variable.Id.ToString();
                if (mruVariable.DataType == Taltezo.Services.Conversion.DataType.FDOUBLE)
                {
                    // Example: an FDOUBLE variable with id 12 is written as "12L";
                    // ParseMru5PlusVariables strips the suffix again on load.
                    id = id + "L";      // Force double as Float -- this only affects OUTPUT
                }
                builder.Append(id);
            }
        }
        #endregion


        #region Private Members
        private int _interval;
        private int _token;
        private Mru5pProtocols _protocol;
        private ICollection<ISensorVariable> _publicVars;
		#endregion
    }
}
