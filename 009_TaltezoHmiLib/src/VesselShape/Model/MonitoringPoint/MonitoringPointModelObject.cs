/*
 * Represents a monitoring point in the vessel model. Its Id is read from the context name, and its
 * size is fixed. Loading and saving go through a storage container: the point reads and writes its
 * name and the name of its sensor device. On load, the sensor is looked up by that device name in
 * a dictionary the caller supplies. Persisting the optional attachment is handed to the attachment
 * itself, so AddAttachment must be called before Load or Save if the attachment is to take part.
 */
namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.Services.i18n;

    [Serializable]
    public class MonitoringPointModelObject : BaseModelObject, IMonitoringPointModelObject, IConfigurationModelObject
    {
        /// <summary>
        /// Allows an optional dot after "MP" and captures the digits, so "MP.12" and "MP12" both
        /// give 12. ParseId upper-cases the name first, so "mp12" also matches.
        /// </summary>
        private const string ID_PATTERN = @"^MP\.?(?<identifier>\d+)$";
        
        #region Constructors 

        public MonitoringPointModelObject(string contextName)
            : base(contextName)
        {
        }

        #endregion Constructors 

        #region Properties

        public MonitoringPointType MonitoringPointType
        {
            get { return MonitoringPointType.MonitoringPoint; }
        }

        public override int Id
        {
            // Recomputed from ContextName on every read. A name that does not match the pattern,
            // such as "Sensor3", gives 0.
            get { return ParseId(ContextName); }
        }

        public override SizeF3D Size
        {
            get
            {
                // Always reports 5 x 5 x 5, and the setter below discards any value it is given.
                return new SizeF3D(5.0f, 5.0f, 5.0f);
            }
            set
            {
            }
        }

        private ISensorModelObject _sensor;
        /// <summary>
        /// Gets or sets the sensor.
        /// </summary>
        /// <value>The sensor.</value>
        public virtual ISensorModelObject Sensor
        {
            get { return _sensor; }
            set { _sensor = value; }
        }

        private IMonitoringPointAttachmentModelObject _attachment;
        /// <summary>
        /// Gets the attachment.
        /// </summary>
        /// <value>The attachment.</value>
        public IMonitoringPointAttachmentModelObject Attachment
        {
            get { return _attachment; }
        }

        public virtual bool IsValid
        {
            get
            {
                // Validity depends only on the inherited LeverArmIsZero flag.
                return !LeverArmIsZero; 
            }
        }

        #endregion Properties

        #region Operations

        public void AddAttachment(IMonitoringPointAttachmentModelObject attachment)
        {
            // Only the first attachment is kept, and later calls are ignored. Passing null while
            // no attachment is set leaves it empty.
            if (_attachment == null)
            {
                _attachment = attachment;
            }
        }

        #endregion Operations

        #region Methods 

        /// <summary>
        /// Do not use this method, it pollutes the object model.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="translator">Translator.</param>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator) {
            // Clear error, this is/should not be called. But it would mean that translation of reference points 
            // with translation table is failing.
            throw new NotSupportedException("The Load method with three parameters has to be used to load a monitoring point.");
        }

        public bool Load(IStorageContainer container, IReferencePointTranslator translator, IDictionary<string,ISensorModelObject> sensorList, bool supportsStatistics)
        {
            // The base load must succeed first; if it fails, nothing else is read and false is
            // returned.
            if (base.Load(container, translator))
            {
                bool found = false;

                this.Name = container.GetString("Name");

                string sensorNameTemp = container.GetString("Device", string.Empty, out found);
                // The sensor is assigned only when the "Device" key exists and names an entry in
                // sensorList. Otherwise the current Sensor value is left unchanged, not cleared.
                if (found && sensorList.ContainsKey(sensorNameTemp))
                {
                    Sensor = sensorList[sensorNameTemp];
                }

                // Without an attachment the load counts as successful; with one, the result is the
                // attachment's own Load.
                return (this.Attachment == null || this.Attachment.Load(container, supportsStatistics));
            }

            return false;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (base.Save(container, translator))
            {
                container.SetString("Name", this.Name);
                // "Device" is written only when a sensor is assigned, so reloading such data
                // leaves Sensor untouched.
                if (Sensor != null)
                {
                    container.SetString("Device", Sensor.Name);
                }

                return (this.Attachment == null || this.Attachment.Save(container));
            }
            
            return false;
        }

        private static int ParseId(string contextName)
        {
            string tempName = contextName.ToUpper(ENFormat.FrameworkCulture);
            Match m = Regex.Match(tempName, ID_PATTERN);
            if (m.Success)
            {
                // The captured group holds only digits, but a value beyond int range makes
                // Convert.ToInt32 throw an OverflowException.
                return Convert.ToInt32(m.Groups["identifier"].Value, CultureInfo.InvariantCulture);
            }

            return 0;
        }
        #endregion Methods 
    }
}
