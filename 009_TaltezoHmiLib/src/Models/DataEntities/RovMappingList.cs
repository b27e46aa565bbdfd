/*
 * Keeps a text mapping per ROV target, keyed by the target's ID, and persists it as XML. The
 * dictionary is the only state: the add, remove and query methods look a target up by its ID and
 * treat a null target as absent. LoadMapping replaces the whole dictionary from a file, and
 * SaveMapping writes it back in the same element layout, so a saved file can be loaded again.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using Taltezo.Services.Win32;
using Taltezo.Services.Utils;

namespace Taltezo.HmiLib.Models.DataEntities
{
    public class RovMappingList
    {
        #region Fields

        private Dictionary<ITargetId, string> _mappings;
        #endregion

        #region Constructor

        public RovMappingList()
        {
            _mappings = new Dictionary<ITargetId, string>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// A null target is ignored, and an existing ID has its text replaced, so each ID holds at
        /// most one mapping.
        /// </summary>
        public void AddOrUpdateMapping(RovTarget rov, string mapping)
        {
            if (rov != null)
            {
                if (_mappings.ContainsKey(rov.ID))
                {
                    _mappings[rov.ID] = mapping;
                }
                else
                {
                    _mappings.Add(rov.ID, mapping);
                }
            }
        }

        public bool RemoveMapping(RovTarget rov)
        {
            if (rov != null)
            {
                return _mappings.Remove(rov.ID);
            }

            return false;
        }

        public bool HasMapping(RovTarget rov)
        {
            if (rov != null)
            {
                return _mappings.ContainsKey(rov.ID);
            }

            return false;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an ID with no mapping, so check
        /// HasMapping first; only a null target yields the empty string.
        /// </summary>
        public string Mapping(RovTarget rov)
        {
            if (rov != null)
            {
                return _mappings[rov.ID];
            }

            return string.Empty;
        }

        #endregion

        #region Public methods for serializaion

        /// <summary>
        /// Load rov mapping from XML file.
        /// </summary>
        /// <param name="filePath">Path to XML file.</param>
        /// <returns>TRUE if successful, FALSE otherwise.</returns>
        public bool LoadMapping(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, the document cannot pull in external resources such as DTDs or
            // external entities while loading.
            document.XmlResolver = null;
            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                document.Load(filePath);
                // Old entries are dropped only after the file has parsed, but a parse failure
                // still leaves the list empty because the XmlException handler clears it too.
                _mappings.Clear();

                // Matches every RovTarget child of a RovMappings element; a node without an ID
                // attribute, or with an empty one, is skipped.
                foreach (XmlNode mappingNode in document.SelectNodes("//RovMappings/RovTarget"))
                {
                    ITargetId rovId = null;
                    XmlAttribute id = mappingNode.Attributes["ID"];
                    if (id != null && !string.IsNullOrEmpty(id.InnerText))
                    {
                        rovId = new RovId(id.InnerText);
                    }

                    if (rovId != null)
                    {
                        string mapping = XmlUtils.GetNodeText(mappingNode, "Mapping");

                        _mappings.Add(rovId, mapping);
                    }
                }
                              
                return true;
            }
            catch (XmlException)
            {
                _mappings.Clear();
            }
            catch (FileNotFoundException)
            {
                // The file can vanish between the File.Exists check and Load; that throws before
                // the Clear, so the existing mappings are kept.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Save rov mapping to XML file.
        /// </summary>
        /// <param name="filePath">Path to XML file.</param>
        /// <returns>TRUE if successful, FALSE otherwise.</returns>
        public bool SaveMapping(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;

            try
            {
                // Encoding.Default is the system code page; with the settings below, each nesting
                // level is indented by one tab.
                XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.Default);

                writer.Formatting = Formatting.Indented;
                writer.IndentChar = '\t';
                writer.Indentation = 1;

                writer.WriteStartDocument();
                writer.WriteStartElement("RovMappings");

                foreach (KeyValuePair<ITargetId, string> item in _mappings)
                {
                    // The ID attribute holds the TransponderCode, which LoadMapping hands back to
                    // the RovId constructor, so each key must be a RovId.
                    RovId id = item.Key as RovId;
                    writer.WriteStartElement("RovTarget");
                    writer.WriteAttributeString("ID", id.TransponderCode);
                    writer.WriteElementString("Mapping", item.Value);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Close();
                FileMgmt.Sync();

                return true;
            }
            catch (Exception)
            {
            }

            // Any exception while writing, including a path that can't be opened, ends here as
            // false.
            return false;
        }

        #endregion

    }
}
