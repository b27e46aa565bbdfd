using System;
using Taltezo.HmiLib.Media;

namespace Taltezo.HmiLib.Utils.UsbSourceSelector
{
    /// <summary>
    /// Watches the removable (USB) drives, or the internal fixed drives, and shows the selected
    /// one in the selector view; the view's switch button moves the selection to the next drive.
    /// Ready tells whether a selected drive can be written to.
    /// </summary>
    public class UsbSourceSelectorController
    {
        private readonly UsbSourceSelectorView _view;
        private readonly bool _internalMedia;
        private MediaBase _media;
        private bool _ready;

        public event EventHandler ReadyStateChanged;

        /// <param name="view">The selector view to show the drive in.</param>
        /// <param name="internalMedia">Watch the internal fixed drives instead of the USB drives.</param>
        public UsbSourceSelectorController(UsbSourceSelectorView view, bool internalMedia)
        {
            _view = view;
            _internalMedia = internalMedia;
        }

        public bool Ready
        {
            get { return _ready; }
        }

        /// <summary>
        /// Root folder of the selected drive; null without one.
        /// </summary>
        public string SelectedRootFolder
        {
            get
            {
                Media.Media selected = _media != null ? _media.SelectedMedia : null;
                return selected != null ? selected.RootFolder : null;
            }
        }

        /// <summary>
        /// Starts watching the drives (again, after Shutdown).
        /// </summary>
        public void Initialize()
        {
            Shutdown();
            _media = _internalMedia ? (MediaBase)new InternalMedia() : new UsbMedia();
            _media.MediaListChanged += OnMediaListChanged;
            if (_view != null)
                _view.SwitchMediaButtonPressed += OnSwitchMediaButtonPressed;
            _media.StartMediaListener();
            UpdateState();
        }

        public void Shutdown()
        {
            if (_media != null)
            {
                _media.MediaListChanged -= OnMediaListChanged;
                _media.StopMediaListener();
                _media = null;
            }
            if (_view != null)
                _view.SwitchMediaButtonPressed -= OnSwitchMediaButtonPressed;
        }

        private void OnMediaListChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void OnSwitchMediaButtonPressed(object sender, EventArgs e)
        {
            if (_media != null)
            {
                _media.SwitchSelectedMedia();
                UpdateState();
            }
        }

        private void UpdateState()
        {
            MediaBase media = _media;
            Media.Media[] list = media != null ? media.MediaList : new Media.Media[0];
            Media.Media selected = media != null ? media.SelectedMedia : null;
            bool ready = selected != null && selected.IsReady;
            if (_view != null)
            {
                _view.SwitchMediaButtonVisible = list.Length > 1;
                _view.EnableSwitchMediaButton = list.Length > 1;
                _view.MediaStatus = selected == null
                    ? (_internalMedia ? "No drive found" : "No USB stick found")
                    : string.Format("{0} ({1})", string.IsNullOrEmpty(selected.VolumeLabel) ? selected.Name : selected.VolumeLabel, selected.RootFolder);
            }
            if (ready != _ready)
            {
                _ready = ready;
                if (ReadyStateChanged != null)
                    ReadyStateChanged(this, EventArgs.Empty);
            }
        }
    }
}
