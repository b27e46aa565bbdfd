using Taltezo.HmiLib.Views;
using Taltezo.Services.AppFramework;


namespace Taltezo.HmiLib.Controllers
{
    /// <summary>
    /// Updates a <see cref="IHeadingView"/> with sensor input.
    /// </summary>
    public class HeadingController
    {
        private IHeadingView _view;
        private int _heartbeatFrequency = 1;


        /// <summary>
        /// Instantiate a new HeadingController.
        /// </summary>
        /// <param name="view">The view to update.</param>
        public HeadingController(IHeadingView view)
        {
            _view = view;
        }


        /// <summary>
        /// Set or get how often the view is updated with sensor data.
        /// </summary>
        public int HeartbeatFrequency
        {
            get { return _heartbeatFrequency; }
            set
            {
                if (_heartbeatFrequency != value)
                {
                    _heartbeatFrequency = value;
                }
            }
        }


        #region Methods

        /// <summary>
        /// Updates the view with a new heading and its status.
        /// </summary>
        /// <param name="newHeading">The new heading in radians.</param>
        /// <param name="hdgStatus">SensorStatus of _newHeading</param>
        public void UpdateHeading(double newHeading, SensorStatus hdgStatus)
        {
            // With no view, updates are dropped without error.
            if (_view != null)
            {
                _view.Heading = newHeading;
                _view.HeadingStatus = hdgStatus;
            }
        }
        
        ///<summary>
        /// Clears the heading shown in the view.
        ///</summary>
        public void Clear()
        {
            if (_view == null)
            {
                return;
            }
            // A NaN heading is the "no heading" value. HeadingView treats NaN as no heading and
            // animates its compass until a real value arrives.
            _view.Heading = double.NaN;
            _view.HeadingStatus = SensorStatus.NotAvailable;
        }

        #endregion
    }
}
