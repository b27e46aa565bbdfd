using System;
using System.Globalization;
using System.IO;

namespace TalteDor
{
    public partial class DGPSConfigControlPresenter
    {
        public const string StationListResource = "TalteDor.BeaconStations.csv";

        /// <summary>
        /// Fills the beacon station lists (region, country, station with bit rate and frequency)
        /// from the station table built into the program, and offers the regions in the view.
        /// Each line: Region,Country,Station,BitRate,Frequency; a bit rate of 0 is automatic.
        /// </summary>
        private void AddStationData()
        {
            using (var reader = new StreamReader(typeof(DGPSConfigControlPresenter).Assembly.GetManifestResourceStream(StationListResource)))
            {
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split(',');
                    if (f.Length < 5) continue;
                    Region region = null;
                    foreach (Region r in Regions) if (r.RegionName == f[0]) region = r;
                    if (region == null)
                    {
                        region = new Region { RegionName = f[0] };
                        Regions.Add(region);
                        view.comboBoxRegion_Items.Add(region.RegionName);
                    }
                    Country country = null;
                    foreach (Country c in region.Countries) if (c.CountryName == f[1]) country = c;
                    if (country == null)
                    {
                        country = new Country { CountryName = f[1] };
                        region.Countries.Add(country);
                    }
                    country.Stations.Add(new Station
                    {
                        Name = f[2],
                        BitRate = int.Parse(f[3], CultureInfo.InvariantCulture),
                        Frequency = float.Parse(f[4], CultureInfo.InvariantCulture)
                    });
                }
            }
        }
    }
}
