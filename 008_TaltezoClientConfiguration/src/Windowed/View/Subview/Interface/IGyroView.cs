/*
 * Describes the gyro subview as a read-write pair: the magnetic variation as a Double and its
 * direction as a MagneticVariationDirection.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IGyroView : ISubView, IDisposable {
		Double MagneticVariation {  get; set; }

		MagneticVariationDirection MagneticDirection { get; set; }
	}
}
