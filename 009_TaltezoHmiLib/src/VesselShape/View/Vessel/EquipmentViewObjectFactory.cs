using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// Creates equipment view objects and keeps a registry of ids in use, so each new piece of
    /// equipment gets the lowest free positive id.
    /// </summary>
    public class EquipmentViewObjectFactory
    {
        #region private declarations
        /// <summary>
        /// Created on first access to Instance. Every caller shares this one id registry.
        /// </summary>
        private static EquipmentViewObjectFactory _instance;

        /// <summary>
        /// List of IDs which are already registred.
        /// </summary>
        private readonly SortedList<int, int> _idList = new SortedList<int, int>();
        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected EquipmentViewObjectFactory() 
        {
            
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// singleton pattern.
        /// </summary>
        public static EquipmentViewObjectFactory Instance
        {
            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Taltezo.HmiLib.VesselShape.View.Vessel.MRUViewObject.#.ctor(Taltezo.HmiLib.VesselShape.Common.PointF3D,System.Int32,System.String)")]
            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Taltezo.HmiLib.VesselShape.View.Vessel.MRUViewObject.#.ctor(Taltezo.HmiLib.VesselShape.Common.PointF3D,Taltezo.HmiLib.VesselShape.Common.SizeF3D,System.Int32,System.String,System.Single)")]
            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Taltezo.HmiLib.VesselShape.View.Vessel.SeapathViewObject.#.ctor(Taltezo.HmiLib.VesselShape.Common.PointF3D,System.Int32,System.String)")]
            [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Taltezo.HmiLib.VesselShape.View.Vessel.SeapathViewObject.#.ctor(Taltezo.HmiLib.VesselShape.Common.PointF3D,Taltezo.HmiLib.VesselShape.Common.SizeF3D,System.Int32,System.String,System.Single)")]
            get
            {
                if (_instance == null)
                    _instance = new EquipmentViewObjectFactory();
                
                return _instance;
            }
        }

        /// <summary>
        /// Creates an simulated equipment object that is part of the model
        /// </summary>
        /// <param name="type">type of requested equipment</param>
        /// <param name="location">location of the equipment</param>
        /// <returns>created equipment</returns>
        public IEquipmentViewObject CreateEquipment(EquipmentType type, PointF3D location )
        {
            int id;
            // The id is the lowest unused one. It is registered inside CreateEquipment, not here.
            string name = CreateUniqueName(type, out id);
            return CreateEquipment(id, name, type, location);
        }

        /// <summary>
        /// Creates a equipment object that is not part of the model
        /// </summary>
        /// <param name="type"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public IEquipmentViewObject CreateTemporaryEquipment(EquipmentType type, PointF3D location)
        {
            // Int32.MinValue marks temporary equipment. The overload below still registers it, but
            // generated ids start at 1, so they never clash with it.
            int id = Int32.MinValue;

            return CreateEquipment(id, "Temporary", type, location);
        }

        /// <summary>
        /// Converts a temporary equipment object to a permanent equipment object which is part of the model.
        /// </summary>
        /// <param name="tempEquipment">temporary equipment</param>
        /// <returns>permanent equipment</returns>
        public IEquipmentViewObject ConvertTemporaryToPermanent(IEquipmentViewObject tempEquipment)
        {
            int id;
            // Builds a new object with a fresh id and name, copying location, size and direction.
            // The temporary object itself is left unchanged.
            string name = CreateUniqueName(tempEquipment.EquipmentType, out id);

            return CreateEquipment(tempEquipment.EquipmentType, id, name, tempEquipment.Location, tempEquipment.Size, tempEquipment.Direction);
        }

        /// <summary>
        /// Lets the identifier be reused for new objects
        /// </summary>
        /// <param name="id">id for an equipment object</param>
        public void FreeEquipmentId(int id)
        {
            // An unknown id is ignored. A freed id is handed out again: with 1, 2 and 3
            // registered, freeing 2 makes the next new id 2.
            if(_idList.ContainsKey(id))
                _idList.Remove(id);
        }
        public void FreeAllEquipmentIds()
        {
            // After this call, generated ids restart at 1.
            _idList.Clear();
        }
        #endregion

        #region Private Methodes
        /// <summary>
        /// Creates an simulated equipment object that is part of the model
        /// </summary>
        /// <param name="id">id of requested equipment</param>
        /// <param name="name">name of requested equipment</param>
        /// <param name="type">type of requested equipment</param>
        /// <param name="location">location of the equipment</param>
        /// <returns>created equipment</returns>
        private IEquipmentViewObject CreateEquipment(int id, string name, EquipmentType type, PointF3D location)
        {
            // The id is registered before the switch. A type that has no case below still reserves
            // the id, and the method returns null.
            if (!_idList.ContainsKey(id))
                _idList.Add(id, id);

            IEquipmentViewObject equipment = null;
            switch (type)
            {
               case EquipmentType.Crane:
                    equipment = new Crane(location, id, name);
                    break;
                case EquipmentType.CG:
                    equipment = new CgViewObject(location, id, name);
                    break;
                case EquipmentType.Moonpool:
                    equipment = new MoonPool(location, id, name);
                   break;
                case EquipmentType.Helideck:
                    equipment = new Helideck(location, id, name);
                   break;
                case EquipmentType.Aframe:
                    equipment = new Aframe(location, id, name);
                   break;
                case EquipmentType.Mru:
                    equipment = new MRUViewObject(location, id, name);
                    break;
                case EquipmentType.Seapath:
                    equipment = new SeapathViewObject(location, id, name);
                    break;
                case EquipmentType.NavigationReferencePoint:
                    equipment = new NavigationReferenceViewObject(location, id, name);
                    break;
                case EquipmentType.GnssAntenna:
                    equipment = new GnssAntennaViewObject(location, id, name);
                    break;
                case EquipmentType.DgnssAntenna:
                    equipment = new DgnssAntennaViewObject(location, id, name);
                    break;
                case EquipmentType.Torch:
                    equipment = new TorchViewObject(location, id, name);
                    break;
                case EquipmentType.HiPAP:
                    equipment = new HiPapTransducerViewObject(location, id, name);
                    break;
                case EquipmentType.Interrogator:
                    equipment = new InterrogatorViewObject(location, id, name);
                    break;
            }
            return equipment;
        }

        /// <summary>
        /// Creates an equipment object from given data. This method is used to create a new equipment
        /// shape from data read from configuration file.
        /// </summary>
        /// <param name="type">type of requested equipment</param>
        /// <param name="id">id of requested equipment</param>
        /// <param name="name">name of requested equipment</param>
        /// <param name="location">location</param>
        /// <param name="size">size</param>
        /// <param name="direction">rotation (degrees)</param>
        /// <returns>created equipment</returns>
        public IEquipmentViewObject CreateEquipment(EquipmentType type, int id, string name, PointF3D location, SizeF3D size, float direction)
        {
            // Ids read from configuration are registered as given, so later generated ids skip
            // them.
            return CreateEquipment(type, id, name, location, size, direction, false);
        }

        /// <summary>
        /// The id and name are used as given, and the id is not registered.
        /// </summary>
        public IEquipmentViewObject CreateTemporaryEquipment(EquipmentType type, int id, string name, PointF3D location, SizeF3D size, float direction)
        {
            return CreateEquipment(type, id, name, location, size, direction, true);
        }

        private IEquipmentViewObject CreateEquipment(EquipmentType type, int id, string name, PointF3D location, SizeF3D size, float direction, bool isTemporary)
        {
            IEquipmentViewObject equipment = null;

            // Temporary ids are never registered. A duplicate id is registered once, with no
            // error.
            if (!isTemporary && !_idList.ContainsKey(id))
                _idList.Add(id, id);

            switch (type)
            {
               case EquipmentType.Crane:
                    equipment = new Crane(location, size,direction, id, name);
                    break;
                case EquipmentType.CG:
                    // CG and navigation reference points ignore the stored size and direction.
                    // Moonpool, A-frame, GNSS, DGNSS and HiPAP ignore the stored direction.
                    equipment = new CgViewObject(location, id, name);
                    break;
                case EquipmentType.Moonpool:
                    equipment = new MoonPool(location, size, id, name);
                    break;
                case EquipmentType.Helideck:
                    equipment = new Helideck(location,size, direction ,id, name);
                   break;
                case EquipmentType.Aframe:
                    equipment = new Aframe(location, size, id, name);
                   break;
                case EquipmentType.Mru:
                   equipment = new MRUViewObject(location, size, id, name,direction);
                   break;
                case EquipmentType.Seapath:
                   equipment = new SeapathViewObject(location, size, id, name, direction);
                   break;
                case EquipmentType.NavigationReferencePoint:
                   equipment = new NavigationReferenceViewObject(location, id, name);
                   break;
                case EquipmentType.GnssAntenna:
                   equipment = new GnssAntennaViewObject(location, size, id, name);
                    break;
                 case EquipmentType.DgnssAntenna:
                   equipment = new DgnssAntennaViewObject(location, size, id, name);
                    break;
                case EquipmentType.Torch:
                    equipment = new TorchViewObject(location, size, direction, id, name);
                    break;
                case EquipmentType.HiPAP:
                    equipment = new HiPapTransducerViewObject(location, size, id, name);
                    break;
                case EquipmentType.Interrogator:
                    equipment = new InterrogatorViewObject(location, size, direction, id, name);
                    break;
            }
            return equipment;
        }
        /// <summary>
        /// Creates an unique Name and Id for a new equipment that is not
        /// part of the model yet.
        /// </summary>
        /// <param name="id">unique id</param>
        /// <param name="type">type to create</param>
        /// <returns>unique name</returns>
        private string CreateUniqueName(EquipmentType type, out int id)
        {
            // Counts up from 1 until it finds an unregistered id. The caller is responsible for
            // registering it.
            id = 1;
            while (_idList.ContainsKey(id))
            {
                id = id + 1;
            }
            // The name is the enum name followed by the id, so Crane with id 3 gives "Crane3".
            string name = type
                          + id.ToString(CultureInfo.InvariantCulture);
            return name;
        }
        #endregion
    }
}
