/*
 * Acts as the borderless, maximised application window: a top bar of name, clock, optional extra
 * panels, an alarm/warning area and a menu, above a large main area and two stacked right-hand
 * areas that each host one ComponentBase view. OnResize sizes the top bar as fractions of the
 * window, then ResizeViews places the three content panels below it, and ResizeMainPanel stacks
 * any main-view bars above and below the main view inside MainPanel. Every hosted view gets the
 * same ApplicationContext, created in the constructor, which also holds a reference back to this
 * form and its menu panel. Closing is refused unless AllowClose is set, and ShowDlg marshals
 * dialogs onto the UI thread and centres them over the main view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Services;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls.MenuPanel;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using System.Drawing;
using Taltezo.Services.Win32;
using Taltezo.UI.Controls.EventList;
using Taltezo.UI.Forms;
using Taltezo.UI.Views;
using System.Linq;
using ApplicationContext = Taltezo.Services.AppFramework.ApplicationContext;

namespace Taltezo.UI.Forms
{
    internal partial class MainForm : Form, ICaldeviaAppWindow
    {
        /// <summary>
        /// Views currently hosted in TopPanel, BottomPanel and MainPanel; null until first
        /// assigned, and the property setters never put null back.
        /// </summary>
        private ComponentBase                   topright;
        private ComponentBase                   bottomright;
        private ComponentBase                   mainview;
        /// <summary>
        /// Bars stacked around the main view; every change to them re-runs ResizeMainPanel through
        /// the handlers hooked up in the constructor.
        /// </summary>
        private MainViewBarCollection           mainviewBars;
        private ApplicationContext              appcontext;
        /// <summary>
        /// Extra top-bar panels added through AddPanel, laid out left to right after the clock in
        /// OnResize.
        /// </summary>
        private List<CaldeviaShadePanel>             panels           = new List<CaldeviaShadePanel>();
        /// <summary>
        /// The date preference; appcontext_DataSourceCategoryChanged restores it whenever the
        /// category is anything other than Simulation.
        /// </summary>
        private bool                            displayDate;
        private bool                            closing;
        private bool                            allow_close      = false;
        /// <summary>
        /// Shares its bounds with the alarm panel (copied in OnResize), and OnWarningStateChanged
        /// shows exactly one of the two.
        /// </summary>
        private TopBarWarningPanel              warningPanel     = new TopBarWarningPanel() { Visible = false };

        public MainForm()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            warningPanel.WarningStateChanged += this.OnWarningStateChanged;
            // Added before InitializeComponent, so it holds the first slot in Controls and
            // therefore the front of the z-order.
            this.Controls.Add(warningPanel);
            InitializeComponent();

            appcontext = new ApplicationContext();
            // Overrides the designer's client size, which is why OnResize lays out again instead
            // of relying on designer positions.
            this.Size = new Size(1024, 768);
            appcontext.InternalMenuPanel = MenuPanel;
            appcontext.MainForm = this;
            displayDate = true;

            // Reading Handle creates the window handle if it does not exist yet, so the screen
            // size can be measured through a Graphics tied to it and stored on the context.
            if (this.Handle != IntPtr.Zero)
            {
                Graphics g = Graphics.FromHwnd(this.Handle);
                appcontext.ScreenSize = new Size(
                    Gdi32.GetWidthOfScreen(g),
                    Gdi32.GetHeightOfScreen(g)
                    );
                g.Dispose();
            }

            // KeyPreview lets OnKeyDown see Escape before the focused child control does.
            this.KeyPreview = true;
            this.WindowState = FormWindowState.Maximized;
            this.DoubleBuffered = true;
            this.MainPanel.Resize += MainPanel_Resize;
            this.Disposed += MainForm_Disposed;

            mainviewBars = new MainViewBarCollection(MainPanel);
            
            mainviewBars.BarVisibilityChanged += mainviewBars_BarVisibilityChanged;
            mainviewBars.BarActiveChanged += mainviewBars_BarActiveChanged;
            mainviewBars.BarLocationChanged += mainviewBars_BarLocationChanged;
            mainviewBars.AllBarsRemoved += mainviewBars_AllBarsRemoved;
            mainviewBars.BarAdded += mainviewBars_BarAdded;
            mainviewBars.BarRemoved += mainviewBars_BarRemoved;
            appcontext.DataSourceCategoryChanged += appcontext_DataSourceCategoryChanged;
        }
        /// <summary>
        /// Swaps which of the two overlapping panels is visible, driven by the warning panel's own
        /// HasWarning state.
        /// </summary>
        void OnWarningStateChanged(object sender, EventArgs e)
        {
            if (warningPanel.HasWarning)
            {
                this._topbarAlarmPanel.Visible = false;
                this.warningPanel.Visible = true;
            }
            else
            {
                this.warningPanel.Visible = false;
                this._topbarAlarmPanel.Visible = true;
            }
        }
        /// <summary>
        /// In Simulation the date is hidden whatever displayDate says; any other category restores
        /// the stored preference.
        /// </summary>
        void appcontext_DataSourceCategoryChanged(object sender, EventArgs e)
        {
            SystemDataSourceCategory cat = appcontext.DataSourceCategory;
            if (cat == SystemDataSourceCategory.Simulation)
            {
                this.SystemTimePanel.ShowDate = false;
            }
            else
            {
                SystemTimePanel.ShowDate = displayDate;
            }
        }
        void MainForm_Disposed(object sender, EventArgs e)
        {
            mainviewBars.Dispose();
        }
        /// <summary>
        /// All of these handlers funnel into ResizeMainPanel, so a panel resize or any bar being
        /// added, removed, moved, shown or activated re-stacks the bars and the main view.
        /// </summary>
        void MainPanel_Resize(object sender, EventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_BarVisibilityChanged(object sender, MainViewBarCollectionEventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_BarActiveChanged(object sender, MainViewBarCollectionEventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_BarLocationChanged(object sender, MainViewBarCollectionEventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_BarRemoved(object sender, MainViewBarCollectionEventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_BarAdded(object sender, MainViewBarCollectionEventArgs e)
        {
            ResizeMainPanel();
        }
        void mainviewBars_AllBarsRemoved(object sender, EventArgs e)
        {
            ResizeMainPanel();
        }
        public string ApplicationName
        {
            get 
            {
                return SystemNamePanel.SystemName;
            }
            set 
            {
                // The name panel's content changes, so the top bar is laid out again through
                // OnResize.
                SystemNamePanel.SystemName = value;
                this.OnResize(new EventArgs());
            }
        }
        public SystemMode ApplicationMode
        {
            get 
            {
                return this.SystemNamePanel.SystemMode;
            }
            set
            {
                SystemNamePanel.SystemMode = value;
            }
        }
        internal bool DisplayDate
        {
            get { return displayDate; }
            // SystemTimePanel is only touched when the value actually changes.
            set 
            { 
                if (displayDate != value)
                {
                    displayDate = value;
                    this.SystemTimePanel.ShowDate = value;
                }
            }
        }
        internal bool LicenseStatus
        {
            get
            {
                return warningPanel.LicenseOK;
            }
            set
            {
                // The message box appears only on a change to false; setting false again while
                // already false shows nothing, and the call blocks until it is dismissed.
                if (warningPanel.LicenseOK != value)
                {
                    warningPanel.LicenseOK = value;

                    if (!value)
                    {
                        CaldeviaMessageBox.Show("You have no valid license for this product", "Invalid license",
                            MessageButtons.OK, MessageIcons.Stop);
                    }
                }
            }
        }
        internal bool ConnectionStatus
        {
            get
            {
                return warningPanel.ConnectionOK;
            }
            set
            {
                // Every assignment is passed straight to the warning panel, whether or not it
                // changes.
                warningPanel.ConnectionOK =  value;
            }
        }
        public ComponentBase TopRightView
        {
            get { return topright; }
            set
            {
                // Null or the view already shown is ignored, so this property cannot empty the
                // panel.
                if (value == null || value == topright)
                    return;

                if (topright != null)
                {
                    TopPanel.Controls.Remove(topright);
                    // The outgoing view is removed and told to shut down before the new one is
                    // attached.
                    topright.RaiseShutdownEvent(this);
                }

                topright = value;
                TopPanel.Controls.Add(topright);
                topright.Dock = DockStyle.Fill;
                topright.Visible = true;
                topright.AppContext = appcontext;

                // Layout and context are set before the initialised event, so its handlers see the
                // view's final size and AppContext.
                ResizeViews();
                topright.RaiseInitialisedEvent(this);
            }
        }
        public ComponentBase BottomRightView
        {
            get { return bottomright; }
            set
            {
                // Same replacement order as TopRightView, applied to BottomPanel.
                if (value == null || value == bottomright)
                    return;

                if (bottomright != null)
                {
                    BottomPanel.Controls.Remove(bottomright);
                    bottomright.RaiseShutdownEvent(this);
                }

                bottomright = value;
                BottomPanel.Controls.Add(bottomright);
                bottomright.Dock = DockStyle.Fill;
                bottomright.Visible = true;
                bottomright.AppContext = appcontext;
                
                ResizeViews();
                bottomright.RaiseInitialisedEvent(this);
            }
        }
        public ComponentBase MainView
        {
            get
            {
                return mainview;
            }
            set
            {
                if (value == null || value == mainview)
                    return;

                if (mainview != null)
                {
                    MainPanel.Controls.Remove(mainview);
                    mainview.RaiseShutdownEvent(this);
                }

                mainview = value;
                // Unlike the right-hand views it is not docked here; ResizeMainPanel docks it to
                // fill, or places it between bars, before it is made visible.
                MainPanel.Controls.Add(mainview);
                ResizeMainPanel();
                mainview.Visible = true;
                mainview.AppContext = appcontext;

                ResizeViews();
                mainview.RaiseInitialisedEvent(this);
            }
        }
        public MainViewBarCollection MainViewBars
        {
            get
            {
                return mainviewBars;
            }
        }
        /// <summary>
        /// Only the setter is overridden; the getter is inherited from Form. The colour is pushed
        /// to the three content panels too.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                base.BackColor = value;
                TopPanel.BackColor = value;
                BottomPanel.BackColor = value;
                MainPanel.BackColor = value;
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Any click on the form's own surface closes open menus.
            MenuPanel.CloseMenus();
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // Paints the whole client area with the application's window-background brush after
            // the default background.
            e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, this.ClientRectangle);
        }
        internal void AddPanel(CaldeviaTopBarPanel panel)
        {
            panels.Add(panel);
            this.Controls.Add(panel);
            // Re-running OnResize gives the new panel its slot and shrinks the alarm area to
            // match.
            this.OnResize(EventArgs.Empty);
        }
        internal void ClearPanels()
        {
            foreach (var panel in panels)
            {
                this.Controls.Remove(panel);
            }
            panels.Clear();

            this.OnResize(EventArgs.Empty);
        }
        internal int PanelCount
        {
            get { return panels.Count; }
        }
        protected override void OnResize(EventArgs e)
        {
            // Example: a window 768 high gives a top bar 46 high (768 * 0.06 = 46.08). With a
            // client width of 1000 the menu is 200 wide at x = 800, and the name and clock are 100
            // wide at x = 0 and 100.
            int topHeight = (int)(this.Size.Height * 0.06);
            this.MenuPanel.Size = new Size(20 * this.ClientRectangle.Width / 100, topHeight);
            this.MenuPanel.Location = new Point(this.ClientRectangle.Width - MenuPanel.Width, 0);

            // new panels
            SystemNamePanel.Size = new Size((int)(this.ClientRectangle.Width * .1), topHeight);
            SystemNamePanel.Location = new Point(0, 0);

            SystemTimePanel.Size = new Size((int)(this.ClientRectangle.Width * .1), topHeight);
            SystemTimePanel.Location = new Point(SystemNamePanel.Width, 0);

            int x = this.SystemTimePanel.Right;

            // Extra panels use 10% of the outer Width, not the client width; with Width 1000 and
            // two panels, x moves from 200 to 400.
            foreach (CaldeviaTopBarPanel panel in panels)
            {
                panel.Size = new Size((int)(this.Width * 0.1), SystemNamePanel.Height);
                panel.Location = new Point(x, 0);
                x += panel.Width;
            }

            // The alarm area takes whatever lies between the last top-bar panel and the menu: 1000
            // - 400 - 200 = 400 in the example above.
            _topbarAlarmPanel.Size = new Size(this.ClientRectangle.Width - x - MenuPanel.Width, topHeight);
            _topbarAlarmPanel.Location = new Point(x, 0);

            warningPanel.Size = _topbarAlarmPanel.Size;
            warningPanel.Location = _topbarAlarmPanel.Location;

            // Top-bar sizes are set first because ResizeViews uses SystemNamePanel.Height as the
            // top of the content area.
            ResizeViews();
            base.OnResize(e);
        }
        /// <summary>
        /// Does nothing until a main view exists. With no bars the main view fills MainPanel;
        /// otherwise it is undocked and given explicit bounds between the top and bottom bars.
        /// </summary>
        private void ResizeMainPanel()
        {
            if (mainview == null)
                return;

            SuspendLayout();

            if (mainviewBars.Count > 0)
            {
                this.mainview.Dock = DockStyle.None;

                // Auto-sized bars use 3.5% of MainPanel's outer height, rounded; for a height of
                // 600 that is 21. Bars with a fixed size instead use bar.Height as a fraction of
                // the client height, so 0.1 of 600 gives 60.
                int barheight = (int)Math.Round(MainPanel.Height * 0.035);

                int y = 0;

                // Only bars that are at the top, visible and active take space; each is stacked
                // below the previous one, starting at y = 0.
                foreach (MainViewBar bar in mainviewBars.Where((candidate) =>
                    {
                        return candidate.Location == MainViewBarLocation.Top && candidate.Visible && candidate.Active;
                    }))
                {
                    bar.Control.Location = new Point(0, y);
                    if (bar.AutoSize)
                    {
                        bar.Control.Size = new Size(MainPanel.ClientSize.Width, barheight);
                    }
                    else
                    {
                        int height = (int)Math.Round(MainPanel.ClientSize.Height * bar.Height);
                        bar.Control.Size = new Size(MainPanel.ClientSize.Width, height);
                    }
                    y += bar.Control.Height;
                }

                // A deferred query, enumerated twice below: once to total the bottom height and
                // once to place the bars.
                var bottomBars = mainviewBars.Where((candidate) =>
                {
                    return candidate.Location == MainViewBarLocation.Bottom &&
                           candidate.Visible &&
                           candidate.Active;
                });

                int totalBarHeight = 0;

                foreach (MainViewBar bar in bottomBars)
                {
                    if (bar.AutoSize)
                    {

                        totalBarHeight += barheight;
                    }
                    else
                    {
                        int height = (int)Math.Round(MainPanel.ClientSize.Height * bar.Height);
                        totalBarHeight += height;
                    }
                }

                mainview.Location = new Point(0, y);
                // The main view takes the space left between the bars. With one auto top bar (21)
                // and one 0.1 bottom bar (60) in a 600-high client, it sits at y = 21 with height
                // 519, and the bottom bar starts at 540.
                mainview.Size = new Size(MainPanel.ClientSize.Width, MainPanel.ClientSize.Height - y - totalBarHeight);

                y = mainview.Bottom;

                foreach (MainViewBar bar in bottomBars)
                {
                    bar.Control.Location = new Point(0, y);
                    if (bar.AutoSize)
                    {
                        bar.Control.Size = new Size(MainPanel.ClientSize.Width, barheight);
                    }
                    else
                    {
                        int height = (int)Math.Round(MainPanel.ClientSize.Height * bar.Height);
                        bar.Control.Size = new Size(MainPanel.ClientSize.Width, height);
                    }

                    y += bar.Control.Height;
                }
            }
            else
            {
                this.mainview.Dock = DockStyle.Fill;
            }

            // SuspendLayout and ResumeLayout batch the many bound changes into a single layout
            // pass.
            ResumeLayout();
        }
        /// <summary>
        /// Example for a 1024 x 768 client with a 46-high top bar: MainPanel is at (3, 49), size
        /// 676 x 716; TopPanel is 339 x 358 at (682, 49); BottomPanel is 339 x 355 at (682, 410),
        /// leaving 3-pixel gaps.
        /// </summary>
        private void ResizeViews()
        {
            if (MainPanel != null)
            {
                MainPanel.Location = new Point(3, SystemNamePanel.Height + 3);

                if (mainview == null || !mainview.IsMaximised)
                {
                    MainPanel.Size = new System.Drawing.Size(this.ClientRectangle.Width * 2 / 3 - 6, this.ClientRectangle.Height - SystemNamePanel.Height - 6);
                }
                else
                {
                    // When maximised, MainPanel spans the full width less margins; the right
                    // panels are skipped below and keep their old bounds while hidden.
                    MainPanel.Size = new System.Drawing.Size(this.ClientRectangle.Width - 6, this.ClientRectangle.Height - 6 - SystemNamePanel.Height);
                }
            }
            if (TopPanel != null)
            {
                if (mainview == null || !mainview.IsMaximised)
                {
                    TopPanel.Size = new Size(this.ClientRectangle.Width - this.MainPanel.Width - 9, (this.ClientRectangle.Height - SystemNamePanel.Height) / 2 - 3);
                    TopPanel.Location = new Point(this.ClientRectangle.Width - TopPanel.Width - 3, SystemNamePanel.Height + 3);
                }
            }
            if (BottomPanel != null)
            {
                if (mainview == null || !mainview.IsMaximised)
                {
                    BottomPanel.Size = new Size(this.ClientRectangle.Width - this.MainPanel.Width - 9, (this.ClientRectangle.Height - SystemNamePanel.Height) / 2 - 6);
                    BottomPanel.Location = new Point(this.ClientRectangle.Width - BottomPanel.Width - 3, this.ClientRectangle.Height - BottomPanel.Height - 3);
                }
            }
        }
        protected override void OnKeyDown( KeyEventArgs e )
        {
            // Escape closes open menus, then normal key handling continues.
            if ( e.KeyCode == Keys.Escape )
                MenuPanel.CloseMenus();

            base.OnKeyDown( e );
        }
        public ApplicationContext AppContext
        {
            get { return appcontext; }
        }
        public IAlarmView TopBarAlarmPanel
        {
            get
            {
                return _topbarAlarmPanel;
            }
        }
        internal bool AllowClose
        {
            get
            {
                return allow_close;
            }
            set
            {
                allow_close = value;
            }
        }
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            closing = true;
            // Base runs first so Closing handlers fire; afterwards, unless AllowClose is true,
            // Cancel is forced on whatever those handlers chose.
            base.OnFormClosing(e);

            if (!AllowClose)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Expects MainView to be assigned. It hides both right panels, marks the view maximised
        /// and lets ResizeViews widen MainPanel.
        /// </summary>
        public void MaximiseMainView()
        {
            if (this.TopPanel != null)
                TopPanel.Visible = false;

            if (this.BottomPanel != null)
                BottomPanel.Visible = false;

            this.mainview.IsMaximised = true;
            ResizeViews();
        }
        /// <summary>
        /// Reverses MaximiseMainView: it shows the right panels again and returns MainPanel to two
        /// thirds of the width.
        /// </summary>
        public void RestoreMainView()
        {
            if (this.TopPanel != null)
                TopPanel.Visible = true;

            if (this.BottomPanel != null)
                BottomPanel.Visible = true;

            this.mainview.IsMaximised = false;
            ResizeViews();
        }
        /// <summary>
        /// Lets ShowDlg call itself through Invoke on the UI thread.
        /// </summary>
        private delegate DialogResult ShowDlgDelegate(DialogBox dialog);
        System.Windows.Forms.UserControl ICaldeviaAppWindow.DialogView
        {
            get { return this.MainView; }
        }
        public DialogResult ShowDlg(DialogBox dlg)
        {
            if (this.InvokeRequired)
            {
                // Called from another thread, the same method is re-run synchronously on the UI
                // thread and its result is returned here.
                return (DialogResult)this.Invoke(new ShowDlgDelegate(ShowDlg), new object[] { dlg });
            }

            // The dialog is centred on the main view's bounds, shifted by the form's screen
            // position, then clamped so its top-left corner is never off-screen.
            dlg.Location = DrawingUtils.CenterRectangle(dlg.Size, this.MainView.Bounds);
            dlg.Top += Top;
            dlg.Left += Left;

            if (dlg.Top < 0)
                dlg.Top = 0;

            if (dlg.Left < 0)
                dlg.Left = 0;

            // Shown modally with this form as owner; the call blocks until the dialog closes.
            DialogResult result = dlg.ShowDialog(this);
            return result;
        }

    }
}
