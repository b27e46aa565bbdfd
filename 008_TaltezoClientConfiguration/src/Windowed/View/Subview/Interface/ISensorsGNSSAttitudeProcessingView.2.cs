/*
 * Sub-view contract holding a maximum and an average angle, plus an UpdateAngles call.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ISensorsGNSSAttitudeProcessingView: ISubView
	{
		double MaxAngle { get; set; }
		double AverageAngle { get; set; }

		void UpdateAngles();
	}
}
