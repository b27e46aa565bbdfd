using System;
using System.ComponentModel;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;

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

        /// <summary>
        /// Also carries the checksum of the shape's drawing.
        /// </summary>
        public VesselShapeChangedEventArgs(IVesselShapeSpecification vesselShapeSpecification, float loa, float beam, float height, ushort checkSum)
            : this(vesselShapeSpecification, loa, beam, height)
        {
            CheckSum = checkSum;
        }

        public IVesselShapeSpecification VesselShapeSpecification { get; private set; }
        public float LOA { get; private set; }
        public float Beam { get; private set; }
        public float Height { get; private set; }
        public ushort CheckSum { get; private set; }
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

    /// <summary>
    /// An item after a change, with the copy the receiver accepted (null when it was rejected).
    /// </summary>
    public class VerifiableConfigurationItemEventArgs<T> : ConfigurationItemEventArgs<T>
    {
        public VerifiableConfigurationItemEventArgs(T item)
            : base(item)
        {
        }

        public T VerifiedItem { get; set; }
    }

    /// <summary>
    /// Asks whether a change of an item may stand; a receiver that cancels gives the reason and
    /// the last valid item.
    /// </summary>
    public class ItemValidationEventArgs<T> : CancelEventArgs
    {
        public ItemValidationEventArgs(T item, ItemChangeType changeType)
        {
            Item = item;
            ChangeType = changeType;
        }

        public T Item { get; private set; }
        public ItemChangeType ChangeType { get; private set; }
        public string ErrorMessage { get; set; }
        public T ValidItem { get; set; }
    }

    /// <summary>
    /// The cursor's position; the receiver may replace it by the position in vessel coordinates.
    /// </summary>
    public class CursorPositionEventArgs : EventArgs
    {
        public CursorPositionEventArgs(PointF3D cursorPosition, ReferencePoint referencePoint = null, SizeF3D vesselSize = default(SizeF3D))
        {
            CursorPosition = cursorPosition;
            ReferencePoint = referencePoint ?? new ReferencePoint();
            VesselSize = vesselSize;
        }

        public PointF3D CursorPosition { get; set; }
        public ReferencePoint ReferencePoint { get; set; }
        public SizeF3D VesselSize { get; set; }
    }

    /// <summary>
    /// The editor action that was aborted.
    /// </summary>
    public class AbortActionEventArgs : EventArgs
    {
        public AbortActionEventArgs(ConfigurationEditorItemAction abortedAction)
        {
            AbortedAction = abortedAction;
        }

        public ConfigurationEditorItemAction AbortedAction { get; private set; }
    }

    /// <summary>
    /// Asks for the vessel's screen bounds, given the client area and the origo of its model.
    /// The bounds stay the client area when nobody answers.
    /// </summary>
    public class VesselLayoutEventArgs : EventArgs
    {
        public VesselLayoutEventArgs(BoxF clientBounds, PointF3D vesselModelOrigo)
        {
            ClientBounds = clientBounds;
            VesselModelOrigo = vesselModelOrigo;
            VesselBounds = clientBounds;
        }

        public BoxF ClientBounds { get; private set; }
        public PointF3D VesselModelOrigo { get; private set; }
        public BoxF VesselBounds { get; set; }
    }

    /// <summary>
    /// Asks whether a vessel dimension may take a value; a receiver that refuses clears Valid and
    /// gives the reason and the value to restore.
    /// </summary>
    public class VesselValidationEventArgs : EventArgs
    {
        public VesselValidationEventArgs(VesselValidationType validationType, float value)
        {
            ValidationType = validationType;
            Value = value;
            OriginalValue = value;
            Valid = true;
        }

        public VesselValidationType ValidationType { get; private set; }
        public float Value { get; private set; }
        public bool Valid { get; set; }
        public string ErrorMessage { get; set; }
        public float OriginalValue { get; set; }
    }

    /// <summary>
    /// Asks whether the reference point may move to a location.
    /// </summary>
    public class ReferencePointValidationEventArgs : CancelEventArgs
    {
        public ReferencePointValidationEventArgs(PointF3D referencePoint)
        {
            ReferencePoint = referencePoint;
        }

        public PointF3D ReferencePoint { get; private set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// The reference point's new location.
    /// </summary>
    public class ReferencePointEventArgs : EventArgs
    {
        public ReferencePointEventArgs(PointF3D referencePoint)
        {
            ReferencePoint = referencePoint;
        }

        public PointF3D ReferencePoint { get; private set; }
    }

    /// <summary>
    /// A location and size converted from one coordinate system to another by the receiver.
    /// </summary>
    public class SystemConversionEventArgs : EventArgs
    {
        public PointF3D Location { get; set; }
        public SizeF3D Size { get; set; }
    }

    /// <summary>
    /// Asks for an item's screen location and size (in ScreenArguments), given the vessel's
    /// screen size and the reference point.
    /// </summary>
    public class ItemScreenAccessEventArgs : EventArgs
    {
        public ItemScreenAccessEventArgs(SystemConversionEventArgs screenArguments, SizeF3D vesselSize, ReferencePoint referencePoint)
        {
            ScreenArguments = screenArguments;
            VesselSize = vesselSize;
            ReferencePoint = referencePoint;
        }

        public SystemConversionEventArgs ScreenArguments { get; private set; }
        public SizeF3D VesselSize { get; private set; }
        public ReferencePoint ReferencePoint { get; private set; }
    }

    /// <summary>
    /// A monitoring point's new attachment (its measurements).
    /// </summary>
    public class MonitoringPointAttachmentChangedEventArgs : EventArgs
    {
        public MonitoringPointAttachmentChangedEventArgs(int owningMonitoringPointId, IMonitoringPointAttachmentViewObject attachment)
        {
            OwningMonitoringPointId = owningMonitoringPointId;
            Attachment = attachment;
        }

        public int OwningMonitoringPointId { get; private set; }
        public IMonitoringPointAttachmentViewObject Attachment { get; private set; }
    }
}
