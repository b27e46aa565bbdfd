using System;
using System.Text.RegularExpressions;

namespace Taltezo.HmiLib.Models.DataEntities
{
    using Services;
    using Services.i18n;

    /// <summary>
    /// Unique id-format for Darps
    /// </summary>
    public class DarpsId : ITargetId
    {
        #region Pattern constants

        private const string PATTERN = @"^Vessel ID\s(?<Id>\d+)$";

        #endregion

        /// <summary>
        /// The link-key used for filtering at the source
        /// </summary>
        public LinkKey Key { get; private set; }
        /// <summary>
        /// The UHD id used to identify the darps 
        /// </summary>
        public uint UHFId { get; private set; }

        /// <summary>
        /// The Reported VesselId
        /// </summary>
        /// <remarks>The vesselId is sent in the MR from the Darps device</remarks>
        public uint Id { get; private set; }

        public bool IsValid
        {
            get
            {
                // An id without a link key is valid only with UHFId 0, which is what the
                // vessel-id-only constructor sets.
                if (Key.Equals(LinkKey.Empty))
                {
                    return UHFId == 0;
                }
                // ushort.MaxValue is the UHF value used by Empty, so Empty is never valid.
                return LinkKey.IsValid(Key) && (UHFId != ushort.MaxValue);
            }
        }

        /// <summary>
        /// Contructs a new Instance.
        /// </summary>
        /// <param name="vesselId">The vesselid</param>
        /// <remarks>
        /// <see cref="UHFId"/> = 0
        /// <see cref="LinkKey.Empty"/>
        /// </remarks>
        public DarpsId(uint vesselId)
        {
            UHFId = 0;
            Key = LinkKey.Empty;
            Id = vesselId;
        }

        /// <summary>
        /// Constructs a new Instance.
        /// </summary>
        /// <param name="linkKey">The linkKey to filter at the  host navengine</param>
        /// <param name="uhfId">The uhd id used to identify the darps.</param>
        /// <param name="vesselId">The Reported Vessel Id</param>
        public DarpsId(LinkKey linkKey, ushort uhfId, uint vesselId)
        {
            UHFId = uhfId;
            Key = linkKey;
            Id = vesselId;
        }

        /// <summary>
        /// Return an Empty vesselid
        /// </summary>
        public static DarpsId Empty
        {
            // A fresh instance on every call; since Empty is invalid, Empty.Equals(Empty) is
            // false, so compare by IsValid and not by equality.
            get { return new DarpsId(LinkKey.Empty, ushort.MaxValue, uint.MaxValue); }
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current
        /// instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the comparands. The return value has these meanings: 
        /// Value
        /// Meaning
        /// Less than zero
        /// This instance is less than <paramref name="other"/>.
        /// Zero
        /// This instance is equal to <paramref name="other"/>.
        /// Greater than zero
        /// This instance is greater than <paramref name="other"/>.
        /// </returns>
        /// <param name="other">An object to compare with this instance.</param>
        public int CompareTo(ITargetId other)
        {
            // Orders by vessel Id only and ignores Key and UHFId, so two ids that are not Equal
            // can still compare as 0.
            if (Id < other.Id)
            {
                return -1;
            }

            if (Id == other.Id)
            {
                return 0;
            }

            return 1;
        }

        #region IEquatable<TargetId> Members

        public bool Equals(ITargetId other)
        {
            DarpsId id = other as DarpsId;

            // Invalid ids are never equal, not even to themselves.
            if (id != null && IsValid && id.IsValid)
            {
                // The full key, UHF and vessel match is used only when both sides have a link key;
                // if either lacks one, only the vessel Id counts.
                if (!Key.Equals(LinkKey.Empty) && !id.Key.Equals(LinkKey.Empty))
                {
                    return Key.Equals(id.Key) && UHFId == id.UHFId && Id == id.Id;
                }

                return Id == id.Id;
            }
               

            return false;
        }

        #endregion

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            return Equals(obj as DarpsId);
        }

        public override int GetHashCode()
        {
            // Hashes only the vessel Id, which every branch of Equals compares, so equal ids
            // always hash equally.
            return (int)Id;
        }

        public override string ToString()
        {
            return "Vessel ID " + Id.ToString(ENFormat.FrameworkCulture);
        }

        #endregion

        /// <summary>
        /// Parses a string to an <see cref="DarpsId"/>
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static ITargetId Parse(string candidate)
        {
            Match m = Regex.Match(candidate, PATTERN);
            if (m.Success)
            {
                // A parsed id has no link key, so it equals any valid id with the same vessel
                // number.
                return new DarpsId(uint.Parse(m.Groups["Id"].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture));
            }
            return null;
        }
    }
}
