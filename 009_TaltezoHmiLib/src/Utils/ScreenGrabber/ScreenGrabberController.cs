/*
 * Captures the desktop to PNG files, either on demand or on a timer that ticks once a second, and
 * later moves the stored dumps to a USB stick. The dialog assigned through View raises the button,
 * interval and enable events that drive the controller. A USB selector controller created for each
 * view reports whether removable media is ready. Each dump hides the dialog, copies the screen
 * into a bitmap, and saves it to a local folder or USB stick, or uploads it over FTP. Message
 * boxes and view visibility go through SynchronizingObject, because the timer callback runs off
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;
using Taltezo.Services.FtpUtilities;
using Taltezo.Services.HWP;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Forms;
using Button = System.Windows.Forms.Button;

namespace Taltezo.HmiLib.Utils.ScreenGrabber
{
    /// <summary>
    /// Controls grabbing screen dumps
    /// </summary>
    public class ScreenGrabberController : IDisposable
    {
        /// <summary>
        /// Signature of ShowMessage, so that it can be re-invoked through
        /// SynchronizingObject.Invoke with its four arguments boxed in an object array.
        /// </summary>
        private delegate DialogResult ShowDelegate(string message, string title, MessageButtons buttons, MessageIcons icon);

        /// <summary>
        /// Initial capacity, in bytes, of the memory stream a PNG is encoded into before FTP
        /// upload; the stream grows past it as needed.
        /// </summary>
        private const int BUFFER_SIZE = 8192;
        /// <summary>
        /// Smallest interval, in seconds, that OnIntervalChanged accepts as a timer period.
        /// </summary>
        private const int MIN_TIME = 1;


        private ScreenGrabberDialog _view;

        /// <summary>
        /// The view (UI)
        /// </summary>
        protected ScreenGrabberDialog View
        {
            get { return _view; }
            set 
            {
                // Detaching from the old view comes first, so events from a replaced or disposed
                // dialog no longer reach this controller; the old dialog is disposed here as well.
                if (_view != null)
                {
                    _view.TimedEnableChanged -= OnTimedEnableChanged;
                    _view.MakeScreenDumpClick -= OnMakeScreenDumpClick;
                    _view.TransferToUsbStickClick -= OnTransferToUsbStickClick;
                    _view.Disposed -= OnViewDisposed;
                    _view.Dispose();
                    _view = null;
                    _usbController.ReadyStateChanged -= OnUsbMediaReadyStateChanged;
                }

                if (value != null)
                {
                    // The new view is first loaded with the current settings, then subscribed. A
                    // fresh USB selector controller is built over the view's own selector control,
                    // so each dialog gets its own media tracking.
                    _view = value;
                    _view.TimedScreenDumpEnabled = EnableTimed;
                    _view.Interval = TimeSpan.FromSeconds(_timerPeriod);
                    // The USB-only notice is shown only on rack-mounted hardware and only while
                    // dumps go to the local file system.
                    _view.UseUsbStickOnly = UseUsbStickOnly && UseLocalFileSystem;
                    _view.DisplayMode(_instantScreenDumpOnly, MultiScreen);
                    _view.TimedEnableChanged += OnTimedEnableChanged;
                    _view.IntervalChanged += OnIntervalChanged;
                    _view.MakeScreenDumpClick += OnMakeScreenDumpClick;
                    _view.TransferToUsbStickClick += OnTransferToUsbStickClick;
                    _view.Disposed += OnViewDisposed;
                    _usbController = new Taltezo.HmiLib.Utils.UsbSourceSelector.UsbSourceSelectorController(_view.UsbSelectorView, false);
                    _usbController.ReadyStateChanged += OnUsbMediaReadyStateChanged;
                }
            }
        }
   
        /// <summary>
        /// Created stopped; EnableTimed and OnIntervalChanged set it to fire every 1000 ms, and
        /// OnTimerTick counts those ticks.
        /// </summary>
        private readonly System.Threading.Timer _timer;

        private bool _enabled;

        private bool _disposed;

        /// <summary>
        /// Set while a tick is being handled, so a tick that arrives during a slow dump is skipped
        /// instead of starting a second dump.
        /// </summary>
        private bool _processsingTimedRequest;

        /// <summary>
        /// Once set, it forces local storage no matter what NavEngineConnection.Local reports;
        /// MakeScreenDump sets it after an FTP upload fails.
        /// </summary>
        private bool _forceUseLocalFileSystem;

        private bool _instantScreenDumpOnly;

        /// <summary>
        /// Seconds counted since the last timed dump; it is compared with _timerPeriod on each
        /// tick.
        /// </summary>
        private int _clockCounter;

        private Taltezo.HmiLib.Utils.UsbSourceSelector.UsbSourceSelectorController _usbController;

        public bool InstantScreenDumpOnly 
        {
            get { return _instantScreenDumpOnly; }
            set
            {
                // Changes are pushed to an open view at once so it can switch between instant-only
                // and timed layouts.
                if (_instantScreenDumpOnly != value)
                {
                    _instantScreenDumpOnly = value;
                    if( View != null )
                    {
                        View.DisplayMode(value, MultiScreen);
                    }
                }
            }
        }

        /// <summary>
        /// Address of the FTP server, if <see cref="UseLocalFileSystem"/> is false
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Username of the FTP server, if <see cref="UseLocalFileSystem"/> is false
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Password of the FTP server, if <see cref="UseLocalFileSystem"/> is false
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Product
        /// </summary>
        public TaltezoProduct Product { get; set; }

        /// <summary>
        /// Synchronizing object
        /// </summary>
        public System.ComponentModel.ISynchronizeInvoke SynchronizingObject { get; set; }

        public bool UseLocalFileSystem
        {
            // The forced flag wins; otherwise local storage is used when the navigation engine
            // connection is local, and FTP is used when it is not.
            get
            {
                if (_forceUseLocalFileSystem) return true;
                return NavEngineConnection.Local;
            }
            set
            {
                _forceUseLocalFileSystem = value;
            }
        }
        
        private bool MultiScreen
        {
            get
            {
                // True when more than one monitor is attached; the view uses it to decide whether
                // to offer a primary-screen-only choice.
                return (Screen.AllScreens.Length > 1);
            }
        }

        public ScreenGrabberController()
        {
            // Both due time and period are Infinite, so no tick happens until timed dumps are
            // enabled.
            _timer = new System.Threading.Timer(OnTimerTick, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// destructor (invokes Dispose(false))
        /// </summary>
        ~ScreenGrabberController()
        {
            // Called with false, so only the disposed flag is set; the view and timer are not
            // touched from the finalizer.
            Dispose(false);
        }

        private string NewFileStart
        {
            get
            {
                // Shared prefix of every dump name; RetrieveImagesFromFtpServer lists remote files
                // with this prefix, so only this product's dumps are fetched.
                return TaltezoProductUtils.ToString(Product, true, true) + "_ScreenDump_";
            }
        }

        private string NewFileName
        {
            get
            {
                // The name is the prefix plus the GPS time to the second, with the time first; for
                // example, 14:05:09 gives "14-05-09_" followed by day, month and year, then
                // ".png".
                string fileNameWithInvalids = string.Format("{0}{1}.png", NewFileStart, GPSTime.Now.ToString("HH-mm-ss_dd-MM-yyyy", ENFormat.FrameworkCulture));
                string invalids = new string(Path.GetInvalidFileNameChars());
                // Every character that Path.GetInvalidFileNameChars reports is escaped into a
                // regex character class and then removed, so the product string cannot make the
                // file name unusable.
                Regex pattern = new Regex(string.Format("[{0}]", Regex.Escape(invalids)));
                return pattern.Replace(fileNameWithInvalids, string.Empty);
            }
        }

        private static string LocalScreenDumpDirectory
        {
            get
            {
                // Drives are tried in order E, then D, then C; C is used whenever neither E nor D
                // is reported as an available fixed drive.
                if (TaltezoPathUtil.IsFixedDriveAvailable("E"))
                {
                    return @"E:\user\system\cfg\misc";
                }

                if (TaltezoPathUtil.IsFixedDriveAvailable("D"))
                {
                    return @"D:\user\system\cfg\misc";
                }

                return @"C:\user\system\cfg\misc";
            }
        }

        private string RemoteScreenDumpDirectory
        {
            get
            {
                // VMS and HMS products keep dumps in a top-level "misc" folder on the FTP server;
                // all other products use "system/cfg/misc".
                if (TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product))
                {
                    return "misc";
                }
                else
                {
                    return "system/cfg/misc";
                }
            }
        }

        /// <summary>
        /// Seconds between timed dumps; 600 ticks at one per second gives a dump about every ten
        /// minutes.
        /// </summary>
        private int _timerPeriod = 600;

        public bool EnableTimed
        {
            get { return _enabled; }
            set 
            {
                if (value != _enabled)
                {
                    // Turning timed dumps on takes one dump right away, then starts ticking
                    // immediately at one-second intervals; turning them off stops the timer. The
                    // counter is reset in both cases.
                    if (value)
                    {
                        MakeScreenDump(false, true);
                        _timer.Change(0, 1000);
                    }
                    else
                    {
                        _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                    _clockCounter = 0;
                    _enabled = value; 
                }
            }
        }

        private static bool UseUsbStickOnly
        {
            get 
            {
                // Rack-mounted units save dumps only to a ready USB stick, never to the
                // fixed-drive folder.
                return (BSP.FormFactor == BSP.HWPFormFactor.RACKMOUNTED);
            }
        }

        private Rectangle SourceRectangle
        {
            get
            {
                // Either the primary monitor alone or the union of every monitor's bounds; for two
                // 1920x1080 screens side by side starting at (0,0) the union is 3840x1080.
                if (_view.PrimaryScreenOnly)
                {
                    return Screen.PrimaryScreen.Bounds;
                }
                else
                {
                    Rectangle sourceRectangle = Rectangle.Empty;
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        sourceRectangle = Rectangle.Union(sourceRectangle, screen.Bounds);
                    }
                    return sourceRectangle;
                }
            }
        }

        #region public methods

        /// <summary>
        /// Shows modal view
        /// </summary>
        /// <param name="screenGrabberDialog">view</param>
        public void ShowScreenGrabberModal(ScreenGrabberDialog screenGrabberDialog)
        {
            // The using block disposes the dialog when the modal call returns, after View = null
            // has detached it.
            using (screenGrabberDialog)
            {
                View = screenGrabberDialog;
                // Initialize is called after the View assignment, because the setter is what
                // creates _usbController.
                _usbController.Initialize();
                CaldeviaApplication.ShowDialog(View);
                View = null;
            }
        }

        /// <summary>
        /// Shows modeless view
        /// </summary>
        /// <param name="screenGrabberDialog">view</param>
        public void ShowScreenGrabberModeless(ScreenGrabberDialog screenGrabberDialog)
        {
            // Only one modeless dialog is kept; a visible earlier one is closed before the new one
            // takes its place.
            if( View != null )
            {
                // is it visible?
                if (View.Visible)
                {
                    View.Close();
                }
            }

            View = screenGrabberDialog;
            View.TopMost = true;
            // Closing a modeless dialog runs OnViewClosed, which stops timed dumps and releases
            // the view; the modal path relies on the using block instead.
            View.FormClosed += OnViewClosed;
            _usbController.Initialize();
            CaldeviaApplication.ShowDialogModeless(View);            
        }

        private void OnViewClosed(object sender, FormClosedEventArgs e)
        {
            // USB tracking is shut down and the timer is stopped before the view is released, so
            // no tick or media event reaches a closed dialog.
            _usbController.Shutdown();
            EnableTimed = false;
            View.Dispose();
            View = null;
        }

        /// <summary>
        /// Make a screen dump
        /// </summary>
        /// <param name="transferSilent">whether to transfer silently</param>
        /// <param name="hideDialog">hide dialog while transfering dump to local filesystem (or USB stick)</param>
        public void MakeScreenDump(bool transferSilent, bool hideDialog)
        {
            // The dialog is hidden and pending paint messages are processed before capture, so the
            // dialog does not appear in the dump; it is shown again afterwards.
            if (hideDialog)
            {
                SureHideView();
                Application.DoEvents();
                MakeScreenDump(transferSilent);
                SureShowView();
            }
            else
            {
                MakeScreenDump(transferSilent);
            }
        }

        /// <summary>
        /// Transfer all screen dumps to removable media
        /// </summary>
        public void TransferScreenDumps()
        {            
            // Nothing is transferred unless the USB selector reports ready media; the selected
            // root folder becomes the destination.
            if (_usbController.Ready)
            {
                string[] transferredFileList;
                if (UseLocalFileSystem)
                {
                    // On failure, the copy step returns without deleting anything, so the
                    // originals remain on the system.
                    if (!RetrieveImagesFromLocalDisk(_usbController.SelectedRootFolder, out transferredFileList))
                    {
                        ShowWarning("Unable to transfer screen dumps from local disk", "Error", MessageButtons.OK);
                        return;
                    }
                    // Only the files reported as copied are offered for deletion.
                    DeleteFilesOnLocalDisk(transferredFileList);
                }
                else
                {
                    if (!RetrieveImagesFromFtpServer(_usbController.SelectedRootFolder, out transferredFileList))
                    {
                        ShowWarning("Unable to transfer screen dumps from PU", "Error", MessageButtons.OK);
                        return;
                    }
                    // The list holds only files whose download succeeded, and it is used only when
                    // every download succeeded.
                    DeleteFilesOnFtpServer(transferredFileList);
                }
            }
            else
            {
                ShowWarning("No removable media was found. Insert USB stick and try again", "Missing removable media", MessageButtons.OK);
            }
        }

        private void DeleteFilesOnLocalDisk(string[] filePaths)
        {
            // Deletion needs both a non-empty list and a Yes answer. ShowMessage returns Cancel
            // when no SynchronizingObject is set, so in that case nothing is deleted.
            if (filePaths.Length > 0 && ShowMessage("Delete screen dumps from system?", "Delete screen dumps", MessageButtons.YesNo, MessageIcons.Question) == DialogResult.Yes)
            {
                try
                {
                    string deletedFilePath;
                    foreach (string filePath in filePaths)
                    {
                        // A failed delete shows a warning and moves on to the next file, so one
                        // locked file does not stop the others.
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (IOException)
                        {
                            deletedFilePath = Path.GetFileName(filePath);
                            ShowWarning("Failed to delete " + deletedFilePath, "Error while deleting", MessageButtons.OK);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            deletedFilePath = Path.GetFileName(filePath);
                            ShowWarning("Failed to delete " + deletedFilePath, "Error while deleting", MessageButtons.OK);
                        }
                    }
                }
                catch (IOException)
                {
                    ShowWarning("Failed to retrieve list of screen dumps", "Error retrieving files", MessageButtons.OK);
                }
                catch (UnauthorizedAccessException)
                {
                    ShowWarning("Failed to retrieve list of screen dumps", "Error retrieving files", MessageButtons.OK);
                }
            }
        }

        private void DeleteFilesOnFtpServer(string[] filePaths)
        {
            if (filePaths.Length > 0 && ShowMessage("Delete screen dumps from system?", "Delete screen dumps", MessageButtons.YesNo, MessageIcons.Question) == DialogResult.Yes)
            {
                string errorMessage;
                // One FTP session is opened for the whole batch and closed after the last delete;
                // if it cannot connect, the error text from BeginSession is shown.
                FTPConnection session = FtpSession.BeginSession(Address, Username, Password, out errorMessage);
                if (session != null && session.IsConnected)
                {
                    foreach (string filePath in filePaths)
                    {
                        using (FtpDeleteFileWorker deleteFile = new FtpDeleteFileWorker(filePath, session, "Deleting " + Path.GetFileName(filePath)))
                        {
                            // Each delete runs synchronously, so files are removed one at a time
                            // in list order.
                            deleteFile.RunWorkerSynchronous();
                            if (deleteFile.FtpResult != FtpBackgroundWorkerResult.Success)
                            {
                                ShowWarning("Failed to delete " + Path.GetFileName(filePath), "Error while deleting", MessageButtons.OK);
                            }
                        }
                    }
                    FtpSession.EndSession(session);
                }
                else
                {
                    ShowWarning("Failed to connect to FTP server: " + errorMessage, "Connection failed", MessageButtons.OK);
                }
            }
        }

        #endregion

        #region private methods

        private void MakeScreenDump(bool transferSilent)
        {
            // The captured bitmap is disposed when the using block ends, including when a fallback
            // save is attempted.
            using (Image screen = CopyScreen())
            {
                if (UseLocalFileSystem)
                {
                    // A failed local save is reported unless the dump is silent; there is no FTP
                    // fallback in this direction.
                    if (!TransferImageToLocalDisk(screen) && !transferSilent)
                    {
                        CaldeviaMessageBox.Show("Unable to save screen dump to local disk/USB stick", "Error", MessageButtons.OK, MessageIcons.Warning);
                    }
                }
                else
                {
                    if (!TransferImageToFtpServer(screen, transferSilent))
                    {
                        if (!transferSilent)
                        {
                            // After a failed FTP upload that is not silent, the user can switch to
                            // local storage. Saying Yes sets the forced flag, so later dumps also
                            // go local.
                            if( ShowWarning("Unable to transfer screen dump to PU. Try local file system or USB stick?", "Error", MessageButtons.YesNo) == DialogResult.Yes )
                            {
                                // retry on local file system or USB stick if available
                                UseLocalFileSystem = true;
                                if (!TransferImageToLocalDisk(screen))
                                {
                                    ShowWarning("Unable to save screen dump to local disk/USB stick", "Error", MessageButtons.OK);
                                }
                            }
                        }
                        else
                        {
                            // A failed silent (timed) upload quietly switches to local storage for
                            // later dumps; this dump itself is not saved again.
                            UseLocalFileSystem = true;
                        }
                    }
                }
            }
        }

        private void OnTimerTick(object state)
        {
            // Runs on a thread-pool thread once a second; the flag makes overlapping ticks return
            // at once.
            if (!_processsingTimedRequest)
            {
                _processsingTimedRequest = true;

                if (_view != null && EnableTimed)
                {
                    _clockCounter++;
                    _view.CountDown(_clockCounter);

                    // Make screenshot
                    if (_clockCounter % (_timerPeriod) == 0)
                    {
                        MakeScreenDump(true, true);
                        _clockCounter = 0;
                    }
                }

                _processsingTimedRequest = false;
            }
        }

        /// <summary>
        /// Copy screen
        /// </summary>
        /// <returns>copy of desktop image/screenshot</returns>
        private Image CopyScreen()
        {
            // The rectangle is read once, so size and origin come from the same monitor layout
            // even if it changes during the copy.
            Rectangle sourceRectable = SourceRectangle;

            // Set up the bitmap to be the size of the screen (or form)
            Bitmap bmp = new Bitmap(sourceRectable.Width, sourceRectable.Height, PixelFormat.Format32bppArgb);

            // Draw the screen (or form) to the bitmap
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Copies screen pixels from the rectangle's origin to the bitmap's top-left
                // corner; the caller owns and disposes the returned bitmap.
                g.CopyFromScreen(sourceRectable.X, sourceRectable.Y, 0, 0, sourceRectable.Size, CopyPixelOperation.SourceCopy);
            }
            return bmp;
        }

        private bool TransferImageToLocalDisk(Image image)
        {
            string fileDirectory = string.Empty;
            // On rack-mounted units, a missing or not-ready USB stick makes the save fail before
            // any file name is built.
            if (UseUsbStickOnly)
            {
                if (_usbController.Ready)
                {
                    fileDirectory = _usbController.SelectedRootFolder;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                fileDirectory = LocalScreenDumpDirectory;
            }

            return TransferImageToLocalDisk(image, fileDirectory);
        }

        private bool TransferImageToLocalDisk(Image image, string fileDirectory)
        {
            // The name is taken before any file work, so the time in the name is the time the save
            // started.
            string fileName = NewFileName;
            try
            {
                // Errors from creating the directory, like those from saving below, are turned
                // into false.
                if (!Directory.Exists(fileDirectory))
                {
                    Directory.CreateDirectory(fileDirectory);
                } 
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }

            try
            {
                // ExternalException is the GDI+ save error; it, access errors and IO errors all
                // become false, so the caller decides whether to report them.
                image.Save(Path.Combine(fileDirectory, fileName), ImageFormat.Png);
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }

            return true;
        }

        private bool TransferImageToFtpServer(Image image, bool silent)
        {
            bool success = false;
            using (MemoryStream memoryStream = new MemoryStream(BUFFER_SIZE))
            {
                string fileName = NewFileName;
                string serverPath = Path.Combine(RemoteScreenDumpDirectory, fileName);

                // The PNG is fully encoded into memory, and Position is reset to zero so the
                // upload worker reads it from the first byte.
                image.Save(memoryStream, ImageFormat.Png);
                memoryStream.Flush();
                memoryStream.Position = 0;
                using (FtpUploadWorker uploadWorker = new FtpUploadWorker(Address, serverPath, memoryStream, Username, Password, true))
                {
                    // Silent is passed on to the worker, so timed dumps can fail without the
                    // worker raising its own messages.
                    uploadWorker.SimpleMode = false;
                    uploadWorker.Silent = silent;
                    uploadWorker.RunWorkerSynchronous();
                    memoryStream.Close();

                    success = (uploadWorker.FtpResult == FtpBackgroundWorkerResult.Success);
                }
            }

            return success;
        }

        /// <summary>
        /// The parameter named destination is the USB folder to copy to; destinationPath is the
        /// local dump folder being read from.
        /// </summary>
        private bool RetrieveImagesFromLocalDisk(string destination, out string[] filePaths)
        {
            bool success = false;
            string destinationPath = LocalScreenDumpDirectory;
            filePaths = new string[0];

            var transferredFiles = new System.Collections.Generic.List<string>();
            if (Directory.Exists(destinationPath))
            {
                // Every top-level PNG in the local folder is copied, not only ones with this
                // product's prefix, and a file already at the destination is overwritten.
                string[] files = Directory.GetFiles(destinationPath, "*.png", SearchOption.TopDirectoryOnly);
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        try
                        {
                            File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
                            transferredFiles.Add(file);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // The first failed copy returns false with filePaths still empty, so
                            // no file is offered for deletion even if some were already copied.
                            return false;
                        }
                        catch (IOException)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // An empty folder still counts as success; the returned list is empty, so the
                    // caller asks nothing about deleting.
                    ShowMessage("No screen dumps were found on the system", "No screen dumps", MessageButtons.OK, MessageIcons.Information);
                }

                filePaths = transferredFiles.ToArray();
                // A missing local folder leaves success false, and the caller reports it as a
                // transfer failure.
                success = true;
            }

            return success;
        }

        private bool RetrieveImagesFromFtpServer(string destination, out string[] filePaths)
        {
            bool success = false;
            filePaths = new string[0];

            string errorMessage;
            FTPConnection session = FtpSession.BeginSession(Address, Username, Password, out errorMessage);
            // One session is reused for listing and for all downloads, and it is ended once they
            // are done.
            if (session != null && session.IsConnected)
            {
                string fileNamePattern = NewFileStart + "*.png";
                FtpFileListWorker listWorker = new FtpFileListWorker(session, RemoteScreenDumpDirectory, fileNamePattern, "Retrieving screen dump list", false);
                listWorker.SimpleMode = false;
                FTPFile[] images = listWorker.GetFileList();
                List<string> transferedFiles = new List<string>(images.Length);
                // A failed listing skips the downloads, and the method returns false with an empty
                // list.
                success = (listWorker.FtpResult == FtpBackgroundWorkerResult.Success);
                listWorker.Dispose();

                if (success)
                {
                    if (images.Length > 0)
                    {
                        foreach (FTPFile image in images)
                        {
                            string tempFilePath = Path.Combine(destination, image.Name);
                            try
                            {
                                // Each remote file is written into a new file of the same name in
                                // the destination folder, replacing any file already there.
                                using (FileStream serverImage = new FileStream(tempFilePath, FileMode.Create))
                                {
                                    using (FtpDownloadWorker downloadWorker = new FtpDownloadWorker(image.Path, serverImage, session, "Downloading " + image.Name, true))
                                    {
                                        downloadWorker.SimpleMode = false;
                                        downloadWorker.RunWorkerSynchronous();
                                        serverImage.Close();

                                        if (downloadWorker.FtpResult == FtpBackgroundWorkerResult.Success)
                                        {
                                            transferedFiles.Add(image.Path);
                                        }

                                        // A failed download or file error does not stop the loop,
                                        // but it clears success, so the caller deletes nothing
                                        // from the server.
                                        success &= (downloadWorker.FtpResult == FtpBackgroundWorkerResult.Success);
                                    }
                                }
                            }
                            catch (IOException)
                            {
                                success = false;
                            }
                            catch (UnauthorizedAccessException)
                            {
                                success = false;
                            }
                        }
                    }
                    else
                    {
                        ShowMessage("No screen dumps were found on the system", "No screen dumps", MessageButtons.OK, MessageIcons.Information);
                    }
                }
                
                // The list of successful downloads is returned even when success is false; the
                // caller uses it only when success is true.
                filePaths = transferedFiles.ToArray();
                FtpSession.EndSession(session);
            }
            else
            {
                ShowWarning("Failed to connect to FTP server: " + errorMessage, "Connection failed", MessageButtons.OK);
            }

            return success;
        }

        private void OnViewDisposed(object sender, EventArgs e)
        {
            // Routed through the View setter, so event handlers and the USB controller
            // subscription are removed when the dialog is disposed elsewhere.
            View = null;
        }

        private void OnTransferToUsbStickClick(object sender, EventArgs e)
        {
            TransferScreenDumps();
        }

        private void OnMakeScreenDumpClick(object sender, EventArgs e)
        {
            // Manual dumps are not silent, so save or upload failures are reported.
            MakeScreenDump(false, true);
        }

        private void OnIntervalChanged(object sender, EventArgs e)
        {
            // Only the minutes and seconds parts of the interval are used; for example, 10 minutes
            // 30 seconds gives 630.
            int newTimerPeriod = (_view.Interval.Minutes * 60 + _view.Interval.Seconds);
            // A zero interval disables the timed on/off control and keeps the previous period.
            if (newTimerPeriod >= MIN_TIME)
            {
                _view.TimerOnOffEnabled = !InstantScreenDumpOnly;
                _timerPeriod = newTimerPeriod;
                if (EnableTimed)
                {
                    // Ticking restarts at once. The counter is not reset, so a counter of 45 with
                    // a new period of 30 gives the next dump at 60.
                    _timer.Change(0, 1000);
                }
            }
            else
            {
                _view.TimerOnOffEnabled = false;
            }
        }

        private void OnTimedEnableChanged(object sender, EventArgs e)
        {
            // The view's checkbox state goes through EnableTimed, so enabling it also takes an
            // immediate dump.
            EnableTimed = _view.TimedScreenDumpEnabled;
        }

        private void SureHideView()
        {
            // Without a SynchronizingObject the dialog is not hidden at all, so it may appear in
            // the capture.
            if (SynchronizingObject == null)
            {
                return;
            }
            if (SynchronizingObject.InvokeRequired)
            {
                // Calls from the timer thread are re-run on the UI thread before the form is
                // touched.
                SynchronizingObject.Invoke(new MethodInvoker(SureHideView), null);
                return;
            }
            
            _view.Visible = false;

            // Messages are pumped until the form really reports hidden, checking every 50 ms.
            while (_view.Visible)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private void SureShowView()
        {
            // Mirrors SureHideView: marshals to the UI thread, then waits until the form reports
            // visible; without a SynchronizingObject it does nothing.
            if (SynchronizingObject != null)
            {
                if (SynchronizingObject.InvokeRequired)
                {
                    SynchronizingObject.Invoke(new MethodInvoker(SureShowView), null);
                    return;
                }

                _view.Visible = true;

                while (!_view.Visible)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
        }

        private DialogResult ShowMessage(string message, string title, MessageButtons buttons, MessageIcons icon)
        {
            if (SynchronizingObject != null)
            {
                if (SynchronizingObject.InvokeRequired)
                {
                    // Off the UI thread, the call is re-entered through Invoke with ShowDelegate,
                    // and the boxed result is cast back to DialogResult.
                    return (DialogResult)SynchronizingObject.Invoke(new ShowDelegate(ShowMessage), new object[] { message, title, buttons, icon });
                }
                return CaldeviaMessageBox.Show(message, title, buttons, icon);
            }
            // Cancel is returned without showing anything when no SynchronizingObject is set, so
            // Yes/No prompts never read as Yes.
            return DialogResult.Cancel;
        }

        private DialogResult ShowWarning(string message, string title, MessageButtons buttons)
        {
            return ShowMessage(message, title, buttons, MessageIcons.Warning);
        }

        private void OnUsbMediaReadyStateChanged(object sender, EventArgs e)
        {
            bool ready = _usbController.Ready;
            if (_view != null)
            {
                // The view's USB status indicator follows the selector's ready state; the event is
                // ignored while no view is attached.
                _view.ToggleUsbStickStatus(ready);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Managed members are released only on an explicit Dispose; the flag makes
                // repeated calls do nothing.
                if (disposing)
                {
                    if (_view != null)
                    {
                        _view.Dispose();
                    }
                    _timer.Dispose();
                }
                _disposed = true;
            }
        }

        #endregion
    }
}
