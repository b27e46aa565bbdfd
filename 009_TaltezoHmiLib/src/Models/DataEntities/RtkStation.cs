/*
 * Holds the values of one RTK reference station as filled in by RtkData.AddStation.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapSwLib;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Contains data of a single RTK reference station.
    /// </summary>
    public class RtkStation
    {
        #region Private fields

        short _id;
        /// <summary>
        /// Type and CorrType both read and write this one field, so setting either one changes the
        /// other.
        /// </summary>
        CorrectionType _type;
        short _health;
        double _distance;
        int _numSatellites;
        double _age;
        string _linkName;

        #endregion
        #region Constructors

        public RtkStation()
        {
            // Id and health start at short.MinValue, distance at NaN, and the link name as an
            // empty string, until AddStation or a caller sets them.
            _id = short.MinValue;
            _type = CorrectionType.None;
            _health = short.MinValue;
            _distance = double.NaN;
            _numSatellites = 0;
            _type = CorrectionType.None;
            _age = 0;
            _linkName = "";
        }

        #endregion
        #region Public properties

        public short Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public CorrectionType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public short Health
        {
            get { return _health; }
            set { _health = value; }
        }
        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }
        public int NumSatellites
        {
            get { return _numSatellites; }
            set { _numSatellites = value; }
        }
        public CorrectionType CorrType
        {
            get { return _type; }
            set { _type = value; }
        }
        public double Age
        {
            get { return _age; }
            set { _age = value; }
        }
        public string LinkName
        {
            get { return _linkName; }
            set { _linkName = value; }
        }

        #endregion
    }
}
