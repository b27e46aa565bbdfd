/*
 * Holds the display state of one link, identified by a key built from the DGNSSLink link type and
 * a numeric id. Callers push a fresh snapshot through Update, which writes only the values that
 * differ and reports whether anything changed; the properties are read-only views of those fields.
 * A static helper turns a service-side correction link state into the display status.
 */
using Taltezo.Services.DataStructures.DapNavEngine;

namespace Taltezo.HmiLib.Models.DataEntities
{
    public class LinkInfo : ILinkInfo
    {
        private string _name;
        private LinkTypes _type;
        private LinkStatus _status;
        private int _deviceCount;
        private int _activeDeviceCount;
        private double _signalAge;
        private double _maxSignalAge;

        public LinkInfo(int id)
        {
            Key = new LinkKey(RadioLinkType.DGNSSLink, id);
        }

        public LinkKey Key { get; private set; }

        public string Name
        {
            get { return _name; }
        }

        public LinkTypes Type
        {
            get { return _type; }
        }

        public LinkStatus Status
        {
            get { return _status; }
        }

        public int DeviceCount
        {
            get { return _deviceCount; }
        }

        public int ActiveDeviceCount
        {
            get { return _activeDeviceCount; }
        }

        public double SignalAge
        {
            get { return _signalAge; }
        }

        public double MaxSignalAge
        {
            get { return _maxSignalAge; }
        }

        /// <summary>
        /// Each argument is compared with its stored field and written only when it differs;
        /// returns true if at least one field was written, so a false result means nothing visible
        /// changed.
        /// </summary>
        public bool Update(string name, int deviceCount, int activeDeviceCount, double signalAge, double maxSignalAge, LinkTypes type, LinkStatus status)
        {
            bool updated = false;

            // Ordinal comparison tolerates null; on the first call _name is still null, so any
            // non-null name counts as a change.
            if (string.CompareOrdinal(name, _name) != 0)
            {
                _name = name;
                updated = true;
            }

            // Both counts are checked against the other incoming argument, not the stored value: a
            // call with deviceCount 3 and activeDeviceCount 5 fails both checks and keeps the old
            // pair.
            if ((deviceCount != _deviceCount) && (deviceCount >= activeDeviceCount))
            {
                _deviceCount = deviceCount;
                updated = true;
            }

            if ((activeDeviceCount != _activeDeviceCount) && (activeDeviceCount <= deviceCount))
            {
                _activeDeviceCount = activeDeviceCount;
                updated = true;
            }

            if (signalAge != _signalAge)
            {
                // A negative age is stored as NaN; because NaN never equals the next argument,
                // every later call then takes this branch and reports an update.
                if (signalAge < 0)
                {
                    _signalAge = double.NaN;
                }
                else
                {
                    _signalAge = signalAge;
                }

                updated = true;
            }

            if (maxSignalAge != _maxSignalAge)
            {
                _maxSignalAge = maxSignalAge;
                updated = true;
            }

            if (type != _type)
            {
                _type = type;
                updated = true;
            }

            if (status != _status)
            {
                _status = status;
                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// Only the four listed states have their own status; any other value falls through to
        /// NoData.
        /// </summary>
        public static LinkStatus FromSxeCorrLinkState(SxeCorrLinkState corrLinkState)
        {
            switch (corrLinkState)
            {
                case SxeCorrLinkState.Idle:
                    return LinkStatus.Inactive;
                case SxeCorrLinkState.OK:
                    return LinkStatus.OK;
                case SxeCorrLinkState.OK_NoPosition:
                    return LinkStatus.Warning;
                case SxeCorrLinkState.Timeout:
                    return LinkStatus.TimeOut;
                default:
                    return LinkStatus.NoData;
            }
        }
    }
}
