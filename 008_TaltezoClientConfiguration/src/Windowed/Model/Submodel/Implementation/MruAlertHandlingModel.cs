/*
 * Loads and saves one alert-handling setting, an unsigned 16-bit value that is dirty-tracked and
 * stored under the key "AlertMode". Save writes it only when it has changed and clears the flag
 * only after a successful write.
 */
using System.ComponentModel;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class MruAlertHandlingModel:IMruAlertHandlingModel
    {
        public MruAlertHandlingModel()
        {

            // The default of 1 lasts only until Load, which replaces it with 0 when the key is
            // missing.
            AlertHandlingValue = new DirtyValue<ushort>(1);

        }
        #region Implementation of IMruAlertHandlingModel
        public bool Load(IStorageContainer container)
        {
            if (container == null)
            {
                return false;
            }
            try
            {
                bool found;
                // The found flag is not checked, so a missing key yields the supplied default of
                // 0.
                ushort alertHandling=
                    (ushort)container.GetInteger("AlertMode", 0, out found);

                AlertHandlingValue.Value = alertHandling;
                AlertHandlingValue.ResetDirtyFlag();

            }
            catch
            {
                // Any exception returns false and leaves the previous value in place.
                return false;
            }
            return true;
        }

        public bool Save(IStorageContainer container)
        {
            if (container == null)
            {
                return false;
            }
            try
            {
                if (AlertHandlingValue.IsDirty)
                {
                    ushort value = AlertHandlingValue.Value;
                    bool success = container.SetInteger("AlertMode", value);
                    // On a failed write the method still returns true but leaves the flag set for
                    // a later retry.
                    if (success)
                    {
                        AlertHandlingValue.ResetDirtyFlag();
                    }

                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public DirtyValue<ushort> AlertHandlingValue
        {
            get;
            set;
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
