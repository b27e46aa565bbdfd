/*
 * Builds an in-memory view of SBAS systems and their satellites from two sources: a fixed XML
 * file, and the tracking settings in a storage container whose identifier is SBAS. The XML file
 * lists each system, whether it is operational and the PRNs under it. Load resets all state, turns
 * the container's Track and EnableTestmode values into a tracking mode and a list of tracked PRNs,
 * then walks the XML and flags each satellite as tracked when its PRN is in that list.
 * SbasSystemSpecification and SbasSatellite hold the per-system and per-satellite results, and the
 * model ORs their flags into the tracked and operational system sets. Save writes the mode and
 * PRNs back to the container in the same text format that Load parses.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Taltezo.ClientConfiguration.Windowed.Controller;
    using Taltezo.ClientConfiguration.Windowed.Model.Utility;
    using Taltezo.HmiLib.VesselShape.Model;
    using Taltezo.Services.i18n;
    using System.Xml;
    using System.Xml.XPath;

    public class SbasModel : ISbasModel
    {
        //Filename to sbas configurations. Obs! This is NOT a configurable file. It should NEVER be changed
        private const String SBAS_CONFIG_FILE = "SbasConfiguration.xml";

        /// <summary>
        /// Systems read from the XML, keyed by system; a system that appears twice keeps only its
        /// first entry.
        /// </summary>
        Dictionary<SbasSystem, SbasSystemSpecification> _satellites;
        SbasMode _trackingMode;
        /// <summary>
        /// Bitwise union of every loaded system with at least one tracked satellite; the
        /// operational set is built the same way from each system's operational flag.
        /// </summary>
        SbasSystem _trackedSystems;
        SbasSystem _operationalSystems;
        private Boolean _testModeEnabled;

        public SbasModel()
        {
            _satellites = new Dictionary<SbasSystem, SbasSystemSpecification>();
            _trackingMode = SbasMode.Disabled;
            _trackedSystems = SbasSystem.None;
            _operationalSystems = SbasSystem.None;
        }

        public SbasMode TrackingMode
        {
            get { return _trackingMode; }
        }

        public SbasSystem TrackedSystems
        {
            get { return _trackedSystems; }
        }

        public SbasSystem OperationalSystems
        {
            get { return _operationalSystems; }
        }
		public Boolean TestModeEnabled {
			get { return _testModeEnabled; }
		}

        public ICollection<SbasSatellite> GetSystemSatellites(SbasSystem system)
        {
            // Returns the stored collection itself, so callers see and can change the model's
            // list; null means the system was not in the XML.
            if( _satellites.ContainsKey(system))
                return _satellites[system].Satellites;
            return null;
        }

        public bool IsSystemOperational(SbasSystem system)
        {
            return _satellites.ContainsKey(system) && _satellites[system].Operational;
        }

        #region Load

        public Boolean Load(IStorageContainer storageContainer)
        {
            Boolean ret = false;
            // Every field is reset first, so a missing file or a partial load never leaves values
            // from an earlier load behind.
            _satellites.Clear();
            _trackedSystems = SbasSystem.None;
            _trackingMode = SbasMode.Disabled;
            _operationalSystems = SbasSystem.None;
			_testModeEnabled = false;

            // The path is relative, so it resolves against the process's current directory; when
            // the file is absent the method returns false with all state at its reset values.
            if (File.Exists(SBAS_CONFIG_FILE))
            {
                // LoadSettingsFromServer fills this with at most two PRNs, which are then used to
                // flag matching satellites.
                IList<int> trackedSatellites = new List<int>(2);

                _trackingMode = LoadSettingsFromServer( storageContainer, trackedSatellites, out _testModeEnabled );

                //Load sbas
				XmlDocument document = new XmlDocument();
				// With no resolver, the document does not fetch external DTDs or entities while
				// loading.
				document.XmlResolver = null;
				document.Load( SBAS_CONFIG_FILE );

				XPathNavigator navigator = document.CreateNavigator();
                // Expects a root element named sbas and treats each of its child nodes as one
                // system; an sbas root without children leaves the result false, although the
                // tracking mode has already been read.
                if (navigator.MoveToChild("sbas", string.Empty) &&
                    navigator.MoveToFirstChild())
                {
                    do
                    {
                        // A clone is passed because LoadSystem moves its navigator down into the
                        // satellite children, and this loop must continue from the current system
                        // node.
                        SbasSystemSpecification system = LoadSystem( navigator.Clone(), trackedSatellites);

                        // Nodes without a usable name attribute yield null and are skipped; a
                        // repeated system is ignored, so the first definition wins.
                        if (system != null && !_satellites.ContainsKey(system.System))
                        {
                            _satellites.Add(system.System, system);

                            if (system.Tracked)
                                _trackedSystems |= system.System;

                            if (system.Operational)
                                _operationalSystems |= system.System;
                        }
                    } while (navigator.MoveToNext());

                    ret = true;
                }
            }

            return ret;
        }
		private static SbasMode LoadSettingsFromServer( IStorageContainer container, IList<int> trackedSatellites, out Boolean testModeEnabled ) {
            SbasMode trackingMode = SbasMode.Disabled;
			testModeEnabled = false;
			// Only a container identified as SBAS, in any case, is read; any other container
			// yields Disabled, test mode off and an untouched list.
			if( string.Equals( container.Identifier, "SBAS", StringComparison.OrdinalIgnoreCase )) {
				Boolean ok = false;
				// Any nonzero value turns test mode on; the parse success flag is not used.
				testModeEnabled = container.GetInteger( "EnableTestmode", 0, out ok ) != 0;

				// A missing Track value becomes an empty string, which Split returns as one empty
				// element, so the first parse fails and the mode is Disabled.
				String[] sbasStr = ( container.GetString( "Track" ) ?? String.Empty ).Split( " ".ToCharArray());

				trackedSatellites.Clear();
				if( sbasStr.Length > 0) {
					int prn1, prn2;
					int x = 0;
					// Unparsable entries count as 0. Examples: "-1 -1" gives Automatic, "120 124"
					// gives Manual with PRNs 120 and 124, "120" gives Manual with 120 and 0, and
					// "0 0" gives Disabled. A first value below -1 matches no branch and leaves
					// the mode Disabled.
					prn1 = int.TryParse( sbasStr[ 0 ], out x ) ? x : 0;
					prn2 = (sbasStr.Length > 1 && int.TryParse( sbasStr[ 1 ], out x )) ? x : 0;
					if( prn1 == -1) {
						trackingMode = SbasMode.Automatic;
					} else if( prn1 == 0) {
						trackingMode = SbasMode.Disabled;
					} else if( prn1 > 0) {
						trackingMode = SbasMode.Manual;
						trackedSatellites.Add( prn1);
						// The second slot is always filled, with 0 when the second value is
						// absent, not positive or unparsable.
						trackedSatellites.Add( prn2 > 0 ? prn2 : 0 ); // Add empty item for second one
					}
				}
			}
			return trackingMode;
		}
        private SbasSystemSpecification LoadSystem( XPathNavigator navigator, ICollection<int> trackedSatellites ) {
            SbasSystemSpecification system = null;
            // The name attribute must match an SbasSystem member, ignoring case; otherwise the
            // node is not treated as a system.
            SbasSystem sbasSystem = GetSbasSystem( navigator, "name", SbasSystem.None );

            if( sbasSystem != SbasSystem.None ) {
                Boolean operational = ConfigurationManagement.GetBooleanParameter( navigator, "operational", false );
                system = new SbasSystemSpecification( sbasSystem, operational );

                // Each child of a system element is one satellite, and its text is the PRN; text
                // that is not an integer makes ValueAsInt throw.
                if (navigator.MoveToFirstChild())
                {
                    do
                    {
                        Int32 prn = navigator.ValueAsInt;
                        Boolean tracked = trackedSatellites.Contains(prn);
                        system.AddSatellite(new SbasSatellite(navigator.ValueAsInt, tracked));
                    } while (navigator.MoveToNext());
                }
			}
			return system;
		}
        private SbasSystem GetSbasSystem(XPathNavigator currentNode, string attributeName, SbasSystem defaultValue)
        {
            SbasSystem ret = defaultValue;
            string attributevalue = currentNode.GetAttribute(attributeName, string.Empty);
            if (!string.IsNullOrEmpty(attributevalue))
            {
                try
                {
                    // Enum.Parse also accepts numeric strings and comma-separated member names; an
                    // unknown name throws ArgumentException, which is swallowed so the default is
                    // returned.
                    ret = (SbasSystem)Enum.Parse(typeof(SbasSystem), attributevalue, true);
                }
                catch (ArgumentException)
                {
                    ;
                }
            }
            return ret;
        }
        #endregion

        #region Save
        public Boolean Save(IStorageContainer storageContainer, SbasMode trackingMode, Int32 firstPrn, Int32 secondPrn, Boolean testModeEnabled ) {
			Boolean ok = false;
            if( string.Equals( storageContainer.Identifier, "SBAS", StringComparison.OrdinalIgnoreCase )) {
                // Only the tracking mode is kept in the model; the test mode flag and the PRNs go
                // only to the container.
                _trackingMode = trackingMode;
                // Enabled test mode is written as 2 and disabled as 0, which Load reads back
                // correctly because it treats any nonzero value as enabled.
                ok = storageContainer.SetInteger( "EnableTestmode", testModeEnabled ? 2 : 0 );
                String track;
                if( _trackingMode == SbasMode.Automatic ) {
                    track = "-1 -1";
                }
                else {
                    // Every mode except Automatic writes the two PRNs. To persist Disabled, pass a
                    // firstPrn of 0, because a positive firstPrn is read back as Manual whatever
                    // mode was passed.
                    track = string.Format( ENFormat.FrameworkCulture, "{0} {1}", firstPrn, secondPrn );
                }
				ok &= storageContainer.SetString( "Track", track );
			}
            // True only if the container is SBAS and both writes succeeded.
            return ok;
        }
        #endregion
    }

    /// <summary>
    /// One SBAS system from the XML, with its operational flag and the satellites listed under it
    /// in file order.
    /// </summary>
    public class SbasSystemSpecification
    {
        private SbasSystem _system;
        private bool _operational;
        private ICollection<SbasSatellite> _satellites;

        public SbasSystemSpecification(SbasSystem system, bool operational)
        {
            _system = system;
            _operational = operational;
            _satellites = new List<SbasSatellite>();
        }

        public SbasSystem System
        {
            get { return _system; }
        }

        /// <summary>
        /// Computed on each read: true when at least one satellite is flagged tracked, and false
        /// for a system with no satellites.
        /// </summary>
        public bool Tracked 
        { 
            get 
            {
                SbasSatellite satellite =
                    _satellites.FirstOrDefault(candidate => candidate.Tracked);
                return !( satellite == null );
            }
        }

        public bool Operational 
        {
            get { return _operational; }
        }

        public ICollection<SbasSatellite> Satellites
        {
            get { return _satellites; }
        }

        public void AddSatellite(SbasSatellite prn)
        {
            _satellites.Add(prn);
        }
    }

    /// <summary>
    /// Read-only pair of a PRN and whether the Track setting selected it.
    /// </summary>
    public class SbasSatellite
    {
        int _prn;
        bool _tracked;

        public SbasSatellite(int prn, bool tracked)
        {
            _prn = prn;
            _tracked = tracked;
        }

        public int Prn
        {
            get { return _prn; }
        }

        public bool Tracked
        {
            get { return _tracked; }
        }
    }
}
