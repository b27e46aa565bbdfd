using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
    /// <summary>
    /// An item of the configuration (equipment or monitoring point, model, view or screen object).
    /// </summary>
    public class ConfigurationItemEventArgs<T> : EventArgs
    {
        public ConfigurationItemEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }

    /// <summary>
    /// The id of an item, for example one that was deleted.
    /// </summary>
    public class ItemIdEventArgs : EventArgs
    {
        public ItemIdEventArgs(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }

    /// <summary>
    /// The vessel's main dimensions (metres) and its navigation reference point.
    /// </summary>
    public class VesselDefinitionEventArgs : EventArgs
    {
        public VesselDefinitionEventArgs(float loa, float beam, float depth, PointF3D navigationReferencePoint)
        {
            LOA = loa;
            Beam = beam;
            Depth = depth;
            NavigationReferencePoint = navigationReferencePoint;
        }

        public float LOA { get; private set; }
        public float Beam { get; private set; }
        public float Depth { get; private set; }
        public PointF3D NavigationReferencePoint { get; private set; }
    }

    /// <summary>
    /// A new vessel shape with the dimensions (metres) it is drawn at.
    /// </summary>
    public class VesselShapeChangedEventArgs : EventArgs
    {
        public VesselShapeChangedEventArgs(IVesselShapeSpecification vesselShapeSpecification, float loa, float beam, float height)
        {
            VesselShapeSpecification = vesselShapeSpecification;
            LOA = loa;
            Beam = beam;
            Height = height;
        }

        public IVesselShapeSpecification VesselShapeSpecification { get; private set; }
        public float LOA { get; private set; }
        public float Beam { get; private set; }
        public float Height { get; private set; }
    }

    /// <summary>
    /// Asks for the reference point's screen location, given the vessel's screen bounds and
    /// the origo of its model.
    /// </summary>
    public class ReferencePointLayoutEventArgs : EventArgs
    {
        public ReferencePointLayoutEventArgs(BoxF vesselBounds, PointF3D vesselModelOrigo)
        {
            VesselBounds = vesselBounds;
            VesselModelOrigo = vesselModelOrigo;
        }

        public BoxF VesselBounds { get; private set; }
        public PointF3D VesselModelOrigo { get; private set; }

        public PointF3D ReferencePoint { get; set; }
    }

    /// <summary>
    /// A monitoring point's new magnification.
    /// </summary>
    public class MonitoringPointMagnificationChangedEventArgs : EventArgs
    {
        public MonitoringPointMagnificationChangedEventArgs(int id, float magnification)
        {
            Id = id;
            Magnification = magnification;
        }

        public int Id { get; private set; }
        public float Magnification { get; private set; }
    }
}
