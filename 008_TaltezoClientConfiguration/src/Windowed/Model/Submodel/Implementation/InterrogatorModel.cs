using System.Collections.Generic;
using System.Net;
using System.Linq;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	/// <summary>
	/// Class holding top-level model for Interrogators. The Interrogators are treated as generic IEquipmentModelObjects in this class.
	/// </summary>
	public class InterrogatorModel : BaseVesselModel, IInterrogatorModel
	{

		TaltezoProduct _product;

		public InterrogatorModel(TaltezoProduct p) : base(p) { _product = p; }



		public TaltezoProduct Product { get { return _product; } set { _product = value; } }

		public ICollection<InterrogatorModelObject> Interrogators
		{
			get
			{
				// Built fresh on each read, so adding to or removing from this list does not
				// change SensorList.
				List<InterrogatorModelObject> interrogators = new List<InterrogatorModelObject>();

				foreach (IEquipmentModelObject se in SensorList)
				{
					if (se is InterrogatorModelObject)
					{
						interrogators.Add(se as InterrogatorModelObject);
					}
				}
				return interrogators;
			}
		}


		#region load

		readonly string INTERROGATORS_CTX_NAME = "Interrogators";
		public bool Load(IStorageContainer container)
		{
			bool ret = false;
			if (container != null && container.Identifier.Equals(INTERROGATORS_CTX_NAME))
			{
				// True as soon as the container is the Interrogators one, even if some children
				// are left out below.
				ret = true;
				foreach (IStorageContainer ssbCtx in container.ChildContainers)
				{
					IReferencePointTranslator translator = CreateDefaultTranslator(Product);
					InterrogatorModelObject ie = new InterrogatorModelObject(ssbCtx.Identifier);

					// Units that fail to load, have no serial, or have serial "none" in any letter
					// case are left out of the model.
					if (ie.Load(ssbCtx, translator) && !string.IsNullOrEmpty(ie.Serial) && !ie.Serial.ToLower().Equals("none"))
					{
						AddNewSensor(ie);
					}
				}
			}

			return ret;
		}
		#endregion load

		#region save
		public bool SaveInterrogators(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
		{

			if (container != null)
			{
				bool isVMM = TaltezoProductUtils.IsVMS(product);

				foreach (IStorageContainer ssbCtx in container.ChildContainers)
				{

					int id;
					// Identifiers follow the "Interrogator{0}" format from AddNewInterrogator, so
					// "Interrogator3" gives id 3; children that don't parse are skipped.
					if (int.TryParse(ssbCtx.Identifier.Replace("Interrogator", ""), out id))
					{
						IEquipmentModelObject me = SensorList.FirstOrDefault(e => e.Id == id);
						if (me != null)
						{ //already exist, just update
							// An entry marked deleted by an earlier save is kept again.
							UndeleteStorageContainer(ssbCtx);
							// Stops at the first existing unit that fails to save; children
							// already written keep their new values.
							if (!me.Save(ssbCtx, translator))
							{
								return false;
							}
						}
						else
						{
							//no longer in the model, so it was deleted: remove its entry
							DeleteStorageContainer(ssbCtx);
						}
					}
				}

				// Interrogators added since loading have no entry yet: one is made for each.
				foreach (IEquipmentModelObject me in SensorList)
				{
					if (container.GetChildContainer(me.ContextName, false) == null && !me.Save(container.GetChildContainer(me.ContextName, true), translator))
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		#endregion save

		#region add&update
		/// <summary>
		/// Update a interrogator by id
		/// </summary>
		/// <param name="id">interrogator id</param>
		/// <param name="dpid">dynamic positioning id</param>
		/// <param name="ipAddress">ip address</param>
		/// <param name="transponders">array of transponders</param>
		/// <returns>true if success, false if the id was not found</returns>
		public bool SaveInterrogator(int id, int dpid, string serial, string name, IPAddress ipAddress, float orientation, PointF3D location, TransponderModelObject[] transponders)
		{
			foreach (IEquipmentModelObject sensor in SensorList)
			{
				InterrogatorModelObject interrogatorroot = sensor as InterrogatorModelObject;
				if (interrogatorroot != null && interrogatorroot.Id == id)
				{
					interrogatorroot.DPID = dpid;
					interrogatorroot.Serial = serial;
					interrogatorroot.Name = name;
					interrogatorroot.IPAddress = ipAddress;
					interrogatorroot.Direction = orientation;
					interrogatorroot.Location = location;

					// set all to -1 just to be safe, if we receive illegal values for any reason
					foreach (TransponderModelObject old in interrogatorroot.Transponders)
					{
						old.TransponderId = -1;
					}

					//try to find matching ones, so we dont delete something where we could just update it
					foreach (TransponderModelObject newt in transponders)
					{
						TransponderModelObject root = null;
						// Every slot was reset to -1 above, so an id match here only hits a slot
						// already filled by an earlier entry with the same id in this call.
						// Otherwise the first slot still at -1 is reused.
						for (int subcount = 0; subcount < interrogatorroot.Transponders.Length; subcount++)
						{
							if (interrogatorroot.Transponders[subcount].TransponderId == newt.TransponderId)
							{
								root = interrogatorroot.Transponders[subcount];
								break;
							}
							if (interrogatorroot.Transponders[subcount].TransponderId < 0 && root == null)
							{
								root = interrogatorroot.Transponders[subcount];
							}
						}
						// When all slots are taken the entry is dropped, and slots left unfilled
						// keep TransponderId -1.
						if (root != null)
						{
							root.TransponderId = newt.TransponderId;
							root.RangeMin = newt.RangeMin;
							root.RangeMax = newt.RangeMax;
						}

					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// add a new interrogator
		/// </summary>
		/// <param name="id">interrogator id</param>
		/// <param name="dpid">dynamic positioning id</param>
		/// <param name="ipAddress">ip address</param>
		/// <returns>true if success, false if the interrogator could not be created</returns>
		public bool AddNewInterrogator(int id, int dpid, string serial, string name, IPAddress ipAddress, float orientation, PointF3D location)
		{
			// Must match the prefix SaveInterrogators strips to recover the id.
			string fmt = "Interrogator{0}";
			InterrogatorModelObject interrogatorroot = EquipmentModelObjectFactory.CreateEquipment(EquipmentType.Interrogator, string.Format(fmt, id)) as InterrogatorModelObject;

			if (interrogatorroot == null)
			{
				return false;
			}

			interrogatorroot.DPID = dpid;
			interrogatorroot.Serial = serial;
			interrogatorroot.Name = name;
			interrogatorroot.IPAddress = ipAddress;
			interrogatorroot.Direction = orientation;
			interrogatorroot.Location = location;

			AddNewSensor(interrogatorroot);
			return true;
		}

		/// <summary>
		/// delete an interrogator, by id
		/// </summary>
		/// <param name="id">id to delete</param>
		/// <returns>true if success, false if non-existing id or other error</returns>
		public bool DeleteInterrogator(int id)
		{
			return DeleteSensor(id);
		}
		#endregion add
	}
}
