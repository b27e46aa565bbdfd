/*
 * Holds the latest correction data for each DGNSS format (HP/XP, SBAS, RTCM, RTK) and a table of
 * up to nine correction links keyed by link ID. SetLink finds or creates a link's LinkItem and
 * gets its mean correction age from the matching format data through CalculateAge. It adds the
 * item to the caller's update list only when LinkItem.Update reports a change.
 * SynchronizeRemovedItems drops entries the caller reports as gone, and views read the remaining
 * entries through Links.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.DataStructures.DapSwLib;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Contains all DGNSS signal related data that are given
    /// to the correction signal views to display.
    /// </summary>
    public class CorrectionSignalData
    {
        #region Private fields

        private HpXpData _hpXpData;
        private SbasData _sbasData;
        private RtcmData _rtcmData;
        private RtkData _rtkData;
        private CorrectionSignalType _currentType;
        /// <summary>
        /// Link table keyed by LinkID; SetLink stops adding entries once it holds nine.
        /// </summary>
        private Dictionary<int, LinkItem> _links;
        private double _timeTag;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CorrectionSignalData"/> class.
        /// </summary>
        public CorrectionSignalData()
        {
            // HpXp and Sbas have no setter, so these instances stay for the object's lifetime;
            // Rtcm and Rtk can be replaced by callers.
            _hpXpData = new HpXpData();
            _sbasData = new SbasData();
            _rtcmData = new RtcmData();
            _rtkData = new RtkData();
            _links = new Dictionary<int, LinkItem>(9); // Size agreed upon
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Gets the HpXp data.
        /// </summary>
        public HpXpData HpXp
        {
            get { return _hpXpData; }
        }

        /// <summary>
        /// Gets the Sbas data.
        /// </summary>
        public SbasData Sbas
        {
            get { return _sbasData; }
        }

        /// <summary>
        /// Gets or sets the Rtcm data.
        /// </summary>
        public RtcmData Rtcm
        {
            get { return _rtcmData; }
            set { _rtcmData = value; }
        }

        public RtkData Rtk
        {
            get { return _rtkData; }
            set { _rtkData = value; }
        }

        public double TimeTag
        {
            get { return _timeTag; }
            set { _timeTag = value; }
        }

        /// <summary>
        /// Gets or sets the current correction signal type.
        /// </summary>
        public CorrectionSignalType CurrentType
        {
            get { return _currentType; }
            set { _currentType = value; }
        }

        /// <summary>
        /// Gets the links.
        /// </summary>
        public Dictionary<int, LinkItem>.ValueCollection Links
        {
            // A live view of the dictionary values, so later adds and removes show through it, and
            // enumerating it while the table changes throws.
            get { return _links.Values; }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// A null list is ignored, and IDs not in the table are skipped because Dictionary.Remove
        /// just returns false.
        /// </summary>
        private void SynchronizeRemovedItems(List<LinkItem> removedItems)
        {
            if (removedItems != null)
            {
                foreach (LinkItem item in removedItems)
                {
                    _links.Remove(item.LinkID);
                }
            }
        }

        /// <summary>
        /// Negative IDs are ignored and a new ID is dropped once nine links exist; updates must be
        /// non-null whenever an entry is found or created.
        /// </summary>
        private void SetLink(int linkID, string name, string description, LinkStatus linkState, int stationCount, int activeStationCount, 
                  LinkTypes linkType, int timeoutLimit, List<LinkItem> updates)
        {
            LinkItem linkItem = null;

            if (linkID >= 0)
            {
                if (!_links.TryGetValue(linkID, out linkItem))
                {
                    if (_links.Count < 9)
                    {
                        linkItem = new LinkItem();
                        _links.Add(linkID, linkItem);
                    }
                }
                if(linkItem != null)
                {
                    // CalculateAge may overwrite timeoutLimit with the format's own maximum age,
                    // so the stored limit comes from the format data when it is present and from
                    // the caller otherwise.
                    double age = CalculateAge(linkID, activeStationCount, ref timeoutLimit, linkType);
                    if (linkItem.Update(linkID, name, description, linkState, stationCount, activeStationCount, linkType, timeoutLimit, age))
                    {
                        updates.Add(linkItem);
                    }
                }
            }

        }

        /// <summary>
        /// Returns NaN when the age cannot be determined: zero expected active stations, an
        /// unhandled link type, or missing format data.
        /// </summary>
        private double CalculateAge(int linkID, int expectedActiveStationCount, ref int corrMaxAge, LinkTypes linkType)
        {
            int sum = 0;
            double avg = double.NaN;
            double accAge = 0;

            if (expectedActiveStationCount > 0)
            {
                if (linkType == LinkTypes.LT_RTCM_FMT)
                {
                    if (Rtcm != null && Rtcm.ActiveStationCount > 0)
                    {
                        bool glonass = false;
                        foreach (RtcmStation station in Rtcm.Stations)
                        {
                            // Only stations on this link with the STATUS_USED flag and a
                            // non-negative age count; a single GLONASS station among them switches
                            // the limit to MaxGlonassAge.
                            if (station.LinkId == linkID &&
                                (station.Status & ReferenceStationStatus.STATUS_USED) == ReferenceStationStatus.STATUS_USED &&
                                station.CorrectionAge >= 0)
                            {
                                sum++;
                                accAge += station.CorrectionAge;
                                if (station.IsGlonassStation)
                                {
                                    glonass = true;
                                }
                            }
                        }

                        // accAge is a double, so when no station qualified this is 0.0 / 0 and
                        // gives NaN rather than throwing; ages 2 and 4 give 3.
                        avg = accAge / sum;

                        if (glonass)
                        {
                            corrMaxAge = Rtcm.MaxGlonassAge;
                        }
                        else
                        {
                            corrMaxAge = Rtcm.MaxGpsAge;
                        }
                    }
                }
                else if (linkType == LinkTypes.LT_HP_FMT)
                {
                    // A negative primary-library age leaves the result NaN and the caller's limit
                    // untouched.
                    if (HpXp != null && HpXp.PrimaryDrametixLibrary.Age >= 0)
                    {
                        avg = HpXp.PrimaryDrametixLibrary.Age;
                        corrMaxAge = HpXp.PrimaryDrametixLibrary.MaxAge;
                    }
                }
                else if (linkType == LinkTypes.LT_SBAS_FMT)
                {
                    if (Sbas != null && Sbas.NumberOfSatellitesInUse > 0)
                    {
                        foreach (SbasSatelliteItem sat in Sbas.Satellites)
                        {
                            if (sat.Prn != 0 && sat.Used && sat.FastCorrectionAge >= 0)
                            {
                                sum++;
                                accAge += sat.FastCorrectionAge;
                            }
                        }
                        // The mean is kept only if the count of qualifying satellites equals the
                        // expected active count; three found where four were expected leaves NaN,
                        // though the limit is still set.
                        if (sum == expectedActiveStationCount)
                        {
                            avg = accAge / sum;
                        }
                        corrMaxAge = Sbas.MaxAge;
                    }
                }
            }

            return avg;
        }
    #endregion
    }
}
