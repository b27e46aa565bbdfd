/*
 * PssInfo holds one base-station site read from a comma-separated configuration file: its MMSI,
 * name, up to five unit addresses, height and description. It also offers lookups that turn an
 * address into a unit name or a PssUnit value. PssList is a Hashtable keyed by MMSI, and each
 * constructor fills it by calling Load. It then answers name-to-address and address-to-name
 * queries across all sites. A FileSystemWatcher on the file raises Changed but does not reload, so
 * a subscriber must call Load to refresh the table, which Load clears first.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections;
using Taltezo.Services.Network;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// PSS information container class.
	/// </summary>
	public class PssInfo 
	{
    #region --- Enumerations ---
    public enum PssUnit
    {
      BST1,
      BST2,
      BSC,
      APC,
      ROUTER,
      UNDEFINED,
    }
    #endregion
		#region --- Fields ---
		private string name;
		private uint mmsi;
		private string description;
		/// <summary>
		/// Slots by index are 0 BST1, 1 BST2, 2 BSC, 3 APC and 4 Router; the getters turn an unset
		/// (null) slot into an empty string.
		/// </summary>
		private string[] ip = new string[5];
		private bool bscunit, auxunit;
		#endregion

		#region --- Construction ---
		public PssInfo()
		{
		}
		/// <summary>
		/// An address passes only when IPAddressUtil.IsValid accepts it and the parsed address is
		/// not broadcast, multicast or IPAddress.Any; the setters store an empty string in place of
		/// a rejected value.
		/// </summary>
		private static bool ValidAddress(string addr)
		{
			if (IPAddressUtil.IsValid(addr))
			{
				IPAddress ipa = IPAddress.Parse(addr);
				if (!IPAddressUtil.IsBroadcastAddress(ipa) &&
					  !IPAddressUtil.IsMulticastAddress(ipa) &&
 					  !ipa.Equals(IPAddress.Any))
					return true;
			}
			return false;
		}
		#endregion

		#region --- Public Methods ---
		public override string ToString()
		{
		  return this.Name;
		}

    /// <summary>
    /// Units are tested in the order APC, BSC, BST1, BST2, Router, and the first match wins. BST1
    /// gets the plain site name unless the site is Redundant, and "(na)" means nothing matched.
    /// </summary>
    public string UnitName(string addr)
    {
      if (IPAddr_APC != null && IPAddr_APC.Equals(addr))
        return this.Name + " APC";
      else if (IPAddr_BSC != null && IPAddr_BSC.Equals(addr))
        return this.Name + " BSC";
      else if (IPAddr_BST1 != null && IPAddr_BST1.Equals(addr))
        return this.Redundant ? this.Name + " BS1" : this.Name;
      else if (IPAddr_BST2 != null && IPAddr_BST2.Equals(addr))
        return this.Name + " BS2";
      else if (IPAddr_Router != null && IPAddr_Router.Equals(addr))
        return this.Name + " Router";
      else
        return "(na)";    
    }
		#endregion

		#region --- Properties ---
    /// <summary>
    /// Check whether base station unit is redundant (is composed 
    /// of two stations) or not.
    /// </summary>
    public bool Redundant
    {
      // Both getters return an empty string rather than null, so a site is redundant only when
      // both BST1 and BST2 hold an accepted address.
      get { return this.IPAddr_BST1.Length>0 && this.IPAddr_BST2.Length>0; }
    }

    /// <summary>
    /// Base station name
    /// </summary>
    public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// MMSI (Maritime Mobile Service Identity)
		/// </summary>
		public uint MMSI
		{
			get { return mmsi; }
			set { mmsi = value; }
		}

		/// <summary>
		/// IP address of BST 1
		/// </summary>
		public string IPAddr_BST1
		{
			get { return this.ip[0] != null ? this.ip[0] : ""; }
			set 
			{ 
				this.ip[0] = ValidAddress(value) ? value : ""; 
			}
		}

		/// <summary>
		/// IP address of BST 2
		/// </summary>
		public string IPAddr_BST2
		{
			get { return this.ip[1] != null ? this.ip[1] : ""; }
			set { this.ip[1] = ValidAddress(value) ? value : ""; }
		}

		/// <summary>
		/// IP address of BSC
		/// </summary>
		public string IPAddr_BSC
		{
			get { return ip[2] != null ? ip[2] : "";  }
			set { this.ip[2] = ValidAddress(value) ? value : ""; }
		}

		/// <summary>
		/// IP address of base station ROUTER
		/// </summary>
		public string IPAddr_Router
		{
			get { return ip[4] != null ? ip[4] : "";  }
			set { this.ip[4] = ValidAddress(value) ? value : "";  }
		}

		/// <summary>
		/// IP address of APC
		/// </summary>
		public string IPAddr_APC
		{
			get { return ip[3] != null ? ip[3] : "";  }
			set { this.ip[3] = ValidAddress(value) ? value : "";  }
		}

		public int Height { get; set; }

		public string Description
		{
			get { return description; }
			set { this.description = value == null ? "" : value; }
		}

		public bool BSCUnit
		{
			get { return bscunit;  }
			set { this.bscunit = value; }
		}

		public bool AUXUnit
		{
			get { return auxunit;  }
			set { this.auxunit = value; }
		}
    #endregion

      #region --- Helper methods ---
      public PssUnit IPToUnit (int ip)
      {
        byte[] b = BitConverter.GetBytes (ip);
        string addr = String.Format ("{0}.{1}.{2}.{3}", b [0], b [1], b [2], b [3]);

        if (addr.Equals (this.IPAddr_BST1))
          return PssUnit.BST1;
        else if (addr.Equals (this.IPAddr_BST2))
          return PssUnit.BST2;
        else if (addr.Equals (this.IPAddr_BSC))
          return PssUnit.BSC;
        else if (addr.Equals (this.IPAddr_APC))
          return PssUnit.APC;
        else if (addr.Equals (this.IPAddr_Router))
          return PssUnit.ROUTER;
        else
          return PssUnit.UNDEFINED;
      }
      #endregion
	}

	/// <summary>
	/// Class for reading and keeping track of PSS configuration.
	/// </summary>
	public class PssList : Hashtable
	{
    public event EventHandler Changed;
    private string cfgPath;
    private FileSystemWatcher cfgWatcher;

		#region --- Construction ---
		/// <summary>
		/// The file is &lt;ProductDataPath&gt;\etc\PSSConfig.cfg, and the etc directory is created
		/// if needed, so the watcher is always set up here; a missing file only leaves the table
		/// empty.
		/// </summary>
		public PssList()
		{
			string productDataPath = TaltezoPathUtil.ProductDataPath;
			string configPath = Path.Combine(productDataPath, "etc");

			if (!Directory.Exists(configPath))
				Directory.CreateDirectory(configPath);

			this.cfgPath = Path.Combine(configPath, "PSSConfig.cfg");

			this.Load();

			// setup watch for filesystem changes
			if (Directory.Exists(Path.GetDirectoryName(cfgPath)))
			{
				this.cfgWatcher = new FileSystemWatcher();
				cfgWatcher.Path = Path.GetDirectoryName(cfgPath);
				cfgWatcher.Filter = Path.GetFileName(cfgPath);
				cfgWatcher.NotifyFilter = NotifyFilters.FileName |
					 NotifyFilters.LastWrite | NotifyFilters.LastAccess;
				cfgWatcher.Changed += new FileSystemEventHandler(this.cfgWatcher_Changed);
				cfgWatcher.EnableRaisingEvents = true;
			}
		}

	  /// <summary>
	  /// Environment variables are expanded only when the path contains a '%'. The watcher is
	  /// created only if the file's directory exists, and its filter is the fixed name
	  /// PSSConfig.cfg, reacting to last-write changes only.
	  /// </summary>
	  public PssList(string cfgFN )
	  {
      if (cfgFN.IndexOf ("%") >= 0)
      {
        this.cfgPath = Environment.ExpandEnvironmentVariables (cfgFN);
      }
      else
      {
        this.cfgPath = cfgFN;
      }

      this.Load ();

      // setup watch for filesystem changes
      if (Directory.Exists (Path.GetDirectoryName (cfgPath)))
      {
        this.cfgWatcher = new FileSystemWatcher ();
        cfgWatcher.Path = Path.GetDirectoryName (cfgPath);
        cfgWatcher.Filter = "PSSConfig.cfg";
        cfgWatcher.NotifyFilter = NotifyFilters.LastWrite;
        cfgWatcher.Changed += new FileSystemEventHandler (this.cfgWatcher_Changed);
        cfgWatcher.EnableRaisingEvents = true;
      }
    }
	  #endregion

		#region --- Public Methods ---
		/// <summary>
		/// Returns the number of sites, or -2 when the file is missing. A line reads
		/// MMSI,Name,BST1,BST2,BSC,APC,Router-or-Description,Height-or-Description, and empty
		/// lines, lines starting with '!' and lines without a comma are skipped. A non-numeric MMSI
		/// makes uint.Parse throw out of Load, leaving the table partly filled.
		/// </summary>
		public int Load()
		{
			this.Clear();

			if (!File.Exists(this.cfgPath))
			{
				Console.WriteLine("{0} does not exist.", this.cfgPath);
				return -2;
			}

			using (StreamReader reader = new StreamReader(this.cfgPath, System.Text.Encoding.Default))
			{
				string line;
				// After a "BSC disable" or "AUX disable" line, the flag stays set for every later
				// site line to the end of the file, but not for earlier ones.
				bool bscd = false, auxd = false;

				while ((line = reader.ReadLine()) != null)
				{
					// A count of 8 keeps any further commas inside the eighth field, so fields
					// never has more than eight entries.
					string[] fields = line.Split(",".ToCharArray(), 8);

					if ((line.Length > 0) && !line.StartsWith("!"))
					{
						if (fields[0] == "BSC disable")
						{
							bscd = true;
						}

						if (fields[0] == "AUX disable")
						{
							auxd = true;
						}

						if (fields.Length > 1)
						{
							if ((fields[0] != null) && (fields[0].Length > 0) &&
								  (fields[1] != null) && (fields[1].Length > 0))
							{
								PssInfo info;
								uint mmsi = uint.Parse(fields[0].Trim());

								// A repeated MMSI reuses the earlier entry, so the later line
								// overwrites its name and addresses.
								if (!this.ContainsKey(mmsi))
								{
									info = new PssInfo();
								}
								else
								{
									info = (PssInfo)this[mmsi];
								}

								info.MMSI = mmsi;
								if (bscd)
								{
									info.BSCUnit = true;
								}

								if (auxd)
								{
									info.AUXUnit = true;
								}

								if (fields.Length > 1)
								{
									info.Name = fields[1];
								}

								if (fields.Length > 2)
								{
									info.IPAddr_BST1 = fields[2].Trim();
								}

								if (fields.Length > 3)
								{
									info.IPAddr_BST2 = fields[3].Trim();
								}

								if (fields.Length > 4)
								{
									info.IPAddr_BSC = fields[4].Trim();
								}

								if (fields.Length > 5)
								{
									info.IPAddr_APC = fields[5].Trim();
								}

								if (fields.Length > 6)
								{
									// The seventh field becomes the router address when it
									// validates; otherwise it becomes the description and the
									// router is cleared, so "Harbour mast" gives that description
									// and Router "".
									if (IPAddressUtil.IsValid(fields[6].Trim()))
									{
										info.IPAddr_Router = fields[6].Trim();
									}
									else
									{
										info.Description = fields[6].Trim();
										info.IPAddr_Router = "";
									}
								}
								if (fields.Length > 7)
								{
									int height = -1;
									// When parsing fails, TryParse sets height to 0, so "north
									// pier" becomes the description with Height 0, while "45"
									// gives Height 45.
									if (!int.TryParse(fields[7], out height))
									{
										info.Description = fields[7].Trim();
									}
									info.Height = height;
								}

								if (fields.Length > 8)
									info.Description = fields[8].Trim();

								this[mmsi] = info;
							}
						}
					}
				}
			}

			return this.Count;
		}

    public string FileName
    {
      get { return this.cfgPath; }
    }

		private void cfgWatcher_Changed(Object sender, FileSystemEventArgs e)
		{
      if (this.Changed != null)
        this.Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// This reverses the names built by GetNameByIP: "X" or "X BS1" give BST1, and the suffixes
		/// " BS2", " BSC", " APC" and " Router" pick the other units. The first site in Hashtable
		/// order wins; null means no name matched, and "" means the matched unit has no address.
		/// </summary>
		public string GetIPByName(string name)
		{
			foreach (PssInfo info in this.Values)
			{
				if (info.Name.Equals(name) || (info.Name + " BS1").Equals(name))
				{
					return info.IPAddr_BST1;
				}

				if ((info.Name + " BS2").Equals(name))
				{
					return info.IPAddr_BST2;
				}
				if ((info.Name + " BSC").Equals(name))
				{
					return info.IPAddr_BSC;
				}

				if ((info.Name + " APC").Equals(name))
				{
					return info.IPAddr_APC;
				}

				if ((info.Name + " Router").Equals(name))
				{
					return info.IPAddr_Router;
				}
			}

			return null;
		}

    /// <summary>
    /// Return a string with the station name (name can e one name with optional redundant unot name - e.g. " BS1").
    /// </summary>
    /// <param name="ip">IP address (as string)</param>
    /// <returns>BaseStation name, with optional redundant unit name</returns>
    public string GetNameByIP(string ip)
		{
			// Units are tested per site in the order APC, BSC, BST1, BST2, Router. A BS1 or BS2
			// suffix is added only when the other station's address is set, so with BST2 empty a
			// match on BST1 returns just the name.
			foreach (PssInfo info in this.Values)
			{
				if (info.IPAddr_APC != null && info.IPAddr_APC.Equals(ip))
					return info.Name + " APC";
				
				if (info.IPAddr_BSC != null && info.IPAddr_BSC.Equals(ip))
					return info.Name + " BSC";
				
				if (info.IPAddr_BST1 != null && info.IPAddr_BST1.Equals(ip))
					return (info.IPAddr_BST2 != null && info.IPAddr_BST2.Length > 0) ? info.Name + " BS1" : info.Name;
				
				if (info.IPAddr_BST2 != null && info.IPAddr_BST2.Equals(ip))
					return (info.IPAddr_BST1 != null && info.IPAddr_BST1.Length > 0) ? info.Name + " BS2" : info.Name;
				
				if (info.IPAddr_Router != null && info.IPAddr_Router.Equals(ip))
					return (info.IPAddr_Router != null && info.IPAddr_Router.Length > 0) ? info.Name + " Router" : info.Name;
				
			}

			return null;
		}
		/// <summary>
		/// Returns the first site holding ip in any of its five slots. Because unset slots read as
		/// "", an empty ip matches the first site that has any unset unit.
		/// </summary>
		public PssInfo GetInfoByIP(string ip)
		{
			foreach (PssInfo info in this.Values)
			{
				if (info.IPAddr_APC.Equals(ip))
					return info;
				
				if (info.IPAddr_BSC.Equals(ip))
					return info;
				
				if (info.IPAddr_BST1.Equals(ip))
					return info;
				
				if (info.IPAddr_BST2.Equals(ip))
					return info;
				
				if (info.IPAddr_Router.Equals(ip))
					return info;
				
			}

			return null;
		}
		#endregion
	}
}
