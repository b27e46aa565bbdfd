/*
 * Implements the main window as a passive view: the constructor creates a presenter bound to this
 * form, wires control events to handlers that re-raise them as the form's public events, and
 * exposes panels, buttons and visibility through properties for the presenter to drive. While
 * constructing, it shows a splash screen and then either starts a background version check, polled
 * by a timer that can end the process, or deletes two updater files. Close(bool) records
 * PromptBeforeClose before closing so that FormClosing subscribers can read it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VersionControl;
using CommonCode;
using System.Threading;
using System.IO;
using SR;

namespace TalteDor
{
    public class MainFormView : MainForm, IMainFormView
    {
        private VersionChecker myVersion;

        public event EventHandler buttonBackClick;
        public event EventHandler buttonHomeClick;

        public event EventHandler MainFormViewLoad;
        public event EventHandler exitToolStripMenuItemClick;
        public event FormClosingEventHandler MainFormClosing;

        /// <summary>
        /// Runs on the worker thread started in the constructor; myVersion stays null until this
        /// assignment completes, which the timer handler has to tolerate.
        /// </summary>
        private void threadVersionCheck()
        {
            myVersion = new VersionChecker();
            myVersion.bXmlVersionUpdate(GetType().Assembly.GetName().Name,
                GetType().Assembly.GetName().Version.ToString(), true, false);
        }

        /// <summary>
        /// Set by the caller; true starts the version check and the close timer, false deletes the
        /// updater files instead.
        /// </summary>
        bool m_bCheckForNewVersion = true;

        public MainFormView(bool bVersionCheck)
        {
            m_bCheckForNewVersion = bVersionCheck;
            IMainFormView view = this;
            // The presenter is built before any control events are wired, so it can subscribe to
            // this view's events in its own constructor.
            MainFormPresenter presenter = new MainFormPresenter(view);

            buttonBack.Click += new EventHandler(buttonBack_Click);
            buttonHome.Click += new EventHandler(buttonHome_Click);
            Icon = TalteDor.Properties.Resources.PribeTro;
            StartPosition = FormStartPosition.CenterScreen;

            Text = SharedResources.ApplicationNameVector;
            Load += new EventHandler(MainFormView_Load);
            // The splash is shown and painted synchronously on the UI thread because the
            // constructor blocks until it closes.
            SplashScreen sp = new SplashScreen();
            sp.StartPosition = FormStartPosition.CenterScreen;
            sp.ShowInTaskbar = false;
            sp.Show();
            sp.Update();

            if (m_bCheckForNewVersion)
            {
                Thread trd;
                trd = new Thread(threadVersionCheck);
                trd.Start();

                tmrClose.Tick += new EventHandler(tmrClose_Tick);
                tmrClose.Enabled = true;
            }
            else
            {
                // Paths are relative to the current working directory; File.Delete does not throw
                // for a missing file, and any other failure, such as a locked file, is ignored.
                try
                {
                    File.Delete("DorviVoUpdater.exe");
                    File.Delete("ElveNo.exe");
                }
                catch (Exception)
                {
                }

            }
            // Keeps the splash up for at least about 750 ms, forcing a repaint each pass because
            // the blocked UI thread handles no paint messages.
            for (int i = 0; i < 750; i++)
            {
                Thread.Sleep(1);
                sp.Refresh();
            }
            sp.SendToBack();
            sp.Close();
            FormClosing += new FormClosingEventHandler(MainFormView_FormClosing);
            exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
        }

        private void exitToolStripMenuItem_Click(object sender , EventArgs e)
        {
            if (exitToolStripMenuItemClick != null)
            {
                exitToolStripMenuItemClick(sender, e);
            }
        }

        private void MainFormView_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (MainFormClosing != null)
            {   
                MainFormClosing(sender, e);
            }
        }

        private void MainFormView_Load(object sender, EventArgs e)
        {
            if (MainFormViewLoad != null)
            {
                MainFormViewLoad(sender, e);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (buttonBackClick != null)
            {
                // Subscribers receive null for both sender and arguments.
                buttonBackClick(null, null);
            }
        }
        private void buttonHome_Click(object sender, EventArgs e)
        {
            if (buttonHomeClick != null)
            {
                buttonHomeClick(sender, e);
            }
        }

        public Control.ControlCollection panelControls_Controls
        {
            get { return panelControls.Controls; }
        }

        public void panelControls_Focus()
        {
            panelControls.Focus();
        }

        public bool buttonBack_Enabled
        {
            get { return buttonBack.Enabled; }
            set { buttonBack.Enabled = value; }
        }

        public bool MainFormVisible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        public Size panelControls_Size
        {
            get { return panelControls.Size; }
            set { panelControls.Size = (value); }
        }

        public Control.ControlCollection MainForm_Controls
        {
            get { return Controls; }
        }

        public Form parent
        {
            get { return this; }
        }

        /// <summary>
        /// Update forces an immediate repaint so the panel appears even if the UI thread stays busy
        /// afterwards.
        /// </summary>
        public void panelUpdate_BringToFront()
        {
            panelUpdate.Visible = true;
            panelUpdate.BringToFront();
            panelUpdate.Update();
        }

        public void panelUpdate_SendToBack()
        {
            panelUpdate.Visible = false;
            panelUpdate.SendToBack();
            panelUpdate.Update();
        }

        /// <summary>
        /// Both branches store the flag before base.Close raises FormClosing, so MainFormClosing
        /// handlers see the requested prompt setting.
        /// </summary>
        public void Close(Boolean ShowExitPrompt)
        {
            if (ShowExitPrompt)
            {
                PromptBeforeClose = true;
                base.Close();
            }
            else
            {
                PromptBeforeClose = false;
                base.Close();
            }
        }
        private void tmrClose_Tick(object sender, EventArgs e)
        {
            // myVersion is null until the worker thread assigns it, so early ticks end in the
            // caught NullReferenceException and the timer keeps polling.
            try
            {
                if (myVersion.bExitForNewVersion)
                {
                    // Ends the whole process at once with exit code 1, without going through the
                    // form's closing events.
                    Environment.Exit(1);
                }
                else if (!m_bCheckForNewVersion)
                {
                    tmrClose.Enabled = false;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        public Boolean PromptBeforeClose { get; set; }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormView));
            ((System.ComponentModel.ISupportInitialize)(this.buttonBack)).BeginInit();
            this.SuspendLayout();
            // 
            // MainFormView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(775, 570);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainFormView";
            ((System.ComponentModel.ISupportInitialize)(this.buttonBack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Explicit implementations route the interface calls to the Form's own Hide and Show.
        /// </summary>
        void IMainFormView.Hide() {
            Hide();
        }

        void IMainFormView.Show() {
            Show();
        }
    }
}
