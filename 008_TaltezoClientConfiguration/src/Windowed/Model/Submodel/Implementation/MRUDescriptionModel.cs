/*
 * Holds a free-text annotation for an MRU description, starting as an empty string until
 * InitializeData replaces it with the container's "Annotation" entry.
 */
using System.Text;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace  Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// Model for MRU description
    /// </summary>
    public class MRUDescriptionModel : IMRUDescriptionModel
    {
        #region Members
        private string _annotation = "";
        #endregion

        #region Properties

        public string Annotation
        {
            get { return _annotation; }
            set { _annotation = value; }
        }

        #endregion

        #region IDataSource Members

        public void InitializeData(IStorageContainer storageContainer)
        {
            // Overwrites any value set earlier through the Annotation property.
            _annotation = storageContainer.GetString("Annotation");
     
        }

        #endregion
    }
}
