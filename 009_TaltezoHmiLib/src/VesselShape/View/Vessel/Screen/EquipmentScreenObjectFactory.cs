/*
 * Turns an equipment view object into the matching screen object. It switches on the object's
 * EquipmentType and calls the constructor for that type's screen class. Cast checks that the
 * runtime type of the view object matches the concrete type that constructor expects. The result's
 * DesignMode is then set from the caller's flag. The one-argument overload always requests design
 * mode. A view object whose runtime type does not match its declared EquipmentType raises
 * InvalidCastException, not a silent null.
 */
using System;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public static class EquipmentScreenObjectFactory
    {
        public static IEquipmentScreenObject CreateEquipment(IEquipmentViewObject viewObject)
        {
            // Passes true, so callers that give no flag get objects in design mode.
            return CreateEquipment(viewObject, true);
        }

        public static IEquipmentScreenObject CreateEquipment(IEquipmentViewObject viewObject, bool designMode)
        {
            IEquipmentScreenObject newObject = null;
            // A null viewObject throws NullReferenceException here. Every EquipmentType that can
            // reach this method needs a case, because newObject is dereferenced without a check
            // after the switch.
            switch (viewObject.EquipmentType)
            {
                case Common.EquipmentType.Crane:
                    newObject = new CraneScreenObject(Cast<Crane>(viewObject));
                    break;
                case Common.EquipmentType.CG:
                    newObject = new CgScreenObject(Cast<CgViewObject>(viewObject));
                    break;
                case Common.EquipmentType.Moonpool:
                    newObject = new MoonPoolScreenObject(Cast<MoonPool>(viewObject));
                    break;
                case Common.EquipmentType.Helideck:
                    newObject = new HelideckScreenObject(Cast<Helideck>(viewObject));
                    break;
                case Common.EquipmentType.Aframe:
                    newObject = new AframeScreenObject(Cast<Aframe>(viewObject));
                    break;
                case Common.EquipmentType.GnssAntenna:
                    newObject = new GnssAntennaScreenObject(Cast<GnssAntennaViewObject>(viewObject));
                    break;
                case Common.EquipmentType.GnssSecondaryAntenna:
                	newObject = new GnssSecondaryAntennaScreenObject(Cast<GnssSecondaryAntennaViewObject>(viewObject));
                	break;
                case Common.EquipmentType.DgnssAntenna:
                    newObject = new DgnssAntennaScreenObject(Cast<DgnssAntennaViewObject>(viewObject));
                    break;
                case Common.EquipmentType.Mru:
                    newObject = new MRUScreenObject(Cast<MRUViewObject>(viewObject));
                    break;
                case Common.EquipmentType.Seapath:
                    newObject = new SeapathScreenObject(Cast<SeapathViewObject>(viewObject));
                    break;
                case Common.EquipmentType.NavigationReferencePoint:
                    newObject = new NavigationReferenceScreenObject(Cast<NavigationReferenceViewObject>(viewObject));
                    break;
                case Common.EquipmentType.Torch:
                    newObject = new TorchScreenObject(Cast<TorchViewObject>(viewObject));
                    break;
                case Common.EquipmentType.HiPAP:
                    newObject = new HiPapTransducerScreenObject(Cast<HiPapTransducerViewObject>(viewObject));
                    break;
                case Common.EquipmentType.Interrogator:
                	newObject = new InterrogatorScreenObject(Cast<InterrogatorViewObject>(viewObject));
                	break;
            }
            // Design mode is applied after construction, so the screen object constructors run
            // before the flag is set.
            newObject.DesignMode = designMode;
            return newObject;
        }
        /// <summary>
        /// Uses "as" so that both a null input and a wrong runtime type end in the same
        /// InvalidCastException. T must be a reference type implementing IEquipmentViewObject. That
        /// is why cases such as Crane and MoonPool can be cast alongside the *ViewObject types.
        /// </summary>
        private static T Cast<T>(IEquipmentViewObject viewObject) where T : class, IEquipmentViewObject
        {
            T t = viewObject as T;
            if (t != null)
            {
                return t;
            }
            throw new InvalidCastException("Cannot cast object instance");
        }
    }
}
