/*
 * Provides a compact multi-select control: a read-only text box shows the chosen items, and a
 * button pops up a checked list inside a borderless owned form placed above the text box.
 * SelectionDataSource fills the list and a parallel list of keys, ItemCheck keeps a sorted
 * index-to-key map of checked entries, and UpdateTextBox renders that map through StringConverter.
 * Setting Selection suspends events, clears, rechecks the matching keys, and locks the control
 * with a tooltip when a key is unknown. AddedToSelection and RemovedFromSelection are raised only
 * while events are not suspended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
    public partial class CollapsableCheckList : CaldeviaUserControl
    {
        /// <summary>
        /// Converts a key object into the text shown in the text box and in the invalid-value
        /// display.
        /// </summary>
        public delegate string ObjectToString(object candidate);

        public CollapsableCheckList ()
        {
            InitializeComponent();

            // Initialize controls
            _selection.AutoSize = true;
            _selection.CheckOnClick = true;

            // _selection is never added to this control's own Controls; it is only shown while
            // hosted by the floating form, so its events are wired here.
            _selection.Leave += OnSelectionLeave;
            _selection.ItemCheck += OnSelectionItemCheck;

            cmdShowSelection.BackgroundImage = Resources.down;
            txtSelection.BackColor = CaldeviaColours.WindowBackground;

            // _selectionDataSource is kept index-parallel to _selection.Items, and
            // _checkedSelection maps a list index to its key.
            _selectionDataSource = new List<object>();
            _checkedSelection = new SortedList<int, object>();
        }

        public event EventHandler<SelectionChangedEventArgs> AddedToSelection;
        public event EventHandler<SelectionChangedEventArgs> RemovedFromSelection;

        /// <summary>
        /// Must be assigned before Selection is set or any item is checked, because both
        /// UpdateTextBox and the Selection setter call it without a null check.
        /// </summary>
        public ObjectToString StringConverter { private  get; set; }

        public ICollection<object> Selection
        {
            // Returns a new list, ordered by list position rather than by the order used when
            // setting, so changing it does not affect the control.
            get { return new List<object>(_checkedSelection.Values); }
            set 
            {
                // Events are suspended so that programmatic checking does not raise
                // AddedToSelection or RemovedFromSelection.
                SuspendEvents();
                bool validValue = false;
                object invalidValue = null;
                StringBuilder selectedItems = new StringBuilder();
                Clear();

                foreach (var item in value)
                {
                    string converted = StringConverter(item);
                    if (selectedItems.Length > 0)
                    {
                        selectedItems.Append(" ");
                    }
                    selectedItems.Append(converted);

                    // An item missing from the data source sets validValue; only the last such
                    // item is kept for the tooltip text.
                    if (!_selectionDataSource.Contains(item))
                    {
                        validValue = true;
                        invalidValue = item;
                    }
                    else
                    {
                        int index = _selectionDataSource.IndexOf(item);
                        _selection.SetItemCheckState(index, CheckState.Checked);
                    }
                }

                // In the locked state the text box shows every converted item, including the
                // unknown ones, and the list cannot be changed.
                if (validValue)
                {
                    // Display invalid value
                    SelectionHasInvalidValue = true;
                    ReadOnly = true;
                    _selection.Enabled = false;
                    txtSelection.Text = selectedItems.ToString();
                    if (_toolTip != null)
                    {
                        _toolTip.Dispose();
                    }
                    // The previous tooltip is disposed first so that each set leaves only one
                    // tooltip attached to txtSelection.
                    _toolTip = new CaldeviaToolTip(txtSelection);
                    _toolTipLabelItem = new CaldeviaToolTipLabelItem("ToolTip", FormatLabel, "", "", 1.0);
                    _toolTip.AddToolTipItem(_toolTipLabelItem);
                    _toolTipLabelItem.LabelText = string.Format("Value {0} is not valid.", invalidValue);
                    _toolTip.SetToolTip(0, 1000);
                    _toolTip.UpdateScale();
                }
                else
                {
                    // Display valid values
                    SelectionHasInvalidValue = false;
                    ReadOnly = false;
                    _selection.Enabled = true;
                    if (_toolTip != null)
                    {
                        _toolTip.Dispose();
                    }
                    _toolTip = null;
                }

                _selection.Refresh();
                ResumeEvents();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch and drops any checked state, so Selection must be set
        /// again afterwards.
        /// </summary>
        public IDictionary<object, string> SelectionDataSource
        {
            set
            { 
                _selectionDataSource.Clear();
                _checkedSelection.Clear();
                _selection.Items.Clear();
                int totalHeight = 0;
                foreach (var item in value)
                {
                    int index = _selection.Items.Add(item.Value);

                    // Items.Add returns the position where the text landed; inserting the key at
                    // that same position keeps keys aligned with items even if the list places new
                    // items before existing ones.
                    if (index < _selectionDataSource.Count)
                    {
                        _selectionDataSource.Insert(index, item.Key);
                    }
                    else
                    {
                        _selectionDataSource.Add(item.Key);
                    }
                    // The list is sized to fit every item without scrolling; an empty source gets
                    // a fixed 20-pixel height instead of zero.
                    totalHeight += _selection.GetItemHeight(index);
                }

                if (totalHeight > 0)
                {
                    _selection.Height = totalHeight;
                }
                else
                {
                    _selection.Height = 20;
                }
            }
        }

        public bool SelectionHasInvalidValue { get; private set; }

        [DefaultValue(false)]
        [Description("Gets or sets the text box to show selection on multiple lines")]
        public bool MultiLine
        {
            get { return _isMultiLine; }
            // Switching to multi-line re-renders at once, with one selected item per line and a
            // vertical scroll bar.
            set 
            {
                if (value != _isMultiLine)
                {
                    _isMultiLine = value;
                    txtSelection.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
                    UpdateTextBox();
                }
            }
        }

        [DefaultValue(false)]
        [Description("Gets or sets the text box to read only")]
        public bool ReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                // The width is adjusted only when the value actually changes, so setting the same
                // value again does not keep growing or shrinking the text box.
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;

                    // Set readonly
                    cmdShowSelection.Visible = !value;
                    // Hiding the button hands its width to the text box; for example, a width of
                    // 485 with a 17-pixel button becomes 502, and clearing ReadOnly reverses this.
                    if (value)
                    {
                        txtSelection.Width = txtSelection.Width + cmdShowSelection.Width;
                    }
                    else
                    {
                        txtSelection.Width = txtSelection.Width - cmdShowSelection.Width;
                    }
                }
            }
        }
        
        /// <summary>
        /// The key is the list index reported in SelectionChangedEventArgs; an unchecked index
        /// gives null.
        /// </summary>
        public object SelectionItemWithKey ( int key )
        {
            if ( _checkedSelection.ContainsKey ( key ) )
            {
                return _checkedSelection[ key ];
            }

            return null;
        }

        /// <summary>
        /// The map is emptied before unchecking, so the ItemCheck removals that follow find nothing
        /// left to remove.
        /// </summary>
        public void Clear ()
        {
            txtSelection.Text = string.Empty;
            _checkedSelection.Clear();
            UncheckListBox( _selection );
        }

        /// <summary>
        /// Copies a typed dictionary into the object-keyed form that SelectionDataSource takes;
        /// keys and texts are unchanged.
        /// </summary>
        public static IDictionary<object, string> TranslateDataSource<T>(IDictionary<T, string> dataSource)
        {
            IDictionary<object, string> translated = new Dictionary<object, string>(dataSource.Count);
            foreach (var item in dataSource)
            {
                translated.Add(item.Key, item.Value);
            }

            return translated;
        }

        public static ICollection<object> TranslateTo<T>(ICollection<T> candidate)
        {
            ICollection<object> converted = new List<object>(candidate.Count);
            foreach(var item in candidate)
            {
                converted.Add(item);
            }

            return converted;
        }

        /// <summary>
        /// Each item is cast to T, so an element of another type throws InvalidCastException.
        /// </summary>
        public static ICollection<T> TranslateFrom<T>(ICollection<object> candidate)
        {
            ICollection<T> converted = new List<T>(candidate.Count);
            foreach (var item in candidate)
            {
                converted.Add((T)item);
            }

            return converted;
        }
        
        #region Private helpers

        private void UncheckListBox ( CaldeviaCheckedListBox listBox )
        {
            for ( int i = 0; i < listBox.Items.Count; ++i )
            {
                if ( listBox.GetItemCheckState( i ) == CheckState.Checked )
                {
                    listBox.SetItemCheckState( i, CheckState.Unchecked );
                }
            }
        }

        private static string FormatLabel(object value)
        {
            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Creates a new floating form only when none is open; HideFloatingForm disposes it, so
        /// every expansion uses a fresh form.
        /// </summary>
        private void ShowFloatingForm ( Point location, CaldeviaCheckedListBox control )
        {
            if ( _floatingForm == null )
            {
                _floatingForm = new FloatingForm ( ParentForm );
                _floatingForm.Show(location, control);
            }
        }

        private void HideFloatingForm ()
        {
            if ( _floatingForm != null )
            {
                _floatingForm.Hide();
                _floatingForm.Dispose();
                _floatingForm = null;
            }
        }

        /// <summary>
        /// Toggles between showing and hiding the popup list, with _isExpanded tracking which of
        /// the two happens next.
        /// </summary>
        private void OnShowSelectionClick ( object sender, EventArgs e )
        {
            if ( !_isExpanded )
            {
                // The list is made as wide as the text box, which excludes the button unless
                // ReadOnly has widened it.
                _selection.Size = new Size ( txtSelection.Width, _selection.Height );
                // The text box's top-left corner in screen coordinates becomes the popup's
                // lower-left corner, so the list opens above the text box.
                Point location = PointToScreen ( txtSelection.Location );
                ShowFloatingForm ( location, _selection );

                _isExpanded = true;
            }
            else
            {
                HideFloatingForm ();

                _isExpanded = false;
            }
        }

        private void OnSelectionMouseHover(object sender, EventArgs e)
        {
            if (_toolTip != null)
            {
                _toolTip.ManualShowToolTip();
            }
        }

        private void OnSelectionMouseLeave(object sender, EventArgs e)
        {
            if (_toolTip != null)
            {
                _toolTip.ManualHideToolTip();
            }
        }

        /// <summary>
        /// ItemCheck fires before the new state is applied, so NewValue rather than the current
        /// state decides whether to add or remove.
        /// </summary>
        private void OnSelectionItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                _checkedSelection.Add(e.Index, _selectionDataSource[e.Index]);
            }
            else
            {
                _checkedSelection.Remove(e.Index);
            }

            // The text box is refreshed before subscribers are told, so a handler reading the text
            // sees the new selection.
            UpdateTextBox();
            if (e.NewValue == CheckState.Checked)
            {
                OnAddedToSelection(new SelectionChangedEventArgs(e.Index));
            }
            else
            {
                OnRemovedFromSelection(new SelectionChangedEventArgs(e.Index));
            }
        }

        /// <summary>
        /// Checked items are rendered in ascending index order, since _checkedSelection is sorted
        /// by list index.
        /// </summary>
        private void UpdateTextBox()
        {
            if (MultiLine)
            {
                string[] text = new string[_checkedSelection.Values.Count];
                int counter = 0;
                foreach (var item in _checkedSelection)
                {
                    text[counter++] = StringConverter(item.Value);
                }
                txtSelection.Lines = text;
            }
            else
            {
                StringBuilder selectedItems = new StringBuilder();
                foreach (var item in _checkedSelection)
                {
                    if (selectedItems.Length > 0)
                    {
                        selectedItems.Append(" ");
                    }
                    selectedItems.Append(StringConverter(item.Value));
                }

                txtSelection.Text = selectedItems.ToString();
            }
        }

        private void OnShowSelectionLeave ( object sender, EventArgs e )
        {
            HideFloatingForm ();

            _isExpanded = false;
        }

        /// <summary>
        /// Focus leaving the list collapses the popup, the same as leaving the button.
        /// </summary>
        private void OnSelectionLeave ( object sender, EventArgs e )
        {
            HideFloatingForm ();

            _isExpanded = false;
        }

        /// <summary>
        /// Raised only when the suspension counter is zero and at least one handler is attached.
        /// </summary>
        private void OnAddedToSelection ( SelectionChangedEventArgs e )
        {
            if ( !EventsSuspended && AddedToSelection != null )
            {
                AddedToSelection ( this, e );
            }
        }

        private void OnRemovedFromSelection ( SelectionChangedEventArgs e )
        {
            if ( !EventsSuspended && RemovedFromSelection != null )
            {
                RemovedFromSelection( this, e );
            }
        }

        /// <summary>
        /// Borderless, owned window that hosts the list and keeps its bottom edge anchored at a
        /// stored screen point, following the owner when it moves.
        /// </summary>
        private class FloatingForm : Form
        {
            private Point _location;
            private Point _parentLocation;
                        
            public FloatingForm ( Form ownerForm )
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

                // The owner's starting position is recorded so that later moves can be applied as
                // offsets.
                _parentLocation = Owner.Location;
                Owner.LocationChanged += OnParentLocationChanged;
            }

            /// <summary>
            /// Shifts the anchor by the owner's movement; for example, an owner moving from (50,50)
            /// to (60,55) moves an anchor at (100,400) to (110,405).
            /// </summary>
            private void OnParentLocationChanged ( object sender, EventArgs e )
            {
                if ( Owner != null )
                {
                    Point diff = new Point ( Owner.Left - _parentLocation.X, Owner.Top - _parentLocation.Y );

                    _parentLocation = Owner.Location;

                    _location = new Point ( _location.X + diff.X, _location.Y + diff.Y );
                    Location = new Point ( _location.X, _location.Y - Height );
                }
            }

            /// <summary>
            /// Recomputing the position on resize keeps the bottom edge on the anchor; with an
            /// anchor at (100,400) and a height of 60, the form sits at (100,340).
            /// </summary>
            protected override void OnResize ( EventArgs e )
            {
                base.OnResize ( e );

                Location = new Point ( _location.X, _location.Y - Height );
            }

            public void Show(Point lowerLeftLocation, Control childControl)
            {
                if (!Visible)
                {
                    _location = lowerLeftLocation;
                    childControl.Location = new Point(0, 0);
                    Controls.Add ( childControl );
                    Location = new Point(lowerLeftLocation.X, (lowerLeftLocation.Y - this.Height));
                    Show ( Owner );
                    // The size is applied after Show, so OnResize moves the form back above the
                    // anchor using its final height.
                    Size = childControl.Size;

                    BringToFront();
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (Owner != null)
                {
                    Owner.LocationChanged -= OnParentLocationChanged;
                }
                // Removing the hosted list before disposing the form keeps the shared _selection
                // control alive for the next popup.
                Controls.Clear();
                base.Dispose ( disposing );
            }
        }
        
        #endregion       

        #region Members

        private FloatingForm _floatingForm = null;
        private SortedList<int, object> _checkedSelection;
        private List<object> _selectionDataSource;
        private CaldeviaToolTip _toolTip;
        private CaldeviaToolTipLabelItem _toolTipLabelItem;
        /// <summary>
        /// Nesting counter for SuspendEvents and ResumeEvents; events are suspended while it is
        /// above zero.
        /// </summary>
        private int _disableEventCounter;
        /// <summary>
        /// True while the popup form is shown.
        /// </summary>
        private bool _isExpanded = false;
        private bool _isMultiLine;
        private bool _isReadOnly;

        #endregion
        #region Events
            private bool EventsSuspended
            {
                get { return _disableEventCounter > 0; }
            }

            public void SuspendEvents()
            {
                _disableEventCounter++;
            }

            /// <summary>
            /// Calls must be paired with SuspendEvents; an extra call is ignored, so the counter
            /// never goes below zero.
            /// </summary>
            public void ResumeEvents()
            {
                if (_disableEventCounter > 0)
                {
                    _disableEventCounter--;
                }
            }

	    #endregion
    }
}
