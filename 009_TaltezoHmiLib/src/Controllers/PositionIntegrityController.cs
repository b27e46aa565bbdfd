/*
 * Feeds position integrity data from a model into a view, both through model events and through
 * polling in HeartBeat. Setting Model subscribes to its received and timeout events; View has to
 * be set before any event arrives or any other member is used, since _view is never null-checked.
 * Each path passes the real values to SetIntegrityData when the position passes Geog.IsValid, and
 * otherwise Unknown status, Invalid sensor status and NaN for every numeric value.
 */
using System;
using Taltezo.HmiLib.Models.DataEventArgs;
using Taltezo.HmiLib.Models.NavEngine;
using Taltezo.HmiLib.Views;
using Taltezo.HmiLib.Models;
using Taltezo.Services.AppFramework;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.Controllers
{
    public class PositionIntegrityController : IPositionIntegrityController
    {
        IPositionIntegrityView _view;
        IPositionIntegrityModel _model;

        public PositionIntegrityController()
        {
        }

        #region IPositionIntegrityController Members

        public IPositionIntegrityView View 
        {
            set
            {
                _view = value;
            }
         }

        public IPositionIntegrityModel Model 
        {
            set
            {
                // A null model is ignored, leaving any earlier model and its subscriptions in
                // place.
                if (value != null)
                {
                    _model = value;
                    _model.PositionIntegrityReceived += new EventHandler<PositionIntegrityEventArgs>( OnReliabilityStatusReceived );
                    _model.PositionIntegrityTimeout += new EventHandler( OnReliabilityStatusTimeout );
                }
            }
        }

        #endregion

        #region IChartManipulatorController meanings

        /// <summary>
        /// The setter converts the double to float and writes to the view only when it differs,
        /// e.g. 12.5 becomes 12.5f and is skipped if the view already holds 12.5f.
        /// </summary>
        public double MaxEpe
        {
            get
            {
                return _view.MaxEllipseEpe;
            }
            set
            {
                float val = Convert.ToSingle(value);
                if (_view.MaxEllipseEpe != val)
                    _view.MaxEllipseEpe = val;
            }
        }

        public int EpeResolution
        {
            get
            {
                return _view.EllipseEpeResolution;
            }
            set
            {
                // Writes only on change, as MaxEpe does.
                if (_view.EllipseEpeResolution != value)
                    _view.EllipseEpeResolution = value;
            }
        }
        #endregion

        public void Clear()
        {
            _view.Clear();
        }

        public void HeartBeat()
        {
            // Polls the model's current data set; Model must have been set, since _model is read
            // without a check.
            PosIntegrityData posIntegrityData = _model.CurrentDataSet;
            if ((posIntegrityData != null) && (Geog.IsValid(posIntegrityData.Position)))
            {
                _view.SetIntegrityData(posIntegrityData.IntegrityStatus, posIntegrityData.PVTSensorStatus,
                    posIntegrityData.ExternalReliability, posIntegrityData.ExternalReliabilityLimit,
                    (float)posIntegrityData.EPE, (float)posIntegrityData.MajorHalfAxis, (float)posIntegrityData.MinorHalfAxis,
                    (float)posIntegrityData.DirMajorAxis, posIntegrityData.TimeTag);
            }
            else
            {
                // A null data set reports time tag 0, while an invalid position keeps the data
                // set's own time tag.
                double timeTag = posIntegrityData != null ? posIntegrityData.TimeTag : 0d;
                _view.SetIntegrityData(SystemStatus.Unknown, SensorStatus.Invalid, 
                    Double.NaN, Double.NaN, Single.NaN, Single.NaN, Single.NaN, Single.NaN, timeTag );
            }
        }

        private void OnReliabilityStatusTimeout(object sender, EventArgs e)
        {
            // A timeout reports time tag 0, since there is no data set to take one from.
            _view.SetIntegrityData(SystemStatus.Unknown, SensorStatus.Invalid, Double.NaN, Double.NaN, 
                Single.NaN, Single.NaN, Single.NaN, Single.NaN, 0d ); 
        }

        private void OnReliabilityStatusReceived(object sender, PositionIntegrityEventArgs e)
        {
            if (Geog.IsValid(e.PosIntegrityData.Position))
            {
                _view.SetIntegrityData(e.PosIntegrityData.IntegrityStatus, e.PosIntegrityData.PVTSensorStatus,
                    e.PosIntegrityData.ExternalReliability, e.PosIntegrityData.ExternalReliabilityLimit, (float)e.PosIntegrityData.EPE, 
                    (float)e.PosIntegrityData.MajorHalfAxis, (float)e.PosIntegrityData.MinorHalfAxis, (float)e.PosIntegrityData.DirMajorAxis, 
                    e.PosIntegrityData.TimeTag);
            }
            else
            {
                _view.SetIntegrityData(SystemStatus.Unknown, SensorStatus.Invalid, 
                    Double.NaN, Double.NaN, Single.NaN, Single.NaN, Single.NaN, Single.NaN, e.PosIntegrityData.TimeTag);
            }
        
        }
    }
}
