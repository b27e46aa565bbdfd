using System;
using Taltezo.Services.Nmea;
using System.Collections;
using System.Xml;
using System.Text;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace Taltezo.Services.Ais.Filtering
{
	/// <summary>
	/// Filterset contains a collection og filters
	/// </summary>
	public class FilterSet
	{
		#region constants
		/// <summary>
		/// Eventlog source for this class
		/// </summary>
		public const string EVENTLOG_SOURCE_NAME="AIS Filters";
		#endregion

		#region Datastructures
		/// <summary>
		/// Arraylist used to store the filters
		/// </summary>
		private ArrayList filters;
		/// <summary>
		/// Eventlog reference, used for error reporting
		/// </summary>
		private EventLog eventlog = null;
		#endregion

		#region public and protected methods
		/// <summary>
		/// Normal constructor for the class
		/// </summary>
		public FilterSet()
		{
			filters = new ArrayList();
		}

		/// <summary>
		/// Constructor that loads a filterset from a file
		/// </summary>
		/// <param name="filename">The file to load filters from</param>
		public FilterSet(string filename)
		{
			filters = new ArrayList();
			Load(filename);
		}

		/// <summary>
		/// An array of filters
		/// </summary>
		public FilterInfo[] Filters
		{
			get 
			{
				FilterInfo[] fi = new FilterInfo[filters.Count];
				filters.CopyTo(fi);
				return fi;
			}
			set
			{
				filters.Clear();
				foreach(FilterInfo fi in value)
					filters.Add(fi);
				// Sorted by filter order so filters of one group stay next to each other, which
				// IsValidMessage relies on.
				filters.Sort(new FilterInfo.Comparator());
			}
		}

		/// <summary>
		/// A textual description of the active filters
		/// </summary>
		public string Description
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach(FilterInfo fi in filters)
				{
					if(sb.Length > 0)
						sb.Append(", ");
					sb.Append(fi.Name);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Returns wether the filter with the spisified id is already in the list
		/// </summary>
		/// <param name="filterid">The filter id</param>
		public bool Contains(string filterid)
		{
			if(filterid == null)
				return false;

			foreach(FilterInfo fi in filters)
				if (fi.ID.Equals(filterid))
					return true;

			return false;
		}

		/// <summary>
		/// Adds a filter to the set
		/// </summary>
		/// <param name="filterid">The id of the filter to add</param>
		/// <returns>Returns false if the filter is all ready in the set</returns>
		public bool Add(string filterid)
		{
			// Duplicate ids are refused. A null from CreateSingleFilter for an unknown id would
			// still be added.
			bool alreadyalive = false;
			foreach(FilterInfo fi in filters)
			{
				if(fi.ID.Equals(filterid))
					alreadyalive = true;
			}
			if(!alreadyalive)
			{
				filters.Add(FilterInfo.CreateSingleFilter(filterid));
				CheckDependencies();
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Removes the filter with the spesified id from the list
		/// </summary>
		/// <param name="filterid">The filter id</param>
		public void Remove(string filterid)
		{
			for(int i=0;i < filters.Count;i++)
				if ( ((FilterInfo)filters[i]).ID.Equals(filterid) )
				{
					filters.RemoveAt(i);
					return;
				}
		}

		/// <summary>
		/// Removes all filters of the spesified FilterType
		/// </summary>
		/// <param name="filtertype">The type of filter to remove</param>
		public void RemoveAllOfType(Type filtertype)
		{
			ArrayList remove = new ArrayList();
			foreach (FilterInfo fi in filters)
			{
				if( fi.Filter.GetType() == filtertype )
					remove.Add(fi);
			}
			foreach (FilterInfo fi in remove)
				filters.Remove(fi);
		}

		/// <summary>
		/// Checks the depependencies for all filters in the list and adds neccessary filters
		/// </summary>
		private void CheckDependencies()
		{
			// Missing dependencies are gathered first because Add changes the list while it is
			// being enumerated; Add calls back here for the dependencies of each added filter.
			ArrayList add = new ArrayList();
			foreach(FilterInfo fi in filters)
			{
				foreach(String d in fi.Dependencies)
					if(!Contains(d))
						add.Add(d);
			}
			foreach(String d in add)
				Add(d);
				
			filters.Sort(new FilterInfo.Comparator());
		}

		/// <summary>
		/// Applies all filters in the set to a message
		/// </summary>
		/// <param name="sentence">The sentence(s) that belong to the message</param>
		/// <param name="message">The decoded AISmessage itself</param>
		/// <param name="source">The address the message came from</param>
		public bool IsValidMessage(NmeaSentence[] sentence, AisMessage message, System.Net.IPAddress source)
		{
			// With no sentences the message alone is enough; only both missing is refused.
			if(sentence == null || sentence.Length == 0)
				if(message == null)
					return false;

			// A message passes only if every group has at least one filter that lets it through:
			// an OR inside a group, an AND between groups. Int32.MinValue marks that no group has
			// started yet.
			int lastgroup = Int32.MinValue;
			bool transmitwasset = false;

			foreach(FilterInfo fi in filters)
			{
				if(lastgroup != fi.Filter.Group)
				{
					if(!transmitwasset && lastgroup != Int32.MinValue)
						return false;
					
					transmitwasset = false;
					lastgroup = fi.Filter.Group;
				}
				
				try
				{
					// Short-circuit: once a filter in the group passes, the rest of that group are
					// not called.
					transmitwasset = transmitwasset || fi.Filter.TransmitSentences(sentence, message, source);
				}
				catch(Exception e)
				{
					Console.WriteLine("Exception processing sentence: "+e.Message, "FilterSet.IsValidMessage");
					// A filter that throws rejects the message.
					return false;
				}
			}
			// Checks the last group; with no filters at all the result is false.
			return transmitwasset;
		}

		/// <summary>
		/// Saves the entire set to a file. Can be used directly as configuration file for the filter pipepline 
		/// </summary>
		/// <param name="filename">The (preferrably absolute) id of the file to save to.</param>
		public bool Save(string filename)
		{
			try
			{
				XmlTextWriter writer = new XmlTextWriter(filename, Encoding.Default);
				writer.Formatting = Formatting.Indented;
				writer.IndentChar = ' ';
				writer.WriteStartDocument(true);
				writer.WriteStartElement("filters");
				foreach(FilterInfo fi in filters)
				{
					writer.WriteStartElement("filter");
					writer.WriteAttributeString("id",fi.ID);
					if(fi.Filter.Configurable)
					{
						writer.WriteStartElement("config");
						IDictionary cfg = fi.Filter.Configuration;
						if(cfg != null )
						{
							foreach (string key in cfg.Keys)
							{
								writer.WriteStartElement("param");
								writer.WriteAttributeString("name",key);
								writer.WriteAttributeString("value",(string)cfg[key]);
								writer.WriteEndElement();
							}
						}
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
				return true;
			}
			catch(Exception e)
			{
				if(eventlog == null)
					eventlog = new EventLog ("Application", ".", EVENTLOG_SOURCE_NAME);
				eventlog.WriteEntry (String.Format ("Error writing filter configuration: {0}", e.Message),
					EventLogEntryType.Error);
			}
			return false;
		}

		/// <summary>
		/// Loads a set of filters from a XML file. Does not neccessarily load all previously loaded filters!!
		/// </summary>
		/// <param name="filename">The Id of the file to load</param>
		public bool Load(string filename)
		{
			try
			{
				if(!File.Exists(filename))
					return false;

				// Existing filters are cleared only after the file is found; a parse error after
				// this leaves the set partly loaded.
				filters.Clear();

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(filename);
				foreach(XmlNode node in doc.SelectNodes("//filters/filter"))
				{
					// A missing id or param attribute throws and is caught below, so the load
					// returns false.
					FilterInfo fi = FilterInfo.CreateSingleFilter(node.Attributes["id"].InnerText);
					// Load the configurations
					XmlNodeList config = node.SelectNodes("config/param");
					if(config != null && config.Count > 0)
					{
						Hashtable settings = new Hashtable();
						foreach(XmlNode cnfnode in config)
						{
							settings.Add(cnfnode.Attributes["name"].InnerText,
								cnfnode.Attributes["value"].InnerText);
						}
						fi.Filter.SetConfiguration(settings);
					}
					filters.Add(fi);
				}
				return true;
			}
			catch(Exception e)
			{
				if(eventlog == null)
					eventlog = new EventLog ("Application", ".", EVENTLOG_SOURCE_NAME);
				eventlog.WriteEntry (String.Format ("Error loading filter configuration ({0}): {1}", 
					filename == null ? "null" : filename, e.Message),
					EventLogEntryType.Error);
			}
			return false;
		}
		#endregion
	}
}
