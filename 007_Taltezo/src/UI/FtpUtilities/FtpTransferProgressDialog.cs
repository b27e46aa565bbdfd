/*
 * Progress dialog for a transfer. A background watcher thread polls an IThreadReporter every 50
 * ms, pushes its Progress to the progress bar, and closes the dialog once the reporter stops
 * running. Calls from other threads are marshalled to the UI thread with Invoke. The dialog
 * refuses to close until CloseDialog sets _shouldClose, and OnShown finishes a close that was
 * requested before the window existed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Taltezo.UI.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Services.FtpUtilities;

namespace Taltezo.UI.FtpUtilities
{
    public class FtpTransferProgressDialog : DialogBox
    {
        /// <summary>
        /// Set only by CloseDialog. While it is false, OnClosing cancels close attempts; once it is
        /// true, progress updates are dropped.
        /// </summary>
        private bool _shouldClose;
        private Thread _watcher;
        /// <summary>
        /// Stop flag checked by the watcher loop; set by StopThread, or by the watcher itself when
        /// it finishes.
        /// </summary>
        private bool _exit;

        public FtpTransferProgressDialog()
        {
            InitializeComponent();
            ShowStatusBar = false;
        }

        public void SetTitle(String title)
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate { SetTitle(title); });
            else
                Title = title;
        }

        public event EventHandler CancelClicked;
        private void cancelButton_Click(Object sender, EventArgs e)
        {
            if (CancelClicked != null)
                CancelClicked(this, e);
            // Stops the watcher before closing so it does not keep pushing updates to a closing
            // dialog.
            StopThread();
            CloseDialog();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = !_shouldClose;
        }

        public void UpdateProgress(int newProgress)
        {
            if (!_shouldClose)
            {
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate { UpdateProgress(newProgress); });
                else
                    progressBar.Value = newProgress;
            }
        }

        public void RegisterWithWatcher(IThreadReporter reporter)
        {
            if (reporter != null)
            {
                // A previous watcher is asked to stop before a new one is started.
                StopThread();
                _exit = false;
                _watcher = new Thread(WatcherThreadMain);
                _watcher.Start(reporter);
            }
        }

        public void CloseDialog()
        {
            try
            {
                if ( InvokeRequired )
                    Invoke((MethodInvoker)CloseDialog);
                else
                {
                    _shouldClose = true;
                    // Without a window handle Close is skipped; OnShown later sees the flag and
                    // closes then.
                    if ( IsHandleCreated )
                        Close();
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // To overcome a race condition when CloseDialog is called before handle is created
            if (_shouldClose)
            {
                StopThread();
                Close();
            }
        }

        private void StopThread()
        {
            if (_watcher != null && _watcher.IsAlive)
            {
                _exit = true;
                // Waits at most three seconds for the watcher to leave its loop.
                _watcher.Join( 3000 );
            }
        }

        private void WatcherThreadMain( object state )
        {
            while ( !_exit )
            {
                IThreadReporter reporter = state as IThreadReporter;
                if ( reporter != null )
                {
                    if ( reporter.IsRunning )
                    {
                        UpdateProgress( reporter.Progress );
                        Thread.Sleep( 50 );                        
                    }
                    else
                    {
                        // When the reporter stops, the bar is set to full before the dialog
                        // closes.
                        UpdateProgress( 100 );
                        CloseDialog();
                        _exit = true;
                    }
                }
                else
                {
                    // A state that is not an IThreadReporter closes the dialog at once.
                    CloseDialog();
                    _exit = true;
                }
            }
        }

        
#region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private CaldeviaProgressBar progressBar;
        private CaldeviaButton cancelButton;

        private void InitializeComponent()
        {
            progressBar = new CaldeviaProgressBar();
            cancelButton = new CaldeviaButton();
            SuspendLayout();
            //
            // cbClose
            //
            cbClose.Location = new Point(379, 5);
            //
            // progressBar
            //
            progressBar.Location = new Point(13, 38);
            progressBar.Maximum = 100;
            progressBar.Minimum = 0;
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(381, 23);
            progressBar.TabIndex = 1;
            progressBar.Value = 0;
            //
            // cancelButton
            //
            cancelButton.BackColor = Color.FromArgb(239, 239, 239);
            cancelButton.Enabled = false;
            cancelButton.FontColour = CaldeviaColourTypes.ControlText;
            cancelButton.FontType = CaldeviaFontTypes.Small;
            cancelButton.ForeColor = Color.Black;
            cancelButton.Location = new Point(161, 67);
            cancelButton.Name = "cancelButton";
            cancelButton.Pushed = false;
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.ToggleButton = false;
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Visible = false;
            cancelButton.Click += new EventHandler(cancelButton_Click);
            //
            // FtpTransferProgressDialog
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(406, 100);
            Controls.Add(progressBar);
            Controls.Add(cancelButton);
            Name = "FtpTransferProgressDialog";
            ShowCloseButton = true;
            ShowIcon = false;
            ShowStatusBar = true;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FtpTransferProgressDialog";
            Title = "FTP transfer in progress";
            Controls.SetChildIndex(cancelButton, 0);
            Controls.SetChildIndex(progressBar, 0);
            ResumeLayout(false);
        }

#endregion
    }
}
