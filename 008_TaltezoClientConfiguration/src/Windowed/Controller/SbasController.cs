/*
 * Sub-controller for the SBAS settings panel. It loads SBAS parameters from a storage container
 * into an ISbasModel, copies them into an ISbasView, and on save reads the view back into the
 * model. Products without SBAS support get a NotAvailableView instead, and PrepareForSave,
 * ShowView and HideView then bypass the real view. The _notValid flag set by PrepareForView
 * decides whether PrepareForSave writes anything, so PrepareForView has to run before saving.
 * Change events from the view are re-raised as this controller's DataChanged.
 */
using System;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.Services.Utils;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    public class SbasController : BaseController, ISubController
    {
        #region Fields
        private ISbasModel _model;
        private ISbasView _view;
        private NotAvailableView _notAvailableView;
		/// <summary>
		/// Read by every entry point through SupportsSbas, so it needs to be assigned before
		/// PrepareForView is called.
		/// </summary>
		private TaltezoProduct _product;
        /// <summary>
        /// True after PrepareForView found SBAS unsupported or failed to load; PrepareForSave then
        /// returns true without writing.
        /// </summary>
        private bool _notValid;
        #endregion

        #region Construction
        public SbasController(ISbasModel model, ISbasView view)
        {
            Model = model;
            View = view;
            _notAvailableView = new NotAvailableView();
            // The subscription is made once, here, so DataChanged relays view changes for the
            // controller's whole lifetime.
            View.DataChanged += new EventHandler(View_DataChanged);
        }
        #endregion

        /// <summary>
        /// Re-raises the view's event with this controller as sender, so listeners see the
        /// sub-controller rather than the view.
        /// </summary>
        private void View_DataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(this, e);
        }

        #region Properties
        protected ISbasModel Model
        {
            get { return _model; }
            // Write-once: after the first non-null assignment, later sets are silently ignored.
            set { if (_model == null) _model = value; }
        }

        protected ISbasView View
        {
            get { return _view; }
            set { if (_view == null) _view = value; }
        }

        #endregion

        #region ISubController Members

        public event EventHandler DataChanged;

        public string Identifier { get { return "Sensors.DGNSS.SBAS"; } }

		public TaltezoProduct Product
		{
			// Settable from outside but readable only by this class and subclasses.
			protected get	{	return _product;	}
			set	{	_product = value;	}
		}

		/// <summary>
		/// Has three outcomes: the not-available view for unsupported products, null plus
		/// ErrorStatusMessage when loading fails, or the refilled SBAS view. The view is hidden and
		/// cleared before it is filled and shown again afterwards, so satellites from an earlier
		/// call do not remain.
		/// </summary>
		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, Windowed.Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
			if (!TaltezoProductUtils.SupportsSbas(Product))
			{
				_notAvailableView.Message = "SBAS is not supported";
				_notValid = true;
				return _notAvailableView;
			}

            if (!Model.Load(storageContainer))
            {
                ErrorStatusMessage = "SBAS: Loading parameters failed.";
                _notValid = true;
                return null;
            }

            View.HideView();
            View.Clear();

            View.TrackingMode = Model.TrackingMode;

			// Taltezo said in mid August: TestMode on Seadiff and Seapath -> Automatic, everything else -> Evaluate.
			// However, during seadiff tests, some units (e.g. F2, SN F20019) has retained test mode Evaluate from the factory.
			// It was then decided do front-end the back-end properties if test mode were other than Automatic or Evaluate.
			bool isTestModeSupported = TaltezoProductUtils.IsSeapath(Product) || TaltezoProductUtils.IsSeadiff(Product) || Model.TestModeEnabled;
			// Test mode controls are offered on products matched by either product check, or on
			// any product whose loaded settings already have test mode enabled.
			View.SetTestModeSupport(isTestModeSupported, TaltezoProductUtils.IsSeapath(Product));

            View.OperationalSystem = Model.OperationalSystems;
            View.TestModeEnabled = Model.TestModeEnabled;
    		View.Product = this.Product;
            // Only a successful load reaches this point, so saving is enabled again here.
            _notValid = false;

            // Satellites from the four systems are added in this order; a null collection for a
            // system adds nothing.
            PopulateView(Model.GetSystemSatellites(SbasSystem.EGNOS), SbasSystem.EGNOS);
            PopulateView(Model.GetSystemSatellites(SbasSystem.WAAS), SbasSystem.WAAS);
            PopulateView(Model.GetSystemSatellites(SbasSystem.MSAS), SbasSystem.MSAS);
			PopulateView(Model.GetSystemSatellites(SbasSystem.GAGAN), SbasSystem.GAGAN);

            View.ShowView();

            return View as CaldeviaUserControl;
        }

        /// <summary>
        /// The save reason is ignored; this overload behaves exactly like the two-argument one.
        /// </summary>
        public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
			// Unsupported products report success without touching storage.
			if (!TaltezoProductUtils.SupportsSbas(Product)) return true;

            if (!_notValid)
            {
                // Check that there are no trackingmode/number of satellites type mismatches in controller
                SbasMode trackingMode = View.TrackingMode;
                int firstTrackedPrn = 0;
                int secondTrackedPrn = 0;
                GetTrackedSatellites(trackingMode, out firstTrackedPrn, out secondTrackedPrn);

                // The tracking mode and test mode come from the view, while the two PRNs come from
                // GetTrackedSatellites; the result is whatever Model.Save reports.
                return Model.Save(storageContainer, trackingMode, firstTrackedPrn, secondTrackedPrn, View.TestModeEnabled);
            }    
            return true;
        }

        #endregion

        #region utilities

        /// <summary>
        /// Encodes the tracking mode as two PRN values. Disabled gives 0 and 0, and Automatic gives
        /// -1 in both slots. Manual takes the first one or two PRNs from the view, padding with 0.
        /// For example, manual mode with view list [120, 124, 126] gives 120 and 124, and the third
        /// entry is dropped.
        /// </summary>
        private void GetTrackedSatellites(SbasMode trackingMode, out int firstTrackedPrn, out int secondTrackedPrn)
        {
            firstTrackedPrn = 0;
            secondTrackedPrn = 0;
            
            switch (trackingMode)
            {
                case SbasMode.Disabled:
                    firstTrackedPrn = 0;
                    secondTrackedPrn = 0;
                    break;
                case SbasMode.Automatic:
                    firstTrackedPrn = -1;
                    secondTrackedPrn = -1;
                    break;
                case SbasMode.Manual:
                    IList<int> trackedSatellites = View.TrackedSatellites;
                    // No satellites tracked
                    if (trackedSatellites.Count == 0)
                    {
                        firstTrackedPrn = 0;
                        secondTrackedPrn = 0;
                    }
                    // saved - 1 satellite tracked
                    else if (trackedSatellites.Count == 1)
                    {
                        firstTrackedPrn = trackedSatellites[0];
                        secondTrackedPrn = 0;
                    }
                    // saved - 2 satellites tracked
                    else
                    {
                        firstTrackedPrn = trackedSatellites[0];
                        secondTrackedPrn = trackedSatellites[1];
                    }

                    break;
                // Any other mode keeps the 0 and 0 set at the top of the method.
                default:
                    break;
            }
        }

        #region IController Members

        /// <summary>
        /// For unsupported products, only the not-available view is shown and the SBAS view is left
        /// alone.
        /// </summary>
        public void ShowView()
        {
            if(!TaltezoProductUtils.SupportsSbas(Product))
            {
				_notAvailableView.Show();
                return;
            }  
            _view.ShowView();
        }

        public void HideView()
        {
            if (!TaltezoProductUtils.SupportsSbas(Product))
            {
                _notAvailableView.Hide();
                return;
            }
            _view.HideView();
        }

        /// <summary>
        /// Both views are disposed, including the not-available view created in the constructor.
        /// </summary>
        public void ShutDown()
        {
            if (_view != null)
            {
                _view.Dispose();
            }
            if (_notAvailableView != null)
            {
                _notAvailableView.Dispose();
            }
        }
        #endregion
        #endregion

        #region helpers

        /// <summary>
        /// Each satellite is added with its PRN, tracked flag and system, so the view can group
        /// satellites by system.
        /// </summary>
        private void PopulateView(ICollection<SbasSatellite> satellites, SbasSystem system)
        {
            if (satellites != null)
            {
                foreach (SbasSatellite sat in satellites)
                {
                    View.AddSatellite(sat.Prn, sat.Tracked, system);
                }
            }
        }

        #endregion
    }
}
