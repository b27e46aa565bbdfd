/*
 * Stores a helideck light's operation state in a storage container as text under the "OpState"
 * key. Load reads that text, with "Auto" as the default, and maps it case-insensitively to the
 * enum; Save turns the enum back into text. Text that matches no state reads as Off, and a state
 * outside the three named ones is saved as "Off".
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	/// <summary>
	/// The model for a helideck light.
	/// </summary>
	public class HelideckLightModel : IHelideckLightModel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HelideckLightModel()
		{

		}

		/// <summary>
		/// The helideck light operation state.
		/// </summary>
		public HelideckLightOperationState OperationState
		{
			get;
			set;
		}

		/// <inheritdoc />
		public bool Load( IStorageContainer storageContainer )
		{
			bool retVal = false;
			// A null container leaves OperationState unchanged and returns false.
			if( storageContainer != null )
			{
				bool loadedOperationState;
				this.OperationState = ParseOperationState( storageContainer.GetString( "OpState", "Auto", out loadedOperationState ) );

				// The result is the flag GetString reports, so text that matches no state still
				// becomes Off without changing the return value.
				retVal = loadedOperationState;
			}

			return retVal;
		}

		/// <inheritdoc />
		public bool Save( IStorageContainer storageContainer )
		{
			bool retVal = false;
			if( storageContainer != null )
			{
				retVal = storageContainer.SetString( "OpState", OperationStateToString( this.OperationState ) );
			}

			return retVal;
		}

		private static HelideckLightOperationState ParseOperationState( string candidate )
		{
			// Off is the fallback, so "green" or an empty string parses as Off, while "RED" parses
			// as Red because matching ignores case.
			HelideckLightOperationState retVal = HelideckLightOperationState.Off;

			if( string.Equals( candidate, "Off", StringComparison.OrdinalIgnoreCase ) )
			{
				retVal = HelideckLightOperationState.Off;
			}
			else if( string.Equals( candidate, "Red", StringComparison.OrdinalIgnoreCase ) )
			{
				retVal = HelideckLightOperationState.Red;
			}
			else if( string.Equals( candidate, "Auto", StringComparison.OrdinalIgnoreCase ) )
			{
				retVal = HelideckLightOperationState.Auto;
			}

			return retVal;
		}

		private static string OperationStateToString( HelideckLightOperationState state )
		{
			string retVal = string.Empty;

			switch( state )
			{
				case HelideckLightOperationState.Off:
					retVal = "Off";
					break;

				case HelideckLightOperationState.Red:
					retVal = "Red";
					break;

				case HelideckLightOperationState.Auto:
					retVal = "Auto";
					break;

				default:
					// A state outside the three named ones is written as "Off", which agrees with
					// the parser's fallback when the value is read back.
					retVal = "Off";
					break;
			}

			return retVal;
		}
	}
}
