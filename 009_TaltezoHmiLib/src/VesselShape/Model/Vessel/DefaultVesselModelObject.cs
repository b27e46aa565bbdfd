using System;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
	/// <summary>
	/// DefaultVesselModelObject is used as "placeholder" if a dummy ship should be displayed without having any movable ships.
	/// DefaultVesselModelObject does not work with storage-container, and all set operations is without effect (and no exceptions).
	/// </summary>
	public class DefaultVesselModelObject : IVesselModelObject
	{
		public DefaultVesselModelObject()
		{}

		public float LOA
		{
            get { return 100.0f; }
            set { }
		}

		public float Beam
		{
            get { return 20.0f; }
            set { }
		}

		public float Depth
		{
			get { return 10.0f; }
            set { }
		}

		public float Height
		{
			get { return 27.907f; }
            set { }
		}
		
		public PointF3D VesselModelOffset
		{
			get { return PointF3D.Default; }
            set { }
		}

		public float ProximityLimit
		{
			get { return 0.0f; }
            set { }
		}

		public ushort VesselModelChecksum { get; set; }

		public IVesselShapeSpecification VesselSpecification
		{
			// Every read returns a new specification instance, so two reads are never the same
			// reference.
			get { return new BasicVesselShapeSpecification(); }
            set { }
		}

		public bool ValidateLoa(float newLoa, out String errorMessage)
		{
			// Every validation fails so that no edit on the placeholder looks accepted.
			errorMessage = "Not supported";
			return false;
		}
		public bool ValidateBeam(float newBeam, out String errorMessage)
		{
			errorMessage = "Not supported";
			return false;
		}
		public bool ValidateHeight(float newHeight, out String errorMessage)
		{
			errorMessage = "Not supported";
			return false;
		}

		/// <summary>
		/// Load and Save never touch the container and always report failure.
		/// </summary>
		public bool Load(IStorageContainer container, bool loadRemote)
		{
			return false;
		}

		public bool Save(IStorageContainer container, bool storeRemote)
		{
			return false;
		}

		public bool IsVesselShapeLocatedRemote
		{
			get { return false; }
		}

		public bool IsVesselShapeCustomized
		{
			get { return false; } 
		}

		public string Data
		{
			get { return ""; }
		}

		/// <summary>
        /// Load vessel specification from input objects.
		/// </summary>
        /// <param name="symbolShape">Vessel shape type.</param>
        /// <param name="symbolFormat">Image format</param>
        /// <param name="remote">If 'remote' is true, the shape image shall be loaded from the external source, else the base shape image will be loaded.</param>
        public void LoadSpecification(SymbolShape symbolShape, string symbolFormat, bool remote)
        {
        }

        /// <summary>
        /// Returns false, unlike VesselModelObject, which always returns true.
        /// </summary>
        public bool LoadFromExternalSource(IExternalSource externalSource)
        {
            return false;
        }
	}
}
