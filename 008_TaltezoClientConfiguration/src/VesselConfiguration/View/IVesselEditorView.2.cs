/*
 * Declares the view side of an equipment editor. Events report selection, deselection, moves,
 * resizing, turning, additions and deletions of equipment items. The methods let the caller add,
 * update or delete an item, switch the current item by its integer id, or start adding an item of
 * a given EquipmentType.
 */
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;
using System;

namespace Taltezo.ClientConfiguration.VesselConfiguration.View
{
    public interface IVesselEditorView : IViewBase, IConfigurationEditorView
    {
        event EventHandler<ItemIdEventArgs> EquipmentSelected;
        event EventHandler<ItemIdEventArgs> EquipmentDeselected;
        event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentLocationChanged;
        event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentSizeChanged;
        event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentDirectionChanged;
        event EventHandler<ConfigurationItemEventArgs<IEquipmentScreenObject>> EquipmentAdded;
        event EventHandler<ItemIdEventArgs> EquipmentDeleted;

        event EventHandler<ItemScreenAccessEventArgs> NavReferencePointLayoutRecalculate;

        /// <summary>
        /// Upper limit on equipment items; as an interface member it only carries the value and
        /// does not enforce it.
        /// </summary>
        int MaxEquipmentItems { get; set; }

        bool ShowToolBar { get; set; }

        void ActivateAddEquipment(EquipmentType equipmentType);
        void AddEquipmentObject(IEquipmentScreenObject equipment);
        void UpdateEquipmentObject(IEquipmentScreenObject equipment);
        void DeleteEquipmentObject(int id);
        void ChangeCurrentEquipment(int id);
    }
}
