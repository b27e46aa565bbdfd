/*
 * Caches the last reported state of one correction link and tells its caller whether a refresh
 * changed anything.
 */
using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
	public class LinkItem
	{
        private int _linkID;
        public int LinkID { get { return _linkID; } }

        private string _name;
        public string Name { get { return _name; } }

        private string _description;
        public string Description { get { return _description; } }

        private LinkStatus _linkStatus;
        public LinkStatus Status { get { return _linkStatus; } }

        private int _stationCount;
        public int StationCount { get { return _stationCount; } }

        private int _activeStationCount;
        public int ActiveStationCount { get { return _activeStationCount; } }

        private LinkTypes _type;
        public LinkTypes Type { get { return _type; } }

        private int _timeoutLimit;
        public int TimeoutLimit { get { return _timeoutLimit; } }

        private double _age;
        public double Age { get { return _age; } }

        /// <summary>
        /// Overwrites each field that differs from the given value and returns true if at least one
        /// did. Strings are compared ordinally, so a null name and an empty name count as
        /// different.
        /// </summary>
        public bool Update(int key, string name, string description, LinkStatus linkState, int stationCount, int activeStationCount, LinkTypes linkType, int timeoutLimit, double age)
        {
            bool update = false;

            if (_linkID != key)
            {
                _linkID = key;
                update = true;
            }
            if (string.CompareOrdinal(_name, name) != 0)
            {
                _name = name;
                update = true;
            }
            if (string.CompareOrdinal(_description, description) != 0)
            {
                _description = description;
                update = true;
            }
            if (_linkStatus != linkState)
            {
                _linkStatus = linkState;
                update = true;
            }
            // For any status other than OK, TimeOut or Warning, both station counts are forced to
            // zero before comparing; an Inactive link reported with 5 stations stores 0.
            if (linkState != LinkStatus.OK &&
                linkState != LinkStatus.TimeOut &&
                linkState != LinkStatus.Warning)
            {
                stationCount = 0;
                activeStationCount = 0;
            }
            if (_stationCount != stationCount)
            {
                _stationCount = stationCount;
                update = true;
            }
            if (_activeStationCount != activeStationCount)
            {
                _activeStationCount = activeStationCount;
                update = true;
            }
            if (_type != linkType)
            {
                _type = linkType;
                update = true;
            }
            if (_timeoutLimit != timeoutLimit)
            {
                _timeoutLimit = timeoutLimit;
                update = true;
            }
            if (_age != age)
            {
                _age = age;
                update = true;
            }

            return update;
        }
	}
}
