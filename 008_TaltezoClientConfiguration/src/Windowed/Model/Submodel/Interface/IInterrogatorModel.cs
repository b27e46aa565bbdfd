/*
 * Contract for an editable set of interrogators on the vessel drawing, built on the base vessel
 * and editor models. Single entries are added, updated by id or deleted by id. SaveInterrogators
 * writes the whole collection using a storage container, a reference point translator and the
 * product.
 */
using System.Collections.Generic;
using System.Net;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IInterrogatorModel : IBaseVesselModel, IVesselEditorModel
    {
        TaltezoProduct Product { get; set; }
        ICollection<InterrogatorModelObject> Interrogators { get; }
        bool SaveInterrogators(IStorageContainer container, IReferencePointTranslator translator,
                               TaltezoProduct product);

        /// <summary>
        /// Takes the interrogator's transponders along with the other fields, while
        /// AddNewInterrogator has no transponder parameter.
        /// </summary>
        bool SaveInterrogator(int id, int dpid, string serial, string name, IPAddress ipAddress,
                              float orientation, PointF3D location,
                              TransponderModelObject[] transponders);

        bool AddNewInterrogator(int id, int dpid, string serial, string name, IPAddress ipAddress,
                                float orientation, PointF3D location);

        bool DeleteInterrogator(int id);
    }
}
