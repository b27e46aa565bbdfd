using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using Taltezo.Services.NetFramework;
using System.Text.RegularExpressions;
using System.IO;
using Taltezo.Services.Utils;
using System.Reflection;

namespace Taltezo.Services.Ais.Filtering
{
	/// <summary>
	/// Defines a minimum filter
	/// </summary>
	public class FilterInfo:ICloneable
	{
		private string id;
		private string name;
		private string classname;
		private string assembly;
		private string groupname;
		private string[] dependencies;
		private string controlname;
		private int order;
		private IDictionary settings;
		private IAISFilter filter;
		private bool enabled = false;
		
		/// <summary>
		/// Type-wide state: the catalogue of known filters, filled once on first use and reloaded
		/// when the file changes.
		/// </summary>
		private static FileSystemWatcher configwatcher;
		private static ArrayList filterlist;
	
		/// <summary>
		/// Defines a comparator class that compares two FilterInfo instances based on their filter order 
		/// </summary>
		public class Comparator: IComparer 
		{

			/// <summary>
			/// Compare two filters and returns their relative order
			/// </summary>
			/// <param name="x">Filter 1</param>
			/// <param name="y">Filter 2</param>
			public int Compare(Object x, Object y) 
			{
				// Orders by group order only; equal orders count as equal, so the order within a
				// group is not fixed.
				if(((FilterInfo)x).order < ((FilterInfo)y).order)
					return -1;
				if(((FilterInfo)x).order > ((FilterInfo)y).order)
					return 1;
				return 0;
			} // Compare

		} // Comparator

		/// <summary>
		/// Constructor for the filter
		/// </summary>
		public FilterInfo()
		{
			id = "";
			name = "";
			classname = "";
			assembly = "";
			groupname = "";
			order = 0;
			settings = null;
			filter = null;
		}

		#region Public accessors
		/// <summary>
		/// An identifying string for the filter
		/// </summary>
		public string ID
		{
			get{return id;}
			set{id = value;}
		}

		/// <summary>
		/// A ufriendly name used for display
		/// </summary>
		public string Name
		{
			get{return name;}
			set{name = value;}
		}

		/// <summary>
		/// An id for a group of filters, used to make sure that at least one
		/// filter passes a signal
		/// </summary>
		public string GroupName
		{
			get{return groupname;}
			set{groupname = value;}
		}

		/// <summary>
		/// The name of the class implementing the filter
		/// </summary>
		public string ClassName
		{
			get{return classname;}
			set{classname = value;}
		}

		/// <summary>
		/// the name of the assembly containing the class
		/// </summary>
		public string Assembly
		{
			get{return assembly;}
			set{assembly = value;}
		}

		/// <summary>
		/// The relative order of the filters
		/// </summary>
		public int FilterOrder
		{
			get{return order;}
			set{order = value;}
		}

		/// <summary>
		/// A Dictionary to hold configuration settings.
		/// </summary>
		public IDictionary Configuration
		{
			get{return settings;}
			set{settings = value;}
		}

		/// <summary>
		/// A reference to the filter class 
		/// </summary>
		public IAISFilter Filter
		{
			get{return filter;}
			set{filter = value;}
		}

		/// <summary>
		/// Array of IDs of the filters this filter is dependent upon
		/// </summary>
		public String[] Dependencies
		{
			get{return dependencies;}
			set{dependencies = value;}
		}

		/// <summary>
		/// Name of the control that handles configuration of this filter
		/// </summary>
		public String ControlName
		{
			get{return controlname;}
			set{controlname = value;}
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Load the filter list configuration
		/// </summary>
		private static void LoadConfig()
		{
			// Refilled in place, so readers of filterlist during a reload can see it empty or half
			// full.
			if(filterlist == null)
				filterlist = new ArrayList();
			else
				filterlist.Clear();

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(Path.Combine(configwatcher.Path, configwatcher.Filter));

			foreach( XmlNode n in doc.SelectNodes("//filters/group") )
			{
				string gname = n.Attributes["name"].InnerText;
				int gorder = Int32.Parse(n.Attributes["order"].InnerText);
				foreach( XmlNode fn in n.SelectNodes("filter") )
				{
					FilterInfo fi = new FilterInfo();
					fi.ID = fn.SelectSingleNode("id").InnerText;
					fi.Assembly = fn.SelectSingleNode("assembly").InnerText;
					fi.Name = fn.SelectSingleNode("name").InnerText;
					fi.ClassName = fn.SelectSingleNode("class").InnerText;
					fi.FilterOrder = gorder;
					fi.GroupName = gname;
					fi.ControlName = fn.SelectSingleNode("control").InnerText;
					// depends is read from the group element, so every filter in a group shares
					// it.
					if(n.Attributes["depends"] != null)
						fi.Dependencies = n.Attributes["depends"].InnerText.Split(",".ToCharArray());
					else
						fi.Dependencies = new String[0];
					
					Hashtable settings = new Hashtable();
					foreach(XmlNode cnf in fn.SelectNodes("configuration/param"))
					{
						// Params lacking a key or value are skipped; a repeated key makes
						// Hashtable.Add throw.
						if(cnf.Attributes["key"] != null && cnf.Attributes["key"].Value != null &&
							cnf.Attributes["value"] != null && cnf.Attributes["value"].Value != null)
						settings.Add(cnf.Attributes["key"].Value, cnf.Attributes["value"].Value);
					}
					// Load the configurations

					if(settings.Count > 0)
						fi.Configuration = settings;
						
            
					filterlist.Add(fi);
				}

			}
			filterlist.Sort(new FilterInfo.Comparator());
		}

		private static void InitializeFilters()
		{
			string configfile = "";

			// The product data path is tried first, then etc under the entry assembly folder; it
			// throws if neither exists.
			configfile = Path.Combine( TaltezoPathUtil.ProductDataPath,"etc\\FilterConfig.xml");
			if(!File.Exists(configfile) && System.Reflection.Assembly.GetEntryAssembly() != null)
			{
				//Try local startup directory
				configfile = Path.Combine( Path.GetDirectoryName( System.Reflection.Assembly.GetEntryAssembly().Location ),"etc\\FilterConfig.xml");
			}

			if(!File.Exists(configfile))
				throw new FilterException("Could not find filter configuration file");

			configwatcher = new FileSystemWatcher(Path.GetDirectoryName(configfile),Path.GetFileName(configfile));

			
			// Each save of the file triggers a full reload on a watcher thread.
			configwatcher.Changed+=new FileSystemEventHandler(configwatcher_Changed);
			configwatcher.EnableRaisingEvents = true;

			LoadConfig();

        
		}


		/// <summary>
		/// Create a single filter based on the filter id
		/// </summary>
		/// <param name="filterid">The filter id</param>
		/// <returns>The filter</returns>
		public static FilterInfo CreateSingleFilter(string filterid)
		{
			// Returns a clone with its own filter instance, so the catalogue entry is never
			// modified; null for an unknown id.
			if(filterlist == null)
				InitializeFilters();

			foreach(FilterInfo fi in filterlist)
			{
				if(fi.ID.Equals(filterid))
				{
					FilterInfo cfi = fi.Clone() as FilterInfo;
					CreateFilterInstance(cfi);
					return cfi;
				}
			}
			return null;
		}

		/// <summary>
		/// A list of filters
		/// </summary>
		public static FilterInfo[] FilterList
		{
			// Every read clones and builds new filter instances for the whole catalogue.
			get
			{
				if(filterlist == null)
					InitializeFilters();

				FilterInfo[] fil = new FilterInfo[filterlist.Count];
				for(int i=0;i<fil.Length; i++)
					fil[i] = ((FilterInfo)filterlist[i]).Clone() as FilterInfo;

				foreach(FilterInfo fi in fil)
					CreateFilterInstance(fi);

				return fil;
			}
		}

		private static void CreateFilterInstance(FilterInfo info)
		{
			try
			{
				AssemblyLoader loader = new AssemblyLoader(info.Assembly, info.ClassName);
				IAISFilter newfilter = loader.GetInstance() as IAISFilter;
				if(newfilter != null)
				{
					// The filter's group comes from the group order, which is the value FilterSet
					// groups on.
					newfilter.Group = info.FilterOrder;
					newfilter.SetConfiguration(info.Configuration);
					info.Filter = newfilter;
				}
			}
			catch(Exception e)
			{
				throw new FilterException("Could not load the filter "+info.ClassName+": "+e.Message);
			}
		}

		/// <summary>
		/// Triggered if anything chanes the contents of the configuration file
		/// that defines the filters in the app
		/// 
		///</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void configwatcher_Changed(object sender, FileSystemEventArgs e)
		{
			// Runs on a watcher thread, often while the file is still being written; a failed
			// load must not end the process, and the next event loads the saved file.
			try
			{
				LoadConfig();
			}
			catch(Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// Wheter this can bee used when extracting all filters
		/// </summary>
		public bool Enabled
		{
			get{ return enabled;}
			set{ enabled = value;}
		}

		/// <summary>
		/// MEthod used to find the order of a filter based on its classname
		/// </summary>
		/// <param name="classname">The classname</param>
		/// <returns>The Filter order, -99 if the classname was not fround in the config</returns>
		public static int GetFilterOrderForClass(string classname)
		{
			foreach(FilterInfo fi in FilterList)
				if(fi.ClassName.Equals(classname))
					return fi.FilterOrder;
			return -99;
		}

		/// <summary>
		/// Method used to find the filter that controls a certain visual class
		/// </summary>
		/// <param name="controlclass">The type of the controller</param>
		/// <returns>The filter class that is tied to the visual class of the filter</returns>
		public static string GetFilterClassForControl(System.Type controlclass)
		{
			foreach(FilterInfo fi in FilterList)
				if(fi.ControlName.EndsWith(controlclass.Name))
					return fi.ClassName;
			return "";
		}

		#region ICloneable Members

		/// <summary>
		/// Create a clone of the filterinfo sans the filter itself
		/// </summary>
		public object Clone()
		{
			// The filter instance is not copied; the caller creates a new one. dependencies must
			// not be null or this throws.
			FilterInfo fi = new FilterInfo();
			fi.id = String.Copy(id);
			fi.classname = String.Copy(classname);
			fi.assembly = String.Copy(assembly);
			fi.name = String.Copy(name);
			fi.groupname = String.Copy(groupname);
			fi.dependencies = dependencies.Clone() as String[];
			fi.order = order;
			
			fi.controlname = controlname;
			if(settings != null)
			{
				fi.settings = new Hashtable();
				foreach(string key  in settings.Keys)
					fi.settings.Add(String.Copy(key),String.Copy(settings[key] as string));
			}
			fi.filter = null;
			fi.enabled = enabled;
			return fi;
		}
		#endregion
	}
}
