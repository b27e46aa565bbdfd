/*
 * Represents a DARPS GNSS antenna whose data comes from three containers. The inherited two- and
 * three-argument Load and the two-argument Save throw NotSupportedException, so callers must use
 * the four-argument Load. That overload reads the antennas through the base class and then names
 * them from the DARPS number.
 */
using System;
using System.Linq;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.DARPS
{
    class DarpsGnssAntennaModelObject : HeadingLinkGnssAntennaModelObject
    {
        public DarpsGnssAntennaModelObject(string contextName) : base(contextName) { }
        
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Use Load(container, container, container, translator);
            throw new NotSupportedException("Call Load with 4 parameters");
            
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            throw new NotSupportedException("Call Save with 4 parameters");
        }

        public override bool Load(IStorageContainer primaryAntennaContainer, IStorageContainer headingLinkAntennaContainer, IReferencePointTranslator translator)
        {
            // Use Load(container, container, container, translator);
            throw new NotSupportedException("Call Load with 4 parameters");

        }
      
        /// <summary>
        /// Returns true only when the base load succeeds, darpsContainer is not null and Number is
        /// read; the names are set from the returned number even when that read fails.
        /// </summary>
        public bool Load(IStorageContainer primaryAntennaContainer, IStorageContainer secondaryAntennaContainer, IStorageContainer darpsContainer, IReferencePointTranslator translator)
        {
            bool result = false;

            if (base.Load(primaryAntennaContainer, secondaryAntennaContainer, translator))
            {

                // Load number
                if (darpsContainer != null)
                {
                    int number = darpsContainer.GetInteger("Number", 0, out result);
                    base.Name = "DARPS " + number.ToString(ENFormat.FrameworkCulture);

                    // Use the one existing antenna
                    var secondary = this.SecondaryAntennas.First();

                    // The secondary antenna takes the other number: Number 1 gives DARPS 1 with
                    // DARPS 2, Number 2 gives DARPS 2 with DARPS 1, and any other number, such as
                    // 3, gives DARPS 3 with DARPS 1. First requires the base load to have produced
                    // at least one secondary antenna.
                    secondary.Name = "DARPS " + (number != 1 ? "1" : "2");

                }
            }

            return result;
        }
    }
}
