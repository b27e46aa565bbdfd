/*
 * Describes a GNSS attitude subview with three get-only DirtyValue holders. It also has two
 * validation events, one for each Double angle field, and each passes a
 * ValidationEventArgs<Double> to its handler.
 */
using System;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IGnssAttitudeProcessingView : ISubView, IDisposable {
		event EventHandler<ValidationEventArgs<Double>> MaxRollPitchAngleValidationRequest;
		event EventHandler<ValidationEventArgs<Double>> AverageRollPitchAngleValidationRequest;

		DirtyValue<Double> MaxPitchRollAngles { get; }
		DirtyValue<Double> AveragePitchRollAngles { get; }
		DirtyValue<RtkGlonassOption> GlonassOption { get; }
	}
}
