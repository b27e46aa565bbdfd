/*
 * Backs a cascading region, country and station picker. Each Region holds Countries, each Country
 * holds Stations, and the combo boxes list their names in collection order. Choosing a region
 * refills the country box and empties the station box. Choosing a country refills the station box
 * from that country. The tune button is enabled by picking a station and disabled by any region or
 * country change.
 */
using System;
using System.Collections.ObjectModel;
namespace TalteDor
{
	public partial class DGPSConfigControlPresenter
	{
		// A Class for a Station
		public class Station
		{
			public string Name;
			public int BitRate = 0;
			public float Frequency = 0;
		}
		
		// A Class for a List of Stations
		public class StationsCollection : Collection<Station>
		{
		    /// <summary>
		    /// Appends a Station with default values: null Name, zero BitRate and zero Frequency.
		    /// </summary>
		    public void Add(int CountryIndex) 
		    {
		        Station station = new Station();
		        Items.Add(station);
		    }
		}
		
		// A Class for a Country
		public class Country
		{
			public string CountryName = "";
			public StationsCollection Stations = new StationsCollection();
		}
		
		// A Class for a List of Countries
		public class CountriesCollection : Collection<Country>
		{
		}
		
		// A Class for a List of Regions
		public class RegionsCollection : Collection<Region>
		{
		}
		
		// A Class for a Region
		public class Region
		{
			public string RegionName = "";
			public CountriesCollection Countries = new CountriesCollection();
		}
		
		void view_ControlDisposed(object sender, EventArgs e)
		{
		    TimerEnabled = false;
		    timer1.Dispose();
		}
		
		void view_comboBoxRegionSelectedIndexChanged(object sender, EventArgs e)
		{
		    view.buttonTuneName_Enabled = false;
		    
		    view.comboBoxCountry_Items.Clear();
		    view.comboBoxCountry_Text = "";
		    view.comboBoxCountry_Enabled = false;
		    
		    // SelectedIndex is -1 when nothing is chosen, so the country box stays empty and
		    // disabled.
		    if (view.comboBoxRegion_SelectedIndex > -1)
		    {
		        foreach (Country c in Regions[view.comboBoxRegion_SelectedIndex].Countries)
		        {
		            view.comboBoxCountry_Items.Add(c.CountryName);
		            // Enabling inside the loop leaves the box disabled when the region has no
		            // countries.
		            view.comboBoxCountry_Enabled = true;
		        }
		    }

		    // A new region invalidates any country choice, so the station list is cleared as well.
		    view.comboBoxStation_Enabled = false;
		    view.comboBoxStation_Items.Clear();
		    view.comboBoxStation_Text = "";
		}
		
		void view_comboBoxStationSelectedIndexChanged(object sender, EventArgs e)
		{
		    if (view.comboBoxStation_SelectedIndex > -1)
		    {
		        view.buttonTuneName_Enabled = true;
		    }
		}
		
		void view_comboBoxCountrySelectedIndexChanged(object sender, EventArgs e)
		{
		    view.buttonTuneName_Enabled = false;
		    view.comboBoxStation_Enabled = false;
		    view.comboBoxStation_Items.Clear();
		    view.comboBoxStation_Text = "";
		    if (view.comboBoxRegion_SelectedIndex > -1 && view.comboBoxCountry_SelectedIndex > -1)
		    {
		        // Combo indices match collection positions because items were added in collection
		        // order; for example, country index 2 selects the third Country of the chosen
		        // Region.
		        foreach (Station s in Regions[view.comboBoxRegion_SelectedIndex].Countries[view.comboBoxCountry_SelectedIndex].Stations)
		        {
		            view.comboBoxStation_Items.Add(s.Name);
		            view.comboBoxStation_Enabled = true;
		        }
		    }
		}
	}
}
