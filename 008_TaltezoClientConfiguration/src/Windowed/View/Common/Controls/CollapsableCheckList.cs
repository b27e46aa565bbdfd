/*
 * Implements a compact multi-select control: a read-only text box lists the checked items, and a
 * small button opens a borderless popup form holding a checked list box. The data source fills the
 * list box and a parallel list of keys that share the same indexes. Each check or uncheck records
 * or drops an index-to-key entry, rebuilds the text, and raises AddedToSelection or
 * RemovedFromSelection unless a counter has suspended events. Assigning Selection replaces all
 * checks, and any value missing from the data source locks the control and attaches a tooltip.
 * StringConverter must be set before anything is checked, because it is called without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Taltezo.ClientConfiguration.Properties;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls {

    #region CollapsableCheckList

    public class CollapsableCheckList:CaldeviaUserControl {

        #region FloatingForm

        /// <summary>
        /// Borderless owned popup whose bottom edge is pinned to a stored screen point, so it grows
        /// upward, follows its owner when the owner moves, and hides itself on losing focus.
        /// </summary>
        class FloatingForm:Form {

            #region Private variables

            /// <summary>
            /// Screen point the popup's lower-left corner is anchored to; the top is always placed
            /// at _location.Y - Height.
            /// </summary>
            private Point _location;
            /// <summary>
            /// Owner's last seen position, used to work out how far the owner moved between
            /// LocationChanged events.
            /// </summary>
            private Point _parentLocation;

            #endregion

            public FloatingForm(Form ownerForm) {
                BackColor = CaldeviaColours.WindowBackground;
                ControlBox = false;
                FormBorderStyle = FormBorderStyle.None;
                MaximizeBox = false;
                MinimizeBox = false;
                Owner = ownerForm;
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;

                // Owner must be non-null here, since its location is read and its LocationChanged
                // event is subscribed.
                _parentLocation = Owner.Location;
                Owner.LocationChanged += OnParentLocationChanged;
            }

            #region Event handling

            /// <summary>
            /// Shifts the anchor by the owner's move. Example: the owner moves from (100,100) to
            /// (130,90), so pdif is (30,-10) and an anchor of (200,300) becomes (230,290).
            /// </summary>
            private void OnParentLocationChanged(object sender, EventArgs e) {
                if(Owner != null) {
                    Point pdif = new Point(Owner.Left - _parentLocation.X, Owner.Top - _parentLocation.Y);
                    _parentLocation = Owner.Location;

                    _location = new Point(_location.X + pdif.X, _location.Y + pdif.Y);
                    Location = new Point(_location.X, _location.Y - Height);
                }
            }

            #endregion

            #region Virtual functions

            /// <summary>
            /// Re-anchoring after every resize keeps the bottom edge fixed, so a height change
            /// moves the top instead.
            /// </summary>
            protected override void OnResize(EventArgs e) {
                base.OnResize(e);

                Location = new Point(_location.X, _location.Y - Height);
            }

            #endregion

            #region Methods

            /// <summary>
            /// The first Location uses the form's default height. Setting Size after Show triggers
            /// OnResize, which moves the form so its bottom sits on lowerLeftLocation. Calls made
            /// while the form is visible are ignored.
            /// </summary>
            public void Show(Point lowerLeftLocation, Control childControl) {
                if(!Visible) {
                    _location = lowerLeftLocation;

                    childControl.Location = new Point(0, 0);
                    this.Controls.Add(childControl);

                    Location = new Point(lowerLeftLocation.X, lowerLeftLocation.Y - Height);
                    Show(Owner);

                    Size = childControl.Size;
                    BringToFront();
                }
            }

            /// <summary>
            /// Clearing Controls detaches the shared list box before base disposal, so the list box
            /// is not disposed with the popup and can be shown again in the next popup.
            /// </summary>
            protected override void Dispose(bool disposing) {
                if(Owner != null) {
                    Owner.LocationChanged -= OnParentLocationChanged;
                }

                Controls.Clear();

                base.Dispose(disposing);
            }

            #endregion

            #region Event overrides

            protected override void OnLostFocus(EventArgs e) {
                base.OnLostFocus(e);

                Hide();
            }

            #endregion
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Turns a data-source key into its display text for the text box.
        /// </summary>
        public delegate string ObjectToString(object candidate);

        #endregion

        #region Events

        /// <summary>
        /// Both events carry the list index of the toggled item, not the key object.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> AddedToSelection;
        public event EventHandler<SelectionChangedEventArgs> RemovedFromSelection;

        #endregion

        #region Private variables

        /// <summary>
        /// Single list box reused by every popup instance; its item indexes match
        /// _selectionDataSource.
        /// </summary>
        private CaldeviaCheckedListBox _selection = new CaldeviaCheckedListBox();
        private CaldeviaToolTip _toolTip = null;
        private CaldeviaToolTipLabelItem _toolTipLabelItem = null;
        private FloatingForm _floatingForm = null;
        /// <summary>
        /// Checked items as list index to key, sorted by index so the text box shows them in list
        /// order.
        /// </summary>
        private SortedList<int, object> _checkedSelection = null;
        /// <summary>
        /// Keys kept at the same index as their display text in _selection.Items.
        /// </summary>
        private List<object> _selectionDataSource = null;
        /// <summary>
        /// Nesting depth of SuspendEvents; events are raised only while it is zero.
        /// </summary>
        private int _disableEventCounter = 0;
        /// <summary>
        /// Whether the button last opened the popup; the leave handlers reset it.
        /// </summary>
        private bool _isExpanded = false;
        private bool _isMultiLine = false;
        private bool _isReadOnly = false;

        private IContainer components = null;
        private CaldeviaTextBox txtSelection;
        private CaldeviaButton cmdShowSelection;

        #endregion

        #region Constructor(s)

        public CollapsableCheckList() {
            InitializeComponent();

            _selection.AutoSize = true;
            _selection.CheckOnClick = true;
            _selection.Leave += OnSelectionLeave;
            // ItemCheck fires before the state changes, so the handler relies on e.NewValue rather
            // than the list's current state.
            _selection.ItemCheck += OnSelectionItemCheck;

            cmdShowSelection.BackgroundImage = Resources.down;
            txtSelection.ForeColor = CaldeviaColours.Value;
            txtSelection.BackColor = CaldeviaColours.WindowBackground;

            _selectionDataSource = new List<object>();
            _checkedSelection = new SortedList<int, object>();

            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Called without a null check by the Selection setter and UpdateTextBox.
        /// </summary>
        public ObjectToString StringConverter { private get; set; }

        /// <summary>
        /// Returns a new list of the checked keys in list order, so callers cannot alter the
        /// internal map.
        /// </summary>
        public ICollection<object> Selection {
            get {
                return new List<object>(_checkedSelection.Values);
            }
            set {
                // Events stay suspended for the whole rebuild, so the unchecks in Clear and the
                // checks below raise no Added or Removed events.
                SuspendEvents();

                bool hasInvalidValue = false;
                object invalidValue = null;

                StringBuilder sb = new StringBuilder();

                Clear();

                // Every value is added to the display text, whether or not it is found, so the
                // text can show values the list cannot check.
                foreach(object vo in value) {
                    string strVal = StringConverter(vo);

                    if(sb.Length > 0) {
                        sb.Append(" ");
                    }
                    sb.Append(strVal);

                    // Contains and IndexOf compare with Equals and search the key list linearly.
                    if(!_selectionDataSource.Contains(vo)) {
                        hasInvalidValue = true;
                        invalidValue = vo;
                        continue;
                    }

                    int idx = _selectionDataSource.IndexOf(vo);
                    // This fires ItemCheck, whose handler records the key and rewrites the text
                    // box.
                    _selection.SetItemCheckState(idx, CheckState.Checked);
                }

                // Here the text built from all values replaces the handler's text. Only the last
                // missing value is named: for values A, X and Y, with X and Y missing, the tooltip
                // says Y.
                if(hasInvalidValue) {
                    SelectionHasInvalidValue = true;
                    ReadOnly = true;
                    _selection.Enabled = false;
                    txtSelection.Text = sb.ToString();

                    // Any previous tooltip is disposed before a new one is attached to the text
                    // box.
                    if(_toolTip != null) {
                        _toolTip.Dispose();
                    }

                    _toolTip = new CaldeviaToolTip(txtSelection);
                    _toolTipLabelItem = new CaldeviaToolTipLabelItem("ToolTip", new CaldeviaToolTipLabelItem.FormatValue(FormatLabel), "", "", 1.0);
                    _toolTip.AddToolTipItem(_toolTipLabelItem);

                    _toolTipLabelItem.LabelText = String.Format("Value {0} is not valid.", invalidValue);
                    _toolTip.SetToolTip(0, 1000);
                    _toolTip.UpdateScale();
                }
                else {
                    // With all values found, the control becomes editable again and the tooltip is
                    // dropped.
                    SelectionHasInvalidValue = false;
                    ReadOnly = false;
                    _selection.Enabled = true;

                    if(_toolTip != null) {
                        _toolTip.Dispose();
                    }
                    _toolTip = null;
                }

                _selection.Refresh();

                // Decrements once, matching the single SuspendEvents above.
                ResumeEvents();
            }
        }

        /// <summary>
        /// Write-only. Resets the keys, checks and items, then rebuilds them; the text box is left
        /// unchanged.
        /// </summary>
        public IDictionary<object, string> SelectionDataSource {
            set {
                _selectionDataSource.Clear();
                _checkedSelection.Clear();
                _selection.Items.Clear();
                int height = 0;
                foreach(KeyValuePair<object, string> kvp in value) {
                    int idx = _selection.Items.Add(kvp.Value);
                    // Add returns the item's actual position, which can fall before the end in a
                    // sorted list box, so the key is inserted there to stay aligned. Example:
                    // adding "b" then "a" to a sorted box gives "a" index 0, so its key goes in
                    // front.
                    if(idx < _selectionDataSource.Count) {
                        _selectionDataSource.Insert(idx, kvp.Key);
                    }
                    else {
                        _selectionDataSource.Add(kvp.Key);
                    }

                    height += _selection.GetItemHeight(idx);
                }

                // The list is sized to fit all items with no scrolling; an empty source falls back
                // to 20 pixels.
                if(height > 0) {
                    _selection.Height = height;
                }
                else {
                    _selection.Height = 20;
                }
            }
        }

        /// <summary>
        /// Set only by the Selection setter.
        /// </summary>
        public bool SelectionHasInvalidValue { get; private set; }

        [Description("Gets or sets the text box to show selection on multiple lines")]
        [DefaultValue(false)]
        public bool MultiLine {
            get {
                return _isMultiLine;
            }
            // Toggles the vertical scroll bar and redraws the current selection in the new layout.
            set {
                if(value != _isMultiLine) {
                    _isMultiLine = value;

                    txtSelection.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
                    UpdateTextBox();
                }
            }
        }

        [Description("Gets or sets the text box to read only")]
        [DefaultValue(false)]
        public bool ReadOnly {
            get {
                return _isReadOnly;
            }
            // Hiding the button widens the text box into its space, and showing it shrinks the box
            // back. The change check stops repeated sets from growing or shrinking the width
            // twice. The text box itself stays read-only either way.
            set {
                if(value != _isReadOnly) {
                    _isReadOnly = value;

                    cmdShowSelection.Visible = !value;
                    if(value) {
                        txtSelection.Width += cmdShowSelection.Width;
                    }
                    else {
                        txtSelection.Width -= cmdShowSelection.Width;
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The key is a list index, as carried by SelectionChangedEventArgs; unchecked indexes give
        /// null.
        /// </summary>
        public object SelectionItemWithKey(int key) {
            if(_checkedSelection.ContainsKey(key)) {
                return _checkedSelection[key];
            }
            return null;
        }

        /// <summary>
        /// The map is emptied first, so the unchecks that follow reach the handler's Remove with
        /// missing keys, which SortedList ignores. The handler still rewrites the text and raises
        /// Removed events unless suspended.
        /// </summary>
        public void Clear() {
            txtSelection.Text = String.Empty;
            _checkedSelection.Clear();
            UncheckListBox(_selection);
        }

        /// <summary>
        /// Boxes typed keys into an object-keyed copy suitable for SelectionDataSource.
        /// </summary>
        public static IDictionary<object, string> TranslateDataSource<T>(IDictionary<T, string> dataSource) {
            IDictionary<object, string> dataSourceCopy = new Dictionary<object, string>(dataSource.Count);
            foreach(KeyValuePair<T, string> kvp in dataSource) {
                dataSourceCopy.Add(kvp.Key, kvp.Value);
            }
            return dataSourceCopy;
        }

        /// <summary>
        /// Boxes each item; null gives an empty list.
        /// </summary>
        public static ICollection<object> TranslateTo<T>(ICollection<T> candidate) {
            if(candidate != null) {
                ICollection<object> translated = new List<object>(candidate.Count);
                foreach(T item in candidate) {
                    translated.Add(item);
                }
                return translated;
            }
            return new List<object>();
        }

        /// <summary>
        /// Casts each item back to T, throwing InvalidCastException on a mismatch; null gives an
        /// empty list.
        /// </summary>
        public static ICollection<T> TranslateFrom<T>(ICollection<object> candidate) {
            if(candidate != null) {
                ICollection<T> translated = new List<T>(candidate.Count);
                foreach(object item in candidate) {
                    translated.Add((T)item);
                }
                return translated;
            }
            return new List<T>(0);
        }

        /// <summary>
        /// Only Checked items are reset; Indeterminate items keep their state.
        /// </summary>
        private void UncheckListBox(CaldeviaCheckedListBox listBox) {

            for(int i = 0; i < listBox.Items.Count; i++) {
                if(listBox.GetItemCheckState(i) == CheckState.Checked) {
                    listBox.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
        }

        #endregion

        #region Virtual functions

        /// <summary>
        /// Hiding the control also closes any open popup.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);

            if(!Visible) {
                HideFloatingForm();
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Helpers

        private static string FormatLabel(object value) {
            if(value != null) {
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a popup only if none exists, owned by the containing form, which must exist at
        /// that point.
        /// </summary>
        private void ShowFloatingForm(Point location, CaldeviaCheckedListBox control) {
            if(_floatingForm == null) {
                _floatingForm = new FloatingForm(ParentForm);
                _floatingForm.Show(location, control);
            }
        }

        /// <summary>
        /// Hides and disposes the popup, then drops the reference so the next show builds a fresh
        /// one.
        /// </summary>
        private void HideFloatingForm() {
            if(_floatingForm != null) {
                _floatingForm.Hide();
                _floatingForm.Dispose();
                _floatingForm = null;
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Opens the list at the text box's width. The text box's top-left corner, converted to
        /// screen coordinates, becomes the popup's bottom edge, so the list opens above the box.
        /// </summary>
        private void OnShowSelectionClick(object sender, EventArgs e) {
            if(!_isExpanded) {
                _selection.Size = new Size(txtSelection.Width, _selection.Height);
                Point location = PointToScreen(txtSelection.Location);
                ShowFloatingForm(location, _selection);
                _isExpanded = true;
            }
            else {
                HideFloatingForm();
                _isExpanded = false;
            }
        }

        private void OnSelectionMouseHover(object sender, EventArgs e) {
            if(_toolTip != null) {
                _toolTip.ManualShowToolTip();
            }
        }

        private void OnSelectionMouseLeave(object sender, EventArgs e) {
            if(_toolTip != null) {
                _toolTip.ManualHideToolTip();
            }
        }

        /// <summary>
        /// The map and text box are updated before the event is raised, so handlers already see the
        /// new state through Selection.
        /// </summary>
        private void OnSelectionItemCheck(object sender, ItemCheckEventArgs e) {
            if(e.NewValue == CheckState.Checked) {
                _checkedSelection.Add(e.Index, _selectionDataSource[e.Index]);
            }
            else {
                _checkedSelection.Remove(e.Index);
            }

            UpdateTextBox();

            if(e.NewValue == CheckState.Checked) {
                OnAddedToSelection(new SelectionChangedEventArgs(e.Index));
            }
            else {
                OnRemovedFromSelection(new SelectionChangedEventArgs(e.Index));
            }
        }

        /// <summary>
        /// Example: indexes 0 and 2 checked with text "red" and "blue" give "red blue", or two
        /// lines when MultiLine is set.
        /// </summary>
        private void UpdateTextBox() {
            if(MultiLine) {
                string[] lines = new String[_checkedSelection.Values.Count];
                int i = 0;

                foreach(KeyValuePair<int, object> kvp in _checkedSelection) {
                    lines[i++] = StringConverter(kvp.Value);
                }
                txtSelection.Lines = lines;
            }
            else {
                StringBuilder sb = new StringBuilder();
                foreach(KeyValuePair<int, object> kvp in _checkedSelection) {
                    if(sb.Length > 0) {
                        sb.Append(" ");
                    }
                    sb.Append(StringConverter(kvp.Value));
                }
                txtSelection.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Leaving the button or the list collapses the popup and clears the expanded flag.
        /// </summary>
        private void OnShowSelectionLeave(object sender, EventArgs e) {
            HideFloatingForm();
            _isExpanded = false;
        }

        private void OnSelectionLeave(object sender, EventArgs e) {
            HideFloatingForm();
            _isExpanded = false;
        }

        /// <summary>
        /// Raised only when no SuspendEvents call is outstanding.
        /// </summary>
        private void OnAddedToSelection(SelectionChangedEventArgs e) {
            if(!EventsSuspended) {
                if(AddedToSelection != null) {
                    AddedToSelection(this, e);
                }
            }
        }

        private void OnRemovedFromSelection(SelectionChangedEventArgs e) {
            if(!EventsSuspended) {
                if(RemovedFromSelection != null) {
                    RemovedFromSelection(this, e);
                }
            }
        }

        private bool EventsSuspended {
            get {
                return _disableEventCounter > 0;
            }
        }

        /// <summary>
        /// Suspensions nest: two SuspendEvents calls need two ResumeEvents calls.
        /// </summary>
        public void SuspendEvents() {
            _disableEventCounter++;
        }

        /// <summary>
        /// Extra calls at zero do nothing, so the counter never goes negative.
        /// </summary>
        public void ResumeEvents() {
            if(_disableEventCounter > 0) {
                _disableEventCounter--;
            }
        }

        /// <summary>
        /// Only the text colour follows the colour change; the background keeps its value from the
        /// constructor.
        /// </summary>
        private void OnSystemColoursChanged(object sender, EventArgs e) {
            txtSelection.ForeColor = CaldeviaColours.Value;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The text box is 485 wide, with the 17-wide button at x 485, filling the 502-wide
        /// control. Multiline is on so MultiLine can assign Lines, and word wrap is off.
        /// </summary>
        private void InitializeComponent() {
            this.txtSelection = new CaldeviaTextBox();
            this.cmdShowSelection = new CaldeviaButton();
            this.SuspendLayout();
            // 
            // txtSelection
            // 
            this.txtSelection.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtSelection.BackColor = Color.White;
            this.txtSelection.Font = new Font("Arial", 9F);
            this.txtSelection.ForeColor = Color.Black;
            this.txtSelection.Location = new Point(0, 0);
            this.txtSelection.Multiline = true;
            this.txtSelection.Name = "txtSelection";
            this.txtSelection.ReadOnly = true;
            this.txtSelection.Size = new Size(485, 23);
            this.txtSelection.TabIndex = 17;
            this.txtSelection.TabStop = false;
            this.txtSelection.WordWrap = false;
            this.txtSelection.MouseLeave += new EventHandler(this.OnSelectionMouseLeave);
            this.txtSelection.Leave += new EventHandler(this.OnSelectionLeave);
            this.txtSelection.MouseHover += new EventHandler(this.OnSelectionMouseHover);
            // 
            // cmdShowSelection
            // 
            this.cmdShowSelection.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cmdShowSelection.AutoSize = true;
            this.cmdShowSelection.BackColor = Color.Transparent;
            this.cmdShowSelection.BackgroundImageLayout = ImageLayout.Center;
            this.cmdShowSelection.Font = new Font("Microsoft Sans Serif", 3.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmdShowSelection.FontColour = CaldeviaColourTypes.Value;
            this.cmdShowSelection.ForeColor = Color.Black;
            this.cmdShowSelection.Image = Resources.down;
            this.cmdShowSelection.Location = new Point(485, 0);
            this.cmdShowSelection.Name = "cmdShowSelection";
            this.cmdShowSelection.Pushed = false;
            this.cmdShowSelection.Size = new Size(17, 23);
            this.cmdShowSelection.TabIndex = 16;
            this.cmdShowSelection.ToggleButton = false;
            this.cmdShowSelection.UseVisualStyleBackColor = false;
            this.cmdShowSelection.MouseLeave += new EventHandler(this.OnSelectionMouseLeave);
            this.cmdShowSelection.Click += new EventHandler(this.OnShowSelectionClick);
            this.cmdShowSelection.Leave += new EventHandler(this.OnShowSelectionLeave);
            this.cmdShowSelection.MouseHover += new EventHandler(this.OnSelectionMouseHover);
            // 
            // CollapsableCheckList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtSelection);
            this.Controls.Add(this.cmdShowSelection);
            this.Name = "CollapsableCheckList";
            this.Size = new Size(502, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    #endregion

    #region SelectionChangedEventArgs

    /// <summary>
    /// Key holds the list index of the item that was checked or unchecked.
    /// </summary>
    public class SelectionChangedEventArgs:EventArgs {
        private int _key;

        public SelectionChangedEventArgs(int key) {
            _key = key;
        }

        public int Key {
            get {
                return _key;
            }
            private set {
                _key = value;
            }
        }
    }

    #endregion

}
