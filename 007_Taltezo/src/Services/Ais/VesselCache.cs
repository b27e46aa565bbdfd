using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using Taltezo.Services.Ais.Targets;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Class for caching ship static data. This class can save and load a ship cache from an 
    /// XML file.
    /// </summary>
    public class VesselCache : IDisposable
    {
        /// <summary>
        /// Keys are boxed uint MMSIs. Lookups must use uint too, or a boxed int will not match.
        /// </summary>
        Hashtable vessels;

        /// <summary>
        /// Constructor.
        /// </summary>
        public VesselCache()
        {
            vessels = new Hashtable();
            // Any load failure discards the whole cache, including entries already read before the
            // error.
            try
            {
                // read cache from file
                LoadCache();
            }
            catch (Exception)
            {
                vessels.Clear();
            }
        }

        /// <summary>
        /// Gets a static data structure for a vessel.
        /// </summary>
        public VesselInfo this[uint mmsi]
        {
            // Returns null for an unknown MMSI.
            get { return vessels[mmsi] as VesselInfo; }
        }

        /// <summary>
        /// Adds a vessel with static data to the cache.
        /// </summary>
        /// <param name="vessel"></param>
        public void Add(Vessel vessel)
        {
            // Vessels with no MMSI, or with no name, call sign and IMO number, are ignored and
            // never overwrite a good entry.
            VesselInfo vi = new VesselInfo(vessel);
            if (!vi.IsValid())
                return;     // if information is not valid we don't add it

            // A known MMSI is replaced with the newer data, so the latest report wins.
            if (vessels[vessel.MMSI] == null)
                vessels.Add(vessel.MMSI, vi);
            else
                vessels[vessel.MMSI] = vi;
        }

        private void LoadCache()
        {
            // The cache lives in the user's temp folder, so it can vanish between runs. A missing
            // file just leaves the cache empty.
            string cachefile = Path.Combine(Path.GetTempPath(), "VesselCache.xml"); 

            if (File.Exists(cachefile))
            {
                // Load cache from the cache file
                XmlDocument d = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                d.XmlResolver = null;
                d.Load(Path.Combine(Path.GetTempPath(), "VesselCache.xml"));

                XmlNodeList nl = d.SelectNodes("//Vessels/Vessel");
                foreach (XmlNode vn in nl)
                {
                    VesselInfo vi = new VesselInfo();
                    // A missing element or a non-numeric value throws here. That aborts the load,
                    // and the constructor then empties the cache.
                    vi.MMSI = uint.Parse(vn.SelectSingleNode("MMSI").InnerText);
                    vi.IMONumber = vn.SelectSingleNode("IMO").InnerText;
                    vi.CallSign = vn.SelectSingleNode("CallSign").InnerText;
                    vi.Name = vn.SelectSingleNode("Name").InnerText;
                    vi.A = short.Parse(vn.SelectSingleNode("Dimensions/A").InnerText);
                    vi.B = short.Parse(vn.SelectSingleNode("Dimensions/B").InnerText);
                    vi.C = short.Parse(vn.SelectSingleNode("Dimensions/C").InnerText);
                    vi.D = short.Parse(vn.SelectSingleNode("Dimensions/D").InnerText);

                    // A duplicate MMSI in the file makes Hashtable.Add throw, which also empties
                    // the whole cache.
                    vessels.Add(vi.MMSI, vi);
                }
            }
        }

        /// <summary>
        /// Saves the cache to the disk. This method should be called in the dispose of the
        /// object holding the vessel cache.
        /// </summary>
        public void SaveCache()
        {
            // Overwrites any existing file and writes it in the system ANSI code page, the same
            // file LoadCache reads.
            XmlTextWriter tw = new XmlTextWriter(Path.Combine(Path.GetTempPath(), "VesselCache.xml"), System.Text.Encoding.Default);

            tw.WriteStartDocument();
            tw.IndentChar = ' ';
            tw.Formatting = Formatting.Indented;
            tw.WriteStartElement("Vessels");

            foreach (VesselInfo v in vessels.Values)
            {
                // Entries that fail validation are skipped, so the file only holds entries
                // LoadCache can accept.
                if (!v.IsValid())
                    continue;

                tw.WriteStartElement("Vessel");
                tw.WriteElementString("MMSI", v.MMSI.ToString());
                tw.WriteElementString("IMO", v.IMONumber.ToString());
                tw.WriteElementString("CallSign", v.CallSign);
                tw.WriteElementString("Name", v.Name);
                tw.WriteStartElement("Dimensions");
                tw.WriteElementString("A", v.A.ToString());
                tw.WriteElementString("B", v.B.ToString());
                tw.WriteElementString("C", v.C.ToString());
                tw.WriteElementString("D", v.D.ToString());
                tw.WriteEndElement();
                tw.WriteEndElement();
            }

            tw.WriteEndElement();
            tw.WriteEndDocument();

            tw.Close();
        }

        /// <summary>
        /// Disposes the object and clears the cache.
        /// </summary>
        public void Dispose()
        {
            vessels.Clear();
        }

        #region Vessel Info Structure

        /// <summary>
        /// Container for vessel static data
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Used implicitly")]
        public class VesselInfo
        {
            uint mmsi;
            public uint MMSI { get { return mmsi; } set { mmsi = value; } }

            string imonumber = "";
            public string IMONumber { get { return imonumber; } set { imonumber = value; } }

            string callsign = "";
            public string CallSign { get { return callsign; } set { callsign = value; } }

            string name = "";
            public string Name { get { return name; } set { name = value; } }

            short a;
            public short A { get { return a; } set { a = value; } }
            short b;
            public short B { get { return b; } set { b = value; } }
            short c;
            public short C { get { return c; } set { c = value; } }
            short d;
            public short D { get { return d; } set { d = value; } }

            public VesselInfo()
            {
            }

            public VesselInfo(Vessel vessel)
            {
                mmsi = vessel.MMSI;
                imonumber = vessel.IMONumber;
                callsign = vessel.CallSign;
                name = vessel.Name;
                a = vessel.ReferencePoint.A;
                b = vessel.ReferencePoint.B;
                c = vessel.ReferencePoint.C;
                d = vessel.ReferencePoint.D;
            }

            /// <summary>
            /// Validates the vessel information in the object. If not valid, it will not be saved in the cache.
            /// </summary>
            /// <returns>True if the structure contains valid information.</returns>
            public bool IsValid()
            {
                // Valid means a non-zero MMSI plus at least one non-empty identifier.
                if (mmsi == 0 || (name.Length == 0 && callsign.Length == 0 && imonumber.Length == 0))
                    return false;
                else
                    return true;
            }
        }

        #endregion
    }
}
