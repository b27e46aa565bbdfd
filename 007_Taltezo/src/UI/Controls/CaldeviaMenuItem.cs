using System;
using System.Drawing;
using System.Windows.Forms;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// Represents an item in a CaldeviaMenu.
    /// </summary>
    public class CaldeviaMenuItem : IDisposable
    {
        #region Fields
        private CaldeviaMenuEventHandler          clicked;
        private string                       text;
        private bool                         separator;
        private Rectangle                    client;
        private bool                         selected;
        private bool                         enabled;
        private bool                         visible;
        private Keys                         shortcut;
        private CaldeviaMenu                    childmenu;
        private bool check;
        private MenuItemCheckStyle         checkstyle;
        private bool                         disposed;
        private EventHandler              selectedChanged;
        private EventHandler              enabledChanged;
        private EventHandler              visibleChanged;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of CaldeviaMenuItem with the specified text.
        /// </summary>
        public CaldeviaMenuItem(string text)
        {
            // An item built from text alone is a separator.
            SetProperties(text, true, null, Keys.None);
        }

        /// <summary>
        /// Initializes a new instance of CaldeviaMenuItem with the specified text and child menu.
        /// </summary>
        public CaldeviaMenuItem(string text, CaldeviaMenu childmenu)
        {
            // An item with a child menu is never a separator and gets no click handler.
            SetProperties(text, false, null, Keys.None);
            this.childmenu = childmenu;
        }

        /// <summary>
        /// Initializes a new instance of CaldeviaMenuItem with the specified text and CaldeviaMenuEventHandler.
        /// </summary>
        /// <param name="eventhandler"></param>
        public CaldeviaMenuItem(string text, CaldeviaMenuEventHandler eventhandler)
        {
            // The separator field is still its default false here, so items with handlers are not
            // separators.
            SetProperties(text, separator, eventhandler, Keys.None);
        }

        /// <summary>
        /// Initializes a new instance of CaldeviaMenuItem with the specified text and CaldeviaMenuEventHandler.
        /// </summary>
        /// <param name="eventhandler"></param>
        public CaldeviaMenuItem(string text, CaldeviaMenuEventHandler eventhandler, Keys shortcut)
        {
            SetProperties(text, separator, eventhandler, shortcut);
        }

        /// <summary>
        /// Called by the .Net framework's Garbage Collection.  An implicit call to Dispose().
        /// </summary>
        ~CaldeviaMenuItem()
        {
            // The finalizer passes false so Dispose knows it runs from garbage collection.
            Dispose(false);
        }
        #endregion

        #region Primary functionality of CaldeviaMenuItem
        /// <summary>
        /// Only stored. Nothing here raises an event or affects Enabled.
        /// </summary>
        public bool Checked
        {
            get { return check; }
            set { check = value; }
        }
        /// <summary>
        /// Add to keep backwards compatibility, and not destroy the use of properties before and after naming changes.
        /// </summary>
        public object Tag { get; set; }

        private void SetProperties(string text, bool separator, CaldeviaMenuEventHandler eventhandler, Keys shortcut)
        {
            this.text = text;
            this.separator = separator;
            // The handler is combined with +=, so a null handler leaves the invocation list
            // unchanged.
            clicked += eventhandler;
            enabled = true;
            visible = true;
            this.shortcut = shortcut;
            // Every item starts without scrolling. Only code in this assembly can change Scroller.
            Scroller = ScrollStyle.NoScroll;
        }

        public string Text
        {
            get {
                return text;    
            }
            set {
                text = value;
            }
        }

        public bool Separator
        {
            get
            {
                return separator;
            }
            set
            {
                separator = value;
            }
        }

        internal ScrollStyle Scroller { get; set; }

        public Keys Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        /// <summary>
        /// Add/Remove an event to this CaldeviaMenu item.
        /// </summary>
        public event CaldeviaMenuEventHandler Clicked
        {
            add { this.clicked += value; }
            remove { this.clicked -= value; }
        }

        /// <summary>
        /// Occurs when the CaldeviaMenuItem is selected.
        /// </summary>
        public event EventHandler SelectedChanged
        {
            add { this.selectedChanged += value; }
            remove { this.selectedChanged -= value; }
        }

        /// <summary>
        /// Occurs when the CaldeviaMenuItem is Enabled.
        /// </summary>
        public event EventHandler EnabledChanged
        {
            add { this.enabledChanged += value; }
            remove { this.enabledChanged -= value; }
        }

        /// <summary>
        /// Occurs when the CaldeviaMenuItem become Visible or changes non-Visible.
        /// </summary>
        public event EventHandler VisibleChanged
        {
            add { this.visibleChanged += value; }
            remove { this.visibleChanged -= value; }
        }

        /// <summary>
        /// Gets the client rectangle within its owner CaldeviaMenu wherein to draw the item.
        /// </summary>
        internal Rectangle ClientRectangle
        {
            // Assigned by the owning menu. Stays empty until the menu lays the item out.
            get
            {
                return client;
            }
            set
            {
                client = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the menu item is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // SelectedChanged fires only on an actual change. Assigning the same value is
                // silent.
                if(selected != value)
                {
                    selected = value;
                    this.OnSelectedChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the menu item is enabled or not.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // A hidden item always reports disabled, even if its stored flag is true. The
                // setter compares the stored flag, so hiding or showing never raises
                // EnabledChanged.
                return enabled && visible;
            }
            set
            {
                if(enabled != value)
                {
                    enabled = value;
                    this.OnEnabledChanged(EventArgs.Empty);
                }
            }
        }
		
        /// <summary>
        /// Gets or sets a value indicating if the menu item is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if(visible != value)
                {
                    visible = value;
                    this.OnVisibleChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if the menu item has child items.
        /// </summary>
        public bool HasChildItems
        {
            get
            {
                // A child menu with no items counts as having no children.
                if(childmenu != null && childmenu.Items.Count > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets or sets the child menu of the menu item.
        /// </summary>
        public CaldeviaMenu ChildMenu
        {
            get
            {
                return childmenu;
            }
            set
            {
                childmenu = value;
            }
        }

        /// <summary>
        /// Gets or sets the check style of the menu item.
        /// </summary>
        public MenuItemCheckStyle CheckStyle
        {
            get
            {
                return checkstyle;
            }
            set
            {
                checkstyle = value;
            }
        }
        #endregion

        #region Methods
        internal void RaiseClickedEvent(object sender, CaldeviaMenu menu)
        {
            // Clicks on disabled or hidden items are dropped. The args carry this item and the
            // menu that raised it.
            if( this.Enabled )
            {
                if( clicked != null )
                    clicked(sender, new CaldeviaMenuEventArgs(this, menu));
            }
        }

        /// <summary>
        /// Called from the owner CaldeviaMenu.
        /// </summary>
        /// <param name="pt"></param>
        public virtual void MouseMovedOver(Point pt)
        {
        }
        #endregion

        #region Event raising methods
        protected virtual void OnSelectedChanged(EventArgs e)
        {
            // The argument is not forwarded. Handlers always receive EventArgs.Empty, with this
            // item as sender.
            if(selectedChanged != null)
                selectedChanged(this, EventArgs.Empty);
        }

        protected virtual void OnEnabledChanged(EventArgs e)
        {
            if(enabledChanged != null)
                enabledChanged(this, EventArgs.Empty);
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            if(visibleChanged != null)
                visibleChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Dispose methods
        /// <summary>
        /// Releases all resources used by the current instance of CaldeviaMenuItem.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only records disposal. Repeated calls do nothing.
            if( !disposed )
            {
                disposed = true;
            }
        }
        #endregion

    }
}
