/*
 * A fixed-height control made of a text box and an 18 pixel drop-down button at its right edge.
 * The button opens or closes a borderless floating form, owned by the parent form, that holds a
 * checked list box. The form's bottom-left corner sits at the control's top-left screen point, so
 * the list opens above the control and moves with the owner. Colours follow Enabled and are
 * reapplied on paint, and a one pixel dark border is drawn on non-client paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// Checked combo box.
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class CaldeviaCheckedComboBox : CaldeviaUserControl
    {
        private const int WM_PAINT = 0x000F;
        private const int WM_NCPAINT = 0x0085;

        /// <summary>
        /// Tracks whether the list is shown, so a button click knows whether to open or close it.
        /// </summary>
        private bool _nmeaCheckListVisible;
        private bool _allowEdit;

        /// <summary>
        /// Allows the user to enter material.
        /// </summary>
        public bool AllowUserEdit
        {
            get
            {
                return _allowEdit;
            }
            set
            {
                _allowEdit = value;
                SetControlState();
            }
        }

        /// <summary>
        /// Creates a new <see cref="CaldeviaCheckedComboBox">CaldeviaCheckedComboBox</see> control.
        /// </summary>
        public CaldeviaCheckedComboBox()
        {
            // Setting Height before InitializeComponent runs OnResize while the child controls are
            // still null; this is why OnResize checks _dropDownButton.
            Height = 23;

            InitializeComponent();

            _dropDownButton.Click += button_Click;

            ForeColor = ForegroundColor;
            BackColor = BackgroundColor;
            Font = CaldeviaFonts.SmallFont;
            SetStyle(
                ControlStyles.ContainerControl |  /* Give CaldeviaTextBox first choice */
                ControlStyles.ResizeRedraw |
                ControlStyles.FixedHeight |
                ControlStyles.Selectable |
                ControlStyles.OptimizedDoubleBuffer,
                true);
        }

        /// <summary>
        /// The checked list box is created here but not added to this control's Controls; it is
        /// only ever placed inside the floating form.
        /// </summary>
        private void InitializeComponent()
        {
            _dropDownButton = new Taltezo.UI.Controls.CaldeviaButton();
            _nmeaText = new Taltezo.UI.Controls.CaldeviaTextBox();
            _nmeaCheckedListBox = new CaldeviaCheckedListBox();
            this.SuspendLayout();
            // 
            // _dropDownButton
            // 
            this._dropDownButton.Image=Properties.Resources.down;
            this._dropDownButton.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this._dropDownButton.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.LabelText;
            this._dropDownButton.ForeColor = System.Drawing.Color.Black;
            this._dropDownButton.Location = new System.Drawing.Point(0, 0);
            this._dropDownButton.Name = "_dropDownButton";
            this._dropDownButton.Pushed = false;
            this._dropDownButton.Size = new System.Drawing.Size(75, 23);
            this._dropDownButton.TabIndex = 0;
            this._dropDownButton.ToggleButton = false;
            this._dropDownButton.UseVisualStyleBackColor = true;
            // 
            // _nmeaText
            // 
            this._nmeaText.BackColor = System.Drawing.Color.FromArgb(239, 239, 239);
            this._nmeaText.Font = new System.Drawing.Font("Arial", 9F);
            this._nmeaText.ForeColor = System.Drawing.Color.Black;
            this._nmeaText.Location = new System.Drawing.Point(0, 0);
            this._nmeaText.Name = "_nmeaText";
            this._nmeaText.Size = new System.Drawing.Size(100, 21);
            this._nmeaText.TabIndex = 0;
            // 
            // _nmeaCheckedListBox
            // 
            this._nmeaCheckedListBox.BackColor = System.Drawing.Color.White;
            this._nmeaCheckedListBox.Font = new System.Drawing.Font("Arial", 9F);
            this._nmeaCheckedListBox.ForeColor = System.Drawing.Color.Black;
            this._nmeaCheckedListBox.FormattingEnabled = true;
            this._nmeaCheckedListBox.Location = new System.Drawing.Point(0, 0);
            this._nmeaCheckedListBox.Name = "_nmeaCheckedListBox";
            this._nmeaCheckedListBox.Size = new System.Drawing.Size(120, 96);
            this._nmeaCheckedListBox.TabIndex = 0;

            // 
            // CaldeviaCheckedComboBox
            // 
            this.Controls.Add(this._nmeaText);
            this.Controls.Add(this._dropDownButton);
            this.Size = new System.Drawing.Size(120, 94);
            this.ResumeLayout(false);

        }
        private Color BackgroundColor
        {
            get
            {
                // Enabled controls get the control background and disabled ones get the window
                // background. WndProc compares against this to notice a change of Enabled.
                return Enabled ? CaldeviaColours.ControlBackground : CaldeviaColours.WindowBackground;
            }
        }

        private Color ForegroundColor
        {
            get
            {
                return Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText;
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (_nmeaCheckListVisible == false)
            {
                // The list is disabled unless AllowUserEdit is set, so its checks can be changed
                // only when editing is allowed.
                _nmeaCheckedListBox.Enabled = AllowUserEdit;
                _nmeaCheckedListBox.Size = new Size(_nmeaText.Width, _nmeaCheckedListBox.Height);
                // The text box sits at (0, 0), so this is the control's top-left corner on screen;
                // FloatingForm treats it as the list's lower-left corner.
                Point formLocation = PointToScreen(_nmeaText.Location);
                ShowFloatingForm(formLocation, _nmeaCheckedListBox);
                _nmeaCheckListVisible = true;
            }
            else
            {
                HideFloatingForm();
                _nmeaCheckListVisible = false;
            }
        }

        /// <summary>
        /// Overrides the default message dispatcher.
        /// </summary>
        /// <param name="m">Message.</param>
        protected override void WndProc(ref Message m)
        {
            // Colours are reapplied only when the background no longer matches the Enabled state.
            if (m.Msg == WM_PAINT &&
                BackColor != BackgroundColor)
            {
                ForeColor = ForegroundColor;
                BackColor = BackgroundColor;
            }

            base.WndProc(ref m);

            // The border is drawn after the base handling so it is not painted over;
            // DrawControlBorder acts only on WM_NCPAINT.
            DrawControlBorder(ref m, Width, Height, false);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Height is forced back to 23 after every resize, so only the width can change.
            Height = 23;
            if (_dropDownButton != null)
            {
                UpdateLayout();
            }
        }

        private void UpdateLayout()
        {
            // At a width of 120, the button starts at x 102 and the text box is 102 wide.
            _dropDownButton.Size = new Size(18, Height);
            _dropDownButton.Location = new Point(Width - 18, 0);

            _nmeaText.Size = new Size(Width - _dropDownButton.Width, Height);
            _nmeaText.Location = new Point(0, 0);
        }
        /// <summary>
        /// Draws a dark gray border.
        /// </summary>
        /// <param name="m">Windows message.</param>
        /// <param name="width">Draw width.</param>
        /// <param name="height">Draw height.</param>
        /// <param name="twopixels">True to draw outside the band inside the border.</param>
        private static void DrawControlBorder(
            ref Message m,
            int width,
            int height,
            bool twopixels)
        {
            // twopixels adds a second rectangle one pixel inside, in the window background colour;
            // WndProc passes false.
            if (m.Msg == WM_NCPAINT)
            {
                if (IntPtr.Zero != m.HWnd)
                {
                    using (Graphics gr = Graphics.FromHwnd(m.HWnd))
                    {
                        gr.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, width - 1, height - 1);
                        if (twopixels)
                        {
                            gr.DrawRectangle(CaldeviaPens.WindowBackground, 1, 1, width - 3, height - 3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets control state.
        /// </summary>
        private void SetControlState()
        {
        }

        #region Floating Form

        private FloatingForm _floatingForm;
        private CaldeviaCheckedListBox _nmeaCheckedListBox;
        private CaldeviaTextBox _nmeaText;
        private CaldeviaButton _dropDownButton;

        private void ShowFloatingForm(Point location, CaldeviaCheckedListBox control)
        {
            // Showing again while a form exists does nothing; a new form is created after each
            // hide.
            if (_floatingForm == null)
            {
                _floatingForm = new FloatingForm(ParentForm);
                _floatingForm.Show(location, control);
            }
        }

        private void HideFloatingForm()
        {
            if (_floatingForm != null)
            {
                _floatingForm.Hide();
                _floatingForm.Dispose();
                _floatingForm = null;
            }
        }

        private class FloatingForm : Form
        {
            private Point _location;
            private Point _parentLocation;

            public FloatingForm(Form ownerForm)
            {
                BackColor = CaldeviaColours.WindowBackground;
                ControlBox = false;
                FormBorderStyle = FormBorderStyle.None;
                MaximizeBox = false;
                MinimizeBox = false;
                Owner = ownerForm;
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;

                _parentLocation = Owner.Location;
                Owner.LocationChanged += OnParentLocationChanged;
            }

            private void OnParentLocationChanged(object sender, EventArgs e)
            {
                if (Owner != null)
                {
                    // The owner's movement since the last event is added to the anchor point, and
                    // the form is placed above the anchor again, so the list keeps its place
                    // relative to the owner.
                    Point diff = new Point(Owner.Left - _parentLocation.X, Owner.Top - _parentLocation.Y);
                    _parentLocation = Owner.Location;
                    _location = new Point(_location.X + diff.X, _location.Y + diff.Y);
                    Location = new Point(_location.X, _location.Y - this.Height);
                }
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                // Keeps the bottom edge at the anchor whenever the height changes, as it does when
                // Show sets the size from the child.
                Location = new Point(_location.X, _location.Y - this.Height);
            }

            public void Show(Point lowerLeftLocation, Control childControl)
            {
                if (Visible == false)
                {
                    _location = lowerLeftLocation;

                    childControl.Location = new Point(0, 0);
                    Controls.Add(childControl);
                    // The form is placed using its current height and shown before it takes the
                    // child's size. The resize that follows then moves it so its bottom stays at
                    // lowerLeftLocation.
                    Location = new Point(lowerLeftLocation.X, lowerLeftLocation.Y - this.Height);
                    Show(Owner);
                    Size = childControl.Size;
                    childControl.Dock = DockStyle.Fill;
                    BringToFront();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (Owner != null)
                {
                    Owner.LocationChanged -= OnParentLocationChanged;
                }

                // Clearing Controls before base.Dispose keeps the list box from being disposed
                // together with the form, so the same list box can be shown again.
                Controls.Clear();
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
