/*
 * Pairs a DGPSInfoControl view with the shared GPSDatabase singleton, keeping both as fields.
 */
using CommonCode;


namespace TalteDor
{
	public class DGPSInfoControlPresenter
	{
		private IDGPSInfoControlView view;
		private GPSDatabase db = GPSDatabase.Instance;

		public DGPSInfoControlPresenter(IDGPSInfoControlView View)
		{
            view = View;
        }

    }
}
