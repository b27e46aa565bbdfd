/*
 * Holds one change-tracked pressure-validation flag and persists it as integer 1 or 0 under
 * "ComparePressure". Load treats only a stored 1 as true, then clears the dirty flag so loaded
 * values are not written back. Save writes only when the value changed since the last load or
 * successful write. Both return false on a null container or any exception.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using System.ComponentModel;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class PressureToggleModel : IPressureToggleModel, INotifyPropertyChanged
    {
        public PressureToggleModel()
        {
            this.UsePressureValidation = new DirtyValue<bool>(false);
        }

        #region IPressureToggleModel Members

        public bool Load(IStorageContainer container)
        {
            if (container == null)
                return false;
            try
            {
                bool loaded;

                // A missing key yields the default 0, so the flag reads as false.
                int comparePressureInt = container.GetInteger("ComparePressure", 0, out loaded);

                this.UsePressureValidation.Value = comparePressureInt == 1;

                this.UsePressureValidation.ResetDirtyFlag();
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Save(IStorageContainer container)
        {
            if (container == null)
                return false;
            try
            {
                if (this.UsePressureValidation.IsDirty)
                {
                    int s = this.UsePressureValidation.Value ? 1 : 0;
                    bool res = container.SetInteger("ComparePressure", s);
                    // If the write reports failure the value stays dirty, so the next Save tries
                    // again.
                    if (res)
                        this.UsePressureValidation.ResetDirtyFlag();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public DirtyValue<bool> UsePressureValidation { get; set; }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
