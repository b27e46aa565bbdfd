using System;
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    /// <summary>
    /// Placeholder for a monitoring point that has been deleted.
    /// It keeps only the context name and id of the deleted object, and when saved
    /// it writes default values into that context.
    /// </summary>
    public class DeletedMonitoringPointModelObject : IMonitoringPointModelObject
    {
        #region Members


        private string _contextName;
        private int _id;
        #endregion

        #region  Constructor

        /// <summary>
        /// Only the context name and id are copied from the deleted object, so it must not be null.
        /// </summary>
        public DeletedMonitoringPointModelObject(IMonitoringPointModelObject deletedObject)
        {
            _contextName = deletedObject.ContextName;
            _id = deletedObject.Id;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Always invalid for a deleted monitoring point
        /// </summary>
        public MonitoringPointType MonitoringPointType
        {
            get { return MonitoringPointType.Invalid; }
        }
        /// <summary>
        /// A deleted monitoring point has no sensor
        /// </summary>
        public ISensorModelObject Sensor
        {
            get { return null; }
            // The setters discard their values, so the placeholder always reports the same fixed
            // data.
            set { }
        }
        /// <summary>
        /// Property to get the attachment
        /// </summary>
        public IMonitoringPointAttachmentModelObject Attachment
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// A deleted monitoring point is never valid.
        /// </summary>
        public bool IsValid
        { get { return false; } }

        #endregion

        #region IMonitoringPointModelObject Members
        /// <summary>
        /// Loading is not supported for a deleted monitoring point.
        /// </summary>
        /// <param name="container">Monitoring point object storage container</param>
        /// <param name="sensorList">List of sensors, having parent context as key</param>
        /// <param name="supportsStatistics">Whether to support statistics object for the sensor.</param>
        /// <returns>Always false</returns>
        public bool Load(IStorageContainer container, IReferencePointTranslator translator, System.Collections.Generic.IDictionary<string, ISensorModelObject> sensorList, bool supportsStatistics)
        {
            return false;
        }

        /// <summary>
        /// Id of the deleted monitoring point
        /// </summary>
        public int Id
        {
            // The id and the context name are the only state carried over from the deleted object.
            get { return _id; }
        }

        /// <summary>
        /// Name of the monitoring point
        /// </summary>
        public string Name
        {
            get
            {
                return "Deleted";
            }
            set { }
        }

        /// <summary>
        /// The position of the monitoring point, always empty
        /// </summary>
        public PointF3D Location
        {
            get
            {
                return PointF3D.Empty;
            }
            set { }
        }

        /// <summary>
        /// Size of the monitoring point, always empty
        /// </summary>
        public SizeF3D Size
        {
            get
            {
                return SizeF3D.Empty;
            }
            set { }
        }

        /// <summary>
        /// Bounding box of the object, built from default location and size.
        /// </summary>
        public BoxF Bounds
        {
            get
            {
                // Built from the default location and size, not from Location and Size above.
                return new BoxF(PointF3D.Default, SizeF3D.Default);
            }
        }

        /// <summary>
        /// Context name of the MonitoringPoint
        /// </summary>
        public string ContextName
        {
            get
            {
                return this._contextName;
            }
        }

        /// <summary>
        /// Loading is not supported for a deleted monitoring point.
        /// </summary>
        /// <param name="container">Monitoring point object storage container</param>
        /// <returns>Always false</returns>
        public bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            return false;
        }
        /// <summary>
        /// Write default values into the context of the deleted monitoring point
        /// </summary>
        /// <param name="container">Monitoring point storage container</param>
        /// <returns>True if the container matches the context of the monitoring point</returns>
        public bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool result = false;
            // Writes only when the container's identifier matches the stored context name,
            // ignoring case. A null or non-matching container returns false and nothing is
            // written.
            if (container != null && String.Equals(container.Identifier, this._contextName, StringComparison.OrdinalIgnoreCase))
            {
                container.SetString("Name", "MP");
                // "LeverArm" is written only when setting "Location" fails. The result is true
                // whenever the context matched, even if both writes fail.
                if (!container.SetString("Location", "0.000 0.000 0.000"))
                {
                    container.SetString("LeverArm", "0.000 0.000 0.000");
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Attachments are ignored for a deleted monitoring point.
        /// </summary>
        /// <param name="attachment">Attachment object</param>
        public void AddAttachment(IMonitoringPointAttachmentModelObject attachment)
        {
        }
        #endregion
    }
}
