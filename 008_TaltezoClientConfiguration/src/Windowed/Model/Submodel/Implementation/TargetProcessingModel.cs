/*
 * Holds target processing settings: the height aiding mode, aided height and elevation mask from
 * one storage container, and two timeouts from that container's parent. Load and Save move values
 * between that container pair and the properties, and report success only when a parent exists and
 * every read or write succeeded. CheckForErrors reports the first setting that is NaN, and the
 * height aiding data set offers the Off and Filter modes with their display text.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System;
	using System.Collections.Generic;
    using Taltezo.ClientConfiguration.Common;
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
    using Taltezo.HmiLib.VesselShape.Model;

	/// <summary>
	/// The model for a target processing configuration.
	/// </summary>
	public class TargetProcessingModel : ITargetProcessingModel {

        /// <summary>
        /// Keys are the selectable height aiding modes and values are their display strings; built
        /// once in the constructor and exposed as the data set.
        /// </summary>
        private Dictionary<HeightAidingType, string> _dataSet;

        /// <summary>
        /// Initializes a new instance of the TargetProcessingModel.
        /// </summary>
        public TargetProcessingModel() {
            _dataSet = new Dictionary<HeightAidingType, string>( 2 );
            _dataSet.Add( HeightAidingType.Off, TextConverters.HeightAidingModeToString( HeightAidingType.Off ));
            _dataSet.Add( HeightAidingType.Filter, TextConverters.HeightAidingModeToString( HeightAidingType.Filter ));
        }
		/// <summary>
		/// <see cref="ITargetProcessingModel.HeightAidingMode"/>
		/// </summary>
        public HeightAidingType    HeightAidingMode                              { get; set; }

        /// <summary>
        /// <see cref="ITargetProcessingModel.AidedHeight"/>
        /// </summary>
        public Double              AidedHeight                                   { get; private set; }

        /// <summary>
        /// <see cref="ITargetProcessingModel.ElevationMask"/>
        /// </summary>
        public Double              ElevationMask                                 { get; set; }

        /// <summary>
        /// <see cref="ITargetProcessingModel.ValidTimeOut"/>
        /// </summary>
        public Double              ValidTimeOut                                  { get; set; }

        /// <summary>
        /// <see cref="ITargetProcessingModel.DataTimeOut"/>
        /// </summary>
        public Double              DataTimeOut                                   { get; set; }

        /// <summary>
        /// <see cref="ITargetProcessingModel.HeightAidingModeDataSet"/>
        /// </summary>
        public IDictionary< HeightAidingType, string >  HeightAidingModeDataSet  { get { return _dataSet; } }

        /// <summary>
        /// <see cref="ITargetProcessingModel.Load"/>
        /// </summary>
        public Boolean Load( IStorageContainer container ) {
            Boolean ok = false;
            if( container != null ) {
                Boolean h;
                // Every read has a default, so properties are assigned even when a key is absent;
                // the out flags only decide the result.
                HeightAidingMode = TextConverters.ParseHeightAidingMode( container.GetInteger("HeightAidingMode", 0, out h ));
                
                Boolean ha;
                AidedHeight = container.GetDouble( "AidedHeight", 0, out ha );

                Boolean em;
                ElevationMask = container.GetDouble( "ElevationMask", 0, out em );
                
                Boolean vt;
                Boolean dt;
                if( container.Parent != null )
                {
                    IStorageContainer parent = container.Parent;
                    // The timeouts come from the parent container and default to 8 and 1800 when
                    // absent.
                    ValidTimeOut = parent.GetDouble( "RelPosTimeout",         8,    out vt );
                    DataTimeOut  = parent.GetDouble( "RelListTimeout",        1800, out dt );
                }
                else
                {
                    // Without a parent, the timeouts keep their previous values and the load
                    // reports failure.
                    vt = false;
                    dt = false;
                }

                // True only if all five values were read; for example, an absent ElevationMask
                // still sets the property to 0 but makes the result false.
                ok = h && ha && em && vt && dt;
            }
            return ok;
        }
        /// <summary>
        /// <see cref="ITargetProcessingModel.Save"/>
        /// </summary>
        public Boolean Save( IStorageContainer container ) {
            Boolean ok = false;
            if( container != null ) {
                // AidedHeight is not written; only the mode, the elevation mask and the two parent
                // timeouts are stored.
                ok = container.SetInteger( "HeightAidingMode", TextConverters.HeightAidingModeToInt( HeightAidingMode ));
                ok &= container.SetDouble( "ElevationMask",  ElevationMask );
                
                if( container.Parent != null )
                {
                    IStorageContainer parent = container.Parent;
                    ok &= parent.SetDouble( "RelPosTimeout",         ValidTimeOut );
                    ok &= parent.SetDouble( "RelListTimeout",        DataTimeOut );
                }
                else
                {
                    // Without a parent, the first two values have already been written, but the
                    // result is still false.
                    ok = false;
                }
            }
            return ok;
        }
        /// <summary>
        /// <see cref="ITargetProcessingModel.CheckForErrors"/>
        /// </summary>
        public Boolean CheckForErrors( out String message ) {
            // Returns true when an error is found, with the message naming the first NaN value in
            // the order elevation mask, valid timeout, data timeout; a false result leaves the
            // message empty.
            message = String.Empty;
            if( Double.IsNaN( ElevationMask )) {
                message = "Elevation mask is invalid";
                return true;
            }
            if( Double.IsNaN( ValidTimeOut )) {
                message = "Time out is invalid";
                return true;
            }
            if( Double.IsNaN( DataTimeOut )) {
                message = "Data timeout is invalid";
                return true;
            }
            return false;
        }
    }
}
