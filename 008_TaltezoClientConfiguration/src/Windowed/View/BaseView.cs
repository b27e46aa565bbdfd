/*
 * Base user control for configuration sub-views: it starts hidden, sends DataChanged only while
 * shown, and refreshes colours when system colours change. ShowView turns on DataChanged and makes
 * the view visible, and HideView turns both off, so RaiseDataChangedEvent and OnDataChanged fire
 * only between those calls. InitializeView places and shows or hides child controls from panel
 * specifications, finding each one by a recursive name or text search. Subclasses override
 * UpdateColours, which runs when the control is first created and whenever the static colour event
 * fires. A counter lets subclasses nest SuspendEvents and ResumeEvents calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public class BaseView : CaldeviaUserControl, ISubView
    {
        private IContainer components;

        /// <summary>
        /// The static colour event holds a reference to this view, so it must be unsubscribed here
        /// or a disposed view stays reachable and keeps getting callbacks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private TaltezoProduct _product;
        /// <summary>
        /// Nesting depth of SuspendEvents calls, and events count as suspended while it is above
        /// zero.
        /// </summary>
        private int _eventsSuspendedCount;
        /// <summary>
        /// Stays false until ShowView runs, so no DataChanged fires while the view is being filled
        /// in hidden.
        /// </summary>
        private bool _enableDataChangedEvent;
    
        public BaseView()
        {
            InitializeComponent();
            Visible = false;
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        /// <summary>
        /// Depth-first search that tests the container itself before its children, matching Text or
        /// Name case-insensitively, and returns the first hit or null. A button with Text "OK"
        /// matches the name "ok" even when its Name differs.
        /// </summary>
        protected Control FindControlRecursive(Control container, string name)
        {
            if (string.Equals(container.Text, name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(container.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return container;
            }
            foreach (Control childControl in container.Controls)
            {
                Control foundControl = FindControlRecursive(childControl, name);
                if (foundControl != null)
                {
                    return foundControl;
                }
            }
            return null;
        }

        public event EventHandler DataChanged;
        public virtual void RaiseDataChangedEvent()
        {
            if (_enableDataChangedEvent && DataChanged != null)
            {
                DataChanged(this, new EventArgs());
            }
        }

        public virtual void ShowView()
        {
            _enableDataChangedEvent = true;
            Visible = true;
        }

        public virtual void HideView()
        {
            _enableDataChangedEvent = false;
            Visible = false;
        }

        public virtual TaltezoProduct Product
        {
            protected get
            {
                return _product;
            }
            set
            {
                _product = value;
            }
        }

        public bool Fixed { get; set; }

        /// <summary>
        /// An unknown control name is skipped without error.
        /// </summary>
        public void SetControlProperties(string controlName, Point location, bool visible)
        {
            Control control = FindControlRecursive(this, controlName);
            if (control != null)
            {
                control.Visible = visible;
                control.Location = location;
            }
        }

        /// <summary>
        /// Only the dictionary values are used, and if two specifications name the same control,
        /// the one enumerated last wins.
        /// </summary>
        public void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            foreach (ConfigurationPanelSpecification specification in panels.Values)
            {
                SetControlProperties(specification.Name, specification.Location, specification.Visible);
            }
        }

        protected bool EventsSuspended
        {
            get
            {
                return _eventsSuspendedCount > 0;
            }
        }

        protected bool EnableDataChangedEvent
        {
            get
            {
                return _enableDataChangedEvent;
            }
        }

        protected void SuspendEvents()
        {
            _eventsSuspendedCount++;
        }

        protected void ResumeEvents()
        {
            // The guard keeps the count from going negative, so after an extra ResumeEvents a
            // following SuspendEvents still brings the count to 1 and suspends events.
            if (_eventsSuspendedCount > 0)
                _eventsSuspendedCount--;
        }
    
        /// <summary>
        /// Uses the same gate as RaiseDataChangedEvent but passes on the caller's event arguments.
        /// </summary>
        protected void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null && _enableDataChangedEvent)
            {
                DataChanged(this, e);
            }
        }

        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            UpdateColours();
        }

        protected static BindingSource DataSourceFromObject(object source)
        {
            BindingSource dataSource = new BindingSource();
            dataSource.DataSource = source;
            return dataSource;
        }

        /// <summary>
        /// Applies colours once, after the base creation handling, when the control is first
        /// created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            UpdateColours();
        }

        /// <summary>
        /// Empty by default, so views that need no colour handling need not override it.
        /// </summary>
        protected virtual void UpdateColours()
        {
        }
    }
}
