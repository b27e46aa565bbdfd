/*
 * Lays out a user control as a main area, a right strip and a lower strip. Their sizes, positions
 * and visibility are recomputed whenever the control is resized, a panel gains or loses a child
 * control, or one of the two layout properties changes. Every trigger funnels into ResizePanels,
 * which picks one of three strategies: a fixed two-thirds split shown in full while designing, the
 * same split with empty side panels hidden at run time, or each side panel sized to the extent of
 * its children. The Usage preference decides which side panel takes the bottom-right corner when
 * both are shown. A companion designer class exposes the three panels so controls can be dropped
 * into them in the forms designer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Taltezo.UI.Controls;
using System.Security.Permissions;
using System.Security;
using System.Drawing.Drawing2D;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// A ContentPlaceHolder is a container with a main panel, a right panel and a lower panel.
    /// The right and lower panels become visible when they hold controls and hide again when they are emptied.
    /// </summary>

    [Designer(typeof(ContentPlaceHolderDesigner))]
    public partial class ContentPlaceHolder : CaldeviaUserControl
    {
        /// <summary>
        /// Decides which side panel spans the corner: Right gives the right panel full height, any
        /// other value gives the lower panel full width.
        /// </summary>
        private PanelPreference _panelUsage;
        /// <summary>
        /// When true at run time, side panels are sized from the bounds of their child controls
        /// instead of the fixed two-thirds split.
        /// </summary>
        private bool _autoSizePanels;


        public ContentPlaceHolder()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the preference holds from here on but no relayout
            // runs until the next trigger.
            _panelUsage = PanelPreference.Right;
            BackColor = CaldeviaColours.WindowBackground;
        }

 
        [DefaultValue(PanelPreference.Right)]
        [Description("Tells if the right panel should occupy the entire height or if the lower panel should occupy the entire width.")]
        [Browsable(true)]
        public PanelPreference Usage
        {
            get { return _panelUsage; }
            set
            {
                // Relayout happens only on a real change, so assigning the same value repeatedly
                // costs nothing.
                if (_panelUsage != value)
                {
                    _panelUsage = value;
                    ResizePanels();
                }
            }
        }
     

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("Tells if the panel should autosize after their contents.")]
        public bool AutoSizePanels
        {
            get { return _autoSizePanels; }
            set
            {
                // Same change guard as Usage; switching modes immediately reruns the layout with
                // the other strategy.
                if (_autoSizePanels != value)
                {
                    _autoSizePanels = value;
                    ResizePanels();
                }
            }
        }

        /// <summary>
        /// Content visibility makes the designer serialize the panel's children into the owning
        /// form's code rather than create a new Panel.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel MainPanel
        {
            get { return mainPanel; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel RightPanel
        {
            get { return rightPanel; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel LowerPanel
        {
            get { return lowerPanel; }
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is updated before base.OnResize raises the Resize event, so handlers of that
            // event already see the new panel bounds.
            ResizePanels();
            base.OnResize(e);
        }

        private void OnPanelControlAddedOrRemoved(object sender, ControlEventArgs e)
        {
            // Shared by all three panels' ControlAdded and ControlRemoved events, so adding or
            // removing a child anywhere re-evaluates the layout.
            ResizePanels();
        }

        private void ResizePanels()
        {
            // Many size, location and visibility changes follow; suspending layout lets them apply
            // as one layout pass.
            SuspendLayout();
            if (DesignMode)
            {
                // In the designer both side panels stay visible, even when empty, so controls can
                // still be dropped into them.
                RelocatePanelsNormal();
                ResizePanelsForDesign();
            }
            else
            {
                if (AutoSizePanels)
                {
                    ResizePanelsAutoUse();
                }
                else
                {
                    RelocatePanelsNormal();
                    ResizePanelsForNormalUse();
                }
            }
            ResumeLayout();
        }

        private void RelocatePanelsNormal()
        {
            mainPanel.Location = ClientRectangle.Location;
            // Division happens before doubling. For a 660x477 client: 660/3=220 gives width 440,
            // and 477/3=159 gives height 318.
            mainPanel.Size = new Size(2 * (ClientSize.Width / 3), 2 * (ClientSize.Height / 3));
            // Right and lower panels start at the main panel's right and bottom edges. With the
            // example that is x=440 and y=318.
            rightPanel.Location = new Point(mainPanel.Right, ClientRectangle.Top);
            lowerPanel.Location = new Point(ClientRectangle.Left, mainPanel.Bottom);
        }

        private void ResizePanelsForDesign()
        {
            rightPanel.Visible = true;
            lowerPanel.Visible = true;
            // With the 660x477 example and Right preference, the right panel becomes 220x477 and
            // the lower one 440x159. Otherwise the lower panel becomes 660x159 and the right one
            // 220x318.
            if (_panelUsage == PanelPreference.Right)
            {
                rightPanel.Size = new Size(ClientSize.Width - mainPanel.Width, ClientSize.Height);
                lowerPanel.Size = new Size(ClientSize.Width - rightPanel.Width, ClientSize.Height 
                    - mainPanel.Height);
            }
            else
            {
                lowerPanel.Size = new Size(ClientSize.Width, ClientSize.Height - mainPanel.Height);
                rightPanel.Size = new Size(ClientSize.Width - mainPanel.Width,
                    ClientSize.Height - lowerPanel.Height);
            }
        }

        /// <summary>
        /// Relies on RelocatePanelsNormal having just set the main panel to the two-thirds size.
        /// Only the dimension next to a hidden side panel is stretched back to the full client.
        /// </summary>
        private void ResizePanelsForNormalUse()
        {
            if (rightPanel.Controls.Count > 0)
            {
                // The right panel gets full height when it is preferred, or when the lower panel
                // is empty and there is no contest for the corner.
                if (_panelUsage == PanelPreference.Right || lowerPanel.Controls.Count == 0)
                {
                    rightPanel.Visible = true;
                    rightPanel.Size = new Size(ClientSize.Width - mainPanel.Width, ClientSize.Height);
                    lowerPanel.Size = new Size(ClientSize.Width - rightPanel.Width, ClientSize.Height - mainPanel.Height);
                    lowerPanel.Visible = (lowerPanel.Controls.Count > 0);
                    // With no lower content, the main panel reclaims the bottom third and runs the
                    // full client height beside the right panel.
                    if (!lowerPanel.Visible)
                        mainPanel.Height = ClientSize.Height;
                }
                else
                {
                    lowerPanel.Visible = true;
                    lowerPanel.Size = new Size(ClientSize.Width, ClientSize.Height - mainPanel.Height);
                    rightPanel.Size = new Size(ClientSize.Width - mainPanel.Width, ClientSize.Height - lowerPanel.Height);
                    rightPanel.Visible = (rightPanel.Controls.Count > 0);
                    if (!rightPanel.Visible)
                        mainPanel.Width = ClientSize.Width;
                }
            }
            else
            {
                if (lowerPanel.Controls.Count > 0)
                {
                    lowerPanel.Visible = true;
                    // With only the lower panel in use, the main panel widens to the full client
                    // width. Its height stays at two thirds, leaving the lower third for the lower
                    // panel.
                    lowerPanel.Size = new Size(ClientSize.Width, ClientSize.Height - mainPanel.Height);
                    rightPanel.Visible = false;
                    mainPanel.Width = ClientSize.Width;
                }
                else
                {

                    // Both side panels are empty, so the main panel fills the whole client area.
                    mainPanel.Size = ClientSize;
                    rightPanel.Visible = false;
                    lowerPanel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Skips RelocatePanelsNormal. The main panel starts at the full client size, and each
        /// visible side panel's child extent is subtracted from it.
        /// </summary>
        private void ResizePanelsAutoUse()
        {
            mainPanel.Location = ClientRectangle.Location;
            Size mainPanelSize = ClientSize;
            Rectangle panelInnerControlsBound = CalculateInnerControlsBound(rightPanel);
            Rectangle lowerpanelInnerControlsBound = CalculateInnerControlsBound(lowerPanel);
            // An empty bound means the right panel has no children, so it takes no space.
            if (!panelInnerControlsBound.IsEmpty)
            {
                if (_panelUsage == PanelPreference.Right || lowerpanelInnerControlsBound.IsEmpty)
                {
                    // Example: a 660x477 client with right children reaching x=150 and lower
                    // children reaching y=100 under Right preference gives a 150x477 right panel.
                    // The main panel then becomes 510 wide.
                    rightPanel.Width = panelInnerControlsBound.Width;
                    rightPanel.Height = ClientSize.Height;
                    rightPanel.Visible = true;
                    mainPanelSize.Width = mainPanelSize.Width - rightPanel.Width;

                    if (!lowerpanelInnerControlsBound.IsEmpty)
                    {
                        lowerPanel.Visible = true;
                        lowerPanel.Width = ClientSize.Width - rightPanel.Width;
                        // Continuing the example, the lower panel becomes 510x100 and the main
                        // panel height drops to 377, placing the lower panel at y=377.
                        lowerPanel.Height = lowerpanelInnerControlsBound.Height;
                        mainPanelSize.Height = mainPanelSize.Height - lowerPanel.Height;
                    }
                    else
                    {
                        lowerPanel.Visible = false;
                    }
                }
                else
                {
                    lowerPanel.Visible = true;
                    lowerPanel.Width = ClientSize.Width;
                    lowerPanel.Height = lowerpanelInnerControlsBound.Height;
                    mainPanelSize.Height = mainPanelSize.Height - lowerPanel.Height;

                    if (!panelInnerControlsBound.IsEmpty)
                    {
                        rightPanel.Visible = true;
                        rightPanel.Width = panelInnerControlsBound.Width;
                        rightPanel.Height = ClientSize.Height - lowerPanel.Height;
                        mainPanelSize.Width = mainPanelSize.Width - rightPanel.Width;
                    }
                    else
                    {
                        rightPanel.Visible = false;
                    }
                }
            }
            else // rightPanel had no controls
            {
                if (!lowerpanelInnerControlsBound.IsEmpty)
                {
                    lowerPanel.Visible = true;
                    lowerPanel.Width = ClientSize.Width;
                    lowerPanel.Height = lowerpanelInnerControlsBound.Height;
                    mainPanelSize.Height = mainPanelSize.Height - lowerPanel.Height;
                    rightPanel.Visible = false;
                }
            }

            // The main panel's final size is whatever the visible side panels left over.
            mainPanel.Width = mainPanelSize.Width;
            mainPanel.Height = mainPanelSize.Height;

            // Side panels are positioned last because their locations depend on the main panel's
            // final edges.
            rightPanel.Location = new Point(mainPanel.Right, ClientRectangle.Top);
            lowerPanel.Location = new Point(ClientRectangle.Left, mainPanel.Bottom);
        }

        private Rectangle CalculateInnerControlsBound(Panel panel)
        {
            // Union with this empty start always includes the panel origin. A single child at
            // (10,5) sized 100x20 therefore yields (0,0,110,25), so a child's offset from the top
            // left counts toward the panel size.
            Rectangle union = Rectangle.Empty;

            foreach (Control control in panel.Controls)
            {
                union = Rectangle.Union(union, control.Bounds);
            }

            // Returns Rectangle.Empty when the panel has no children, which the callers test with
            // IsEmpty.
            return union;
        }

        private void OnMainPanelPaint(object sender, PaintEventArgs e)
        {
            // Outlines are drawn only in the designer, so empty panels remain visible and
            // identifiable there. Nothing is painted at run time.
            if (DesignMode)
            {
                using (Pen pen = new Pen(Color.LightGray))
                {
                    pen.DashStyle = DashStyle.Dash;
                    // Width and height are reduced by one so the right and bottom edges of the
                    // dashed line fall inside the panel.
                    e.Graphics.DrawRectangle(pen, mainPanel.Left, mainPanel.Top,
                        mainPanel.Width - 1, mainPanel.Height - 1);
                    e.Graphics.DrawString("Main panel", Font, Brushes.LightGray, 0, 0);
                }
            }
        }

        private void OnLowerPanelPaint(object sender, PaintEventArgs e)
        {
            if (DesignMode)
            {
                using (Pen pen = new Pen(Color.LightGray))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, 0, 0, lowerPanel.Width - 1, lowerPanel.Height - 1);
                    e.Graphics.DrawString("Lower panel", Font, Brushes.LightGray, 0, 0);
                }
            }
        }

        private void OnRightPanelPaint(object sender, PaintEventArgs e)
        {
            if (DesignMode)
            {
                using (Pen pen = new Pen(Color.LightGray))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, 0, 0, rightPanel.Width - 1, rightPanel.Height - 1);
                    e.Graphics.DrawString("Right panel", Font, Brushes.LightGray, 0, 0);
                }
            }
        }
    }


    /// <summary>
    /// Designer that makes the panels of a ContentPlaceHolder designable.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ContentPlaceHolderDesigner : ControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The cast throws InvalidCastException if this designer is attached to any other
            // component type.
            ContentPlaceHolder container = (ContentPlaceHolder)component;

            // Lets the panels be designed
            EnableDesignMode(container.MainPanel, "MainPanel");
            // Each panel is registered under its property name so the designer can select it and
            // accept dropped controls.
            EnableDesignMode(container.RightPanel, "RightPanel");
            EnableDesignMode(container.LowerPanel, "LowerPanel");
        }
    }
}
