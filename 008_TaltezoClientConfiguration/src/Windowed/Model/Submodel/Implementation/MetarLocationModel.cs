/*
 * Loads and saves a single METAR location code, kept as a dirty-tracked string, through the
 * external storage container registered under "MetarLocation". Both methods return false when the
 * externals are null, empty, lack that entry or throw, and return true otherwise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;


namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class MetarLocationModel:IMetarLocationModel
    {
        public MetarLocationModel()
        {
            // Starts empty, so the value is non-null before Load runs.
            MetarLocation = new DirtyValue<string>("");

        }
        #region Implementation of IMetarLocationModel
        public bool Load(IDictionary<string, IStorageContainer> externals)
        {
            if (externals == null || externals.Count == 0)
            {
                return false;
            }
            try
            {
                bool found;
                IStorageContainer container;
                bool externalSuccess = externals.TryGetValue("MetarLocation", out container);
                if (!externalSuccess)
                {
                    return false;
                }
                string weatherMetarPlace = container.GetString(
                    "MetarLocationCode", "",
                    out found);
                // When the key is absent, the location is set to empty whatever the lookup
                // returned.
                MetarLocation.Value = found ? weatherMetarPlace : "";
                // Clearing the flag marks the loaded value as unchanged, so Save will not rewrite
                // it.
                MetarLocation.ResetDirtyFlag();


            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Save(IDictionary<string, IStorageContainer> externals)
        {
            if (externals == null || externals.Count == 0)
            {
                return false;
            }
            try
            {
                // An unchanged location returns true without looking up the container at all.
                if (MetarLocation.IsDirty)
                {
                    IStorageContainer container;
                    bool externalSuccess = externals.TryGetValue("MetarLocation", out container);
                    if (!externalSuccess)
                    {
                        return false;
                    }
                    // A null or empty location is stored as "ZZZZ" instead of an empty string.
                    string weatherMetarPlace = string.IsNullOrEmpty(MetarLocation.Value)?"ZZZZ": MetarLocation.Value;
                    bool success = container.SetString("MetarLocationCode", weatherMetarPlace);
                    // A failed write still returns true but keeps the dirty flag, so the next Save
                    // retries it.
                    if(success)
                    {
                        MetarLocation.ResetDirtyFlag();
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Implementation of IMetarLocationModel

        
        public DirtyValue<string> MetarLocation
        {
            get;
            set;
        }
       
        #endregion
    }
}
