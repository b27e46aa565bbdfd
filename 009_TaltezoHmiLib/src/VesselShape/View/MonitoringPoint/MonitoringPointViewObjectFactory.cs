/*
 * Hands out monitoring point view objects from one shared instance. It keeps a sorted record of
 * ids in use, so each new point gets the lowest free positive id and a matching name. Temporary
 * points all share id int.MinValue. ConvertTemporaryToPermanent copies a temporary point's type,
 * location, size and sensor into a new object with a fresh id. Ids are recorded when an object is
 * created and stay recorded until FreeMonitoringPointId or FreeAllMonitoringPointIds removes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint {
    public class MonitoringPointViewObjectFactory {
        private static MonitoringPointViewObjectFactory _instance;
        /// <summary>
        /// Used as a set: key and value are both the id, and only the keys are read.
        /// </summary>
        private SortedList<int, int> _idList = new SortedList<int, int>();

        protected MonitoringPointViewObjectFactory() {}

        public static MonitoringPointViewObjectFactory Instance {
            get {
                // Created on first access and returned on every later call.
                if (_instance == null) {
                    _instance = new MonitoringPointViewObjectFactory();
                }
                return _instance;
            }
        }

        public IMonitoringPointViewObject CreateMonitoringPoint(MonitoringPointType type) {
            int id;
            string name = CreateUniqueName(out id);
            return CreateMonitoringPoint(type, id, name);
        }

        /// <summary>
        /// Creates a temporary monitoring point with id int.MinValue.
        /// </summary>
        public IMonitoringPointViewObject CreateTemporaryMonitoringPoint(MonitoringPointType type) {
            // CreateUniqueName counts up from 1, so it can never produce int.MinValue, and
            // temporary and permanent ids do not collide. Every temporary point gets this same id.
            int id = int.MinValue;
            string name = "TemporaryMonitoringPoint";
            return CreateMonitoringPoint(type, id, name);
        }

        private IMonitoringPointViewObject CreateMonitoringPoint(MonitoringPointType type, int id, string name) {
            // The id is recorded before the type is checked, so it remains recorded if the switch
            // throws for an unsupported type.
            if (!_idList.ContainsKey(id)) {
                _idList.Add(id, id);
            }

            
            switch (type) {
                case MonitoringPointType.MonitoringPoint:
                    return new MonitoringPointViewObject(id, name, null);
                default:
                    throw new ArgumentException("Type " + type.ToString() + " is not supported.");
            }
        }

        private string CreateUniqueName(out int id) {
            // Finds the lowest positive id not yet recorded: with ids 1, 2 and 4 in use, the
            // result is 3 and the name is MP3. Nothing is recorded here; the id is reserved only
            // once a CreateMonitoringPoint overload adds it.
            id = 1;
            while (_idList.ContainsKey(id)) id++;
            return "MP" + id.ToString(CultureInfo.InvariantCulture);
        }

        public IMonitoringPointViewObject CreateMonitoringPoint(MonitoringPointType type, int id, string name, 
                                                                PointF3D location, SizeF3D size, ISensorViewObject sensor) {
            // An id already recorded is accepted without error, and the new object is created with
            // that same id.
            if (!_idList.ContainsKey(id)) {
                _idList.Add(id, id);
            }

            switch (type) {
                case MonitoringPointType.MonitoringPoint:
                    return new MonitoringPointViewObject(id, name, location, size, sensor);
                default:
                    throw new ArgumentException("Type " + type.ToString() + " is not supported.");
            }
        }

        /// <summary>
        /// The temporary point's id stays recorded after conversion; only
        /// FreeMonitoringPointId(int.MinValue) or FreeAllMonitoringPointIds removes it.
        /// </summary>
        public IMonitoringPointViewObject ConvertTemporaryToPermanent(IMonitoringPointViewObject tempMonitoringPoint) {
            int id;
            string name = this.CreateUniqueName(out id);
            return this.CreateMonitoringPoint(tempMonitoringPoint.MonitoringPointType, id, name,
                                           tempMonitoringPoint.Location,
                                           tempMonitoringPoint.Size,
                                           tempMonitoringPoint.Sensor);
        }

        public void FreeMonitoringPointId(int id) {
            if (_idList.ContainsKey(id)) {
                _idList.Remove(id);
            }
        }

        public void FreeAllMonitoringPointIds() {
            this._idList.Clear();
        }
    }
}
