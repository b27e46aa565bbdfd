/*
 * Kinds of vessel equipment being edited.
 */
namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Defines the type of equipment being edited
    /// </summary>
    public enum EquipmentType
    {
        /// <summary>
        /// Invalid is 0 and the rest count up, from Crane at 1 to CPF at 17. Inserting a member
        /// shifts every later value.
        /// </summary>
        Invalid = 0
        ,Crane
        ,Aframe
        ,Moonpool
        ,Helideck
        ,CG
        ,GnssAntenna
        ,GnssSecondaryAntenna
        ,DgnssAntenna
        ,Mru
        ,NavigationReferencePoint
        ,Seapath
        ,Torch
        ,HiPAP
        ,Interrogator
        ,Satcom
        ,Sveipesone
        ,CPF
    }
}
