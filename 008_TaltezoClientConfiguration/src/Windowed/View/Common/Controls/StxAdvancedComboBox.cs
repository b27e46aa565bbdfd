/*
 * A combo box that, while no item is selected, is covered by a label placed in the same parent at
 * the same location and size, showing either the advanced item's text or "Advanced". The label and
 * its tooltip are created once the control first gets a parent, and are moved to each later
 * parent. Assigning a negative SelectedIndex shows the label, and any other value hides it.
 * Clicking the label asks for confirmation. If confirmed, AdvancedSettingClick subscribers handle
 * it, or else the selection resets to DefaultIndex and a commit is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
    public class CaldeviaAdvancedComboBox : CaldeviaComboBox
    {
        private CaldeviaLabel advancedLabel;
        private CaldeviaToolTip advancedToolTip;
        private object advancedItem;
        private bool showAdvancedItem = false;
        private string advancedToolTipText = string.Empty;
        /// <summary>
        /// Backing delegate kept explicitly so OnAdvancedSettingClick can tell whether any handler
        /// is attached.
        /// </summary>
        private EventHandler advancedSettingClick;

        public event EventHandler AdvancedSettingClick
        {
            add { advancedSettingClick = (EventHandler)Delegate.Combine(advancedSettingClick, value); }
            remove { advancedSettingClick = (EventHandler)Delegate.Remove(advancedSettingClick, value); }
        }

        /// <summary>
        /// Index restored when the user overrides the advanced setting and no AdvancedSettingClick
        /// handler exists; ignored unless it is less than Items.Count.
        /// </summary>
        public int DefaultIndex { get; set; }
        public string MessageBoxText { private get; set; }
        public string MessageBoxTitle { private get; set; }

        public CaldeviaAdvancedComboBox()
        {
            AdvancedItem = null;

            AdvancedToolTipText = "Format selected in advanced mode. Click to change";
            MessageBoxText = "Are you sure you want to override this advanced setting?";
            MessageBoxTitle = "Advanced setting";
        }

        public object AdvancedItem
        {
            get { return advancedItem; }
            set
            {
                // While the stored item is null every assignment passes, null included. The label
                // text changes only when ShowAdvancedItemValue is true, so otherwise it keeps
                // showing "Advanced".
                if (advancedItem == null || !advancedItem.Equals(value))
                {
                    advancedItem = value;
                    if (advancedLabel != null && ShowAdvancedItemValue)
                        advancedLabel.Text = advancedItem != null ? advancedItem.ToString() : "Advanced";
                }
            }
        }

        public string AdvancedToolTipText
        {
            get { return advancedToolTipText; }
            set
            {
                if (!string.Equals(advancedToolTipText, value, StringComparison.Ordinal))
                {
                    advancedToolTipText = value;

                    if (advancedToolTip != null)
                    {
                        // The key must match the one used in CreateAdvancedToolTip; before the
                        // tooltip exists only the field changes, and creation reads it later.
                        CaldeviaToolTipTextItem item = advancedToolTip.GetToolTipItem("AdvancedText") as CaldeviaToolTipTextItem;
                        item.Text = advancedToolTipText;
                    }
                }
            }
        }

        [Browsable(false)]
        public bool InAdvancedMode
        {
            // False until a parent has been assigned, because the label does not exist before
            // then.
            get { return advancedLabel != null && advancedLabel.Visible; }
        }

        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                base.SelectedIndex = value;
                // The overlay follows the assigned value: -1 shows the label, 0 or more hides it.
                if (advancedLabel != null) advancedLabel.Visible = value < 0;
            }
        }

        public bool ShowAdvancedItemValue
        {
            get { return showAdvancedItem; }
            set
            {
                if (value != showAdvancedItem)
                {
                    showAdvancedItem = value;
                    // Turning this off reverts the text to "Advanced" even when an item is set.
                    if (advancedLabel != null)
                        advancedLabel.Text = value && advancedItem != null ? advancedItem.ToString() : "Advanced";
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the overlay the same size as the combo box; Location below matches too because
            // both share one parent.
            if (advancedLabel != null) advancedLabel.Size = Size;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (advancedLabel != null) advancedLabel.Location = Location;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The label and tooltip are created here rather than by a designer, so they are
            // disposed here.
            if (disposing)
            {
                if (advancedLabel != null)
                    advancedLabel.Dispose();
                if (advancedToolTip != null)
                    advancedToolTip.Dispose();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            // The label must exist before the tooltip, which is bound to it. When Parent becomes
            // null both calls do nothing and the label stays in the old parent.
            CreateAdvancedLabel(Parent);
            CreateAdvancedToolTip(Parent, advancedLabel);
        }

        private void OnAdvancedLabelClick(object sender, EventArgs e)
        {
            if (CaldeviaMessageBox.Show(MessageBoxText, MessageBoxTitle, MessageButtons.YesNo, MessageIcons.QuestionMark) == DialogResult.Yes)
            {
                // A subscribed handler replaces the default reset; DefaultIndex is used only when
                // nobody listens.
                if (!OnAdvancedSettingClick(EventArgs.Empty))
                {
                    if (DefaultIndex < Items.Count)
                    {
                        SelectedIndex = DefaultIndex;
                        // Setting SelectedIndex in code does not raise SelectionChangeCommitted,
                        // so it is raised here so listeners see the override.
                        OnSelectionChangeCommitted(e);
                    }
                }
            }
        }

        private void OnAdvancedLabelVisibleChanged(object sender, EventArgs e)
        {
            // Brought to front so the label is drawn above the combo box it covers in the shared
            // parent.
            if (advancedLabel.Visible) advancedLabel.BringToFront();
        }

        /// <summary>
        /// Returns true when at least one handler was invoked.
        /// </summary>
        private bool OnAdvancedSettingClick(EventArgs e)
        {
            if (advancedSettingClick != null)
            {
                advancedSettingClick(this, e);
                return true;
            }

            return false;
        }
        
        private void CreateAdvancedLabel(Control parent)
        {
            if (parent != null)
            {
                // On the first parent the label is built; on later parent changes it is taken from
                // its previous parent and added to the new one.
                if (advancedLabel == null)
                {
                    advancedLabel = new CaldeviaLabel();
                    advancedLabel.Text = AdvancedItem != null ? AdvancedItem.ToString() : "Advanced";
                    advancedLabel.TextAlign = ContentAlignment.MiddleCenter;
                    advancedLabel.BorderStyle = BorderStyle.Fixed3D;
                    advancedLabel.Location = Location;
                    advancedLabel.Size = Size;
                    // Initial visibility reflects the current selection, matching the rule in the
                    // SelectedIndex setter.
                    advancedLabel.Visible = (SelectedIndex < 0);
                    advancedLabel.Click += OnAdvancedLabelClick;
                    advancedLabel.VisibleChanged += OnAdvancedLabelVisibleChanged;
                }
                else
                    advancedLabel.Parent.Controls.Remove(advancedLabel);

                parent.Controls.Add(advancedLabel);
            }
        }
        
        private void CreateAdvancedToolTip(Control parent, CaldeviaLabel advancedLabel)
        {
            if (parent != null && advancedLabel != null)
            {
                if (advancedToolTip == null)
                {
                    advancedToolTip = new CaldeviaToolTip(advancedLabel);
                    CaldeviaToolTipTextItem item = new CaldeviaToolTipTextItem("AdvancedText", AdvancedToolTipText);
                    advancedToolTip.AddToolTipItem(item);
                    advancedToolTip.SetToolTip(advancedLabel, 3000, 1000);
                    advancedToolTip.UpdateScale();
                }
                else if (advancedToolTip.Parent != null)
                {
                    // The tooltip is moved only if it already has a parent; creating it does not
                    // add it to the parent here.
                    advancedToolTip.Parent.Controls.Remove(advancedToolTip);
                    parent.Controls.Add(advancedToolTip);
                }
            }
        }
    }
}
