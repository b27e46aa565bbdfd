/*
 * Maps the helideck light operation state to and from the OpState string in storage, using the
 * tokens Off, Red and Auto.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System;

	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Model;

	public class HelideckLightModel : IHelideckLightModel {

		#region IHelideckLightModel Members

		public HelideckLightOperationState OperationState { get; set; }

		public bool Load(IStorageContainer storageContainer) {
			bool isLoaded = false;
			if (storageContainer != null) {
				// A missing key falls back to "Auto". The result shows only whether the key was
				// read, not whether its text was recognised.
				OperationState = ParseOperationState(storageContainer.GetString("OpState", "Auto", out isLoaded));
			}

			return isLoaded;
		}

		public bool Save(IStorageContainer storageContainer) {
			bool isSaved = false;
			if (storageContainer != null) {
				isSaved = storageContainer.SetString("OpState", OperationStateToString(OperationState));
			}
			return isSaved;
		}

		/// <summary>
		/// Matching ignores case, so "red" gives Red. Any other text, including null, gives Off.
		/// </summary>
		private static HelideckLightOperationState ParseOperationState(string candidate) {
			HelideckLightOperationState result = HelideckLightOperationState.Off;
			if (String.Equals(candidate, "Off", StringComparison.OrdinalIgnoreCase)) {
				result = HelideckLightOperationState.Off;
			} else if (String.Equals(candidate, "Red", StringComparison.OrdinalIgnoreCase)) {
				result = HelideckLightOperationState.Red;
			} else if (String.Equals(candidate, "Auto", StringComparison.OrdinalIgnoreCase)) {
				result = HelideckLightOperationState.Auto;
			}
			return result;
		}

		private static string OperationStateToString(HelideckLightOperationState state) {
			string result = String.Empty;
			switch (state) {
				case HelideckLightOperationState.Off:
					result = "Off";
					break;
				case HelideckLightOperationState.Red:
					result = "Red";
					break;
				case HelideckLightOperationState.Auto:
					result = "Auto";
					break;
				// A value outside the three named states is written as Off, which is also what
				// ParseOperationState returns for unknown text.
				default:
					result = "Off";
					break;
			}

			return result;
		}

		#endregion
	}
}
