using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
	/// <summary>
	/// Stands in for a removed observation point. It keeps only the ID and context name; its Save
	/// marks the stored subtree for deletion.
	/// </summary>
	public class DeletedMonitoringObservationPointModelObject : IMonitoringObservationPointModelObject
	{
        private string _contextName;
        private int _id;
        
        /// <summary>
        /// Values are copied, so deletedObject must be non-null but need not outlive this object.
        /// </summary>
        public DeletedMonitoringObservationPointModelObject(IMonitoringObservationPointModelObject deletedObject)
        {
            _contextName = deletedObject.ContextName;
            _id = deletedObject.ID;
        }

         public int ID
        {
            get { return _id; }
        }

        public int ParentMonitoringPointId
        {
            // -1 means not attached to any monitoring point.
            get { return -1; }
        }
        
        public ISensorVariable Variable
        {
            get
            {
                return null;//This model object supports deletion only
            }
            set
            {
                //This model object supports deletion only
            }
        }
        
        public StatisticType ValueType
        {
            get
            {
                return StatisticType.Average;//This model object supports deletion only
            }
            set
            {
                //This model object supports deletion only
            }
        }
        
        public double WarningValue
        {
            get
            {
                // Any comparison against NaN is false, so these thresholds never trigger.
                return double.NaN;//This model object supports deletion only
            }
            set
            {
                //This model object supports deletion only
            }
        }
        
        public double AlarmValue
        {
            get
            {
                return double.NaN;//This model object supports deletion only
            }
            set
            {
                //This model object supports deletion only
            }
        }
        
        public string ContextName
        {
            get { return _contextName; }
        }

        public bool Load(IStorageContainer container)
        {
            // Always fails, because this object cannot be rebuilt from storage.
            return false;//This model object supports deletion only
        }

        public bool Save(IStorageContainer container)
        {
            // True only when a child container named by the context exists. A null container or a
            // missing child returns false with nothing marked.
            if (container != null)
            {
                IStorageContainer target = container.GetChildContainer(_contextName);
                if (target != null)
                {
                    DeleteContainer(target);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set MarkedForDeletion of container and al its children
        /// </summary>
        private static void DeleteContainer(IStorageContainer container)
        {
            if (container != null)
            {
                container.MarkedForDeletion = true;
                foreach (IStorageContainer child in container.ChildContainers)
                {
                    DeleteContainer(child);
                }
            }
        }
	}
}
