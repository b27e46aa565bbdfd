/*
 * Shows a grid of rows and columns in an owner-drawn list view and exposes its child text box,
 * combo box, label and button to a presenter through the view interface. Callers fill Rows and
 * Columns, then call Bind to rebuild the list view. Later edits to row item texts are pushed with
 * UpdateRows, which also colours rows whose compared items disagree. ChangesToSave and
 * DiscardChanges apply that same comparison to the row data. Hovering over a cell shows the row's
 * tooltip, word-wrapped by WordWrap and BreakLine to WordWrapLength characters per line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SR;

namespace CustomControls
{
    public class PropertiesControlView : PropertiesControl,IPropertiesControlView
    {
        /// <summary>
        /// Line separator used both to split tooltip text into lines and to join the wrapped lines
        /// back together.
        /// </summary>
        protected const string _newline = "\r\n";

        #region Events
        //Control1
        public event EventHandler ListView1SelectedIndexChanged;
        //Control2
        public event EventHandler TextBox1LostFocus;
        //Control3
        public event EventHandler ComboBox1LostFocus;
        //Control4
        public event EventHandler ComboBox1SelectedIndexChanged;
        //Control5
        public event EventHandler Button1Clicked;
        //KeyEvents
        public event KeyEventHandler ControlKeyUp;

        /// <summary>
        /// Raised after Bind or UpdateRows has refreshed the list view, with this control as
        /// sender.
        /// </summary>
        public event EventHandler ListViewDataChanged;
        #endregion Events

        /// <summary>
        /// Row and column of the cell last under the mouse, or -1 when there is none; they let the
        /// hover handler rebuild the tooltip only when the pointer moves to a different cell.
        /// </summary>
        private int lastItemIndex = -1;
        private int lastSubItemIndex = -1;
        /// <summary>
        /// Backing collections for Rows and Columns; the list view is rebuilt from them only when
        /// Bind is called.
        /// </summary>
        private CustomRowCollection _rows = new CustomRowCollection();
        private CustomColumnCollection _columns = new CustomColumnCollection();

        public PropertiesControlView()
        {
            IPropertiesControlView view = this;
            // The presenter is handed this instance through the view interface, and no reference
            // to it is kept here.
            PropertiesControlPresenter p = new PropertiesControlPresenter(view);

            //setting display modes
            this.listView1.GridLines = true;

            //setup events
            this.listView1.MouseMove += new MouseEventHandler(listView1_MouseMove);
            // Owner drawing lets the header handler paint with ColumnHeaderFont; items and
            // subitems still use default drawing.
            this.listView1.OwnerDraw = true;
            this.listView1.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listView1_DrawColumnHeader);
            this.listView1.DrawItem += new DrawListViewItemEventHandler(listView1_DrawItem);
            this.listView1.DrawSubItem += new DrawListViewSubItemEventHandler(listView1_DrawSubItem);

            // Each child control event is relayed through the matching public event, so
            // subscribers see the child control as sender.
            this.listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
            this.textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
            this.comboBox1.LostFocus += new EventHandler(comboBox1_LostFocus);
            this.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            this.textBox1.KeyUp += new KeyEventHandler(Control_KeyUp);
            this.comboBox1.KeyUp += new KeyEventHandler(Control_KeyUp);
            this.button1.Click += new EventHandler(button1_Click);

            // The editing controls start hidden and can be shown again through the visibility
            // properties below.
            button1_Visible = false;
            textBox1_Visible = false;
            label1_Visible = false;
            comboBox1_Visible = false;

            // Default tooltip wrap width of 60 characters per line.
            this.WordWrapLength = 60;
        }

        /// <summary>
        /// Forwards the click to Button1Clicked subscribers with the original sender and does
        /// nothing when there are none; the other relay handlers below follow the same pattern.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (Button1Clicked != null)
            {
                Button1Clicked(sender, e);
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListView1SelectedIndexChanged != null)
            {
                ListView1SelectedIndexChanged(sender, e);
            }
        }
        
        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            if (TextBox1LostFocus != null)
            {
                TextBox1LostFocus(sender, e);
            }
        }

        private void comboBox1_LostFocus(object sender, EventArgs e)
        {
            if (ComboBox1LostFocus != null)
            {
                ComboBox1LostFocus(sender, e);
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboBox1SelectedIndexChanged != null)
            {
                ComboBox1SelectedIndexChanged(sender, e);
            }
        }

        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            if (ControlKeyUp != null)
            {
                ControlKeyUp(sender, e);
            }
        }

        /// <summary>
        /// Rebuilds the list view completely: columns first, then one item per row, then column
        /// widths copied again from Columns, and finally ListViewDataChanged is raised. Call it
        /// after changing the shape of Rows or Columns, because UpdateRows writes into the items it
        /// creates.
        /// </summary>
        public void Bind()
        {
            BindColumns();
            BindRows();

            // The list view's original font is restored at the end of the block and stays in use,
            // so it is not disposed (it may be the font its parents share).
            Font f = listView1.Font;
            {
                if (ColumnHeaderFont != null)
                {
                    // While the widths are set, the list view temporarily uses the header font
                    // enlarged by one point; the original font is put back afterwards.
                    listView1.Font = new Font(ColumnHeaderFont.FontFamily, ColumnHeaderFont.SizeInPoints + 1, ColumnHeaderFont.Style);
                }

                // Indexes Columns by list view column, which is valid because BindColumns creates
                // exactly one list view column per entry.
                for (int i = 0; i < listView1.Columns.Count; i++)
                {
                    listView1.Columns[i].Width = this.Columns[i].Width;
                }

                listView1.Font = f;
            }

            if (ListViewDataChanged != null)
            {
                ListViewDataChanged(this, new EventArgs());
            }
        }

        private void BindColumns()
        {
            // Existing columns are discarded so that repeated Bind calls do not append duplicates.
            listView1.Columns.Clear();

            for (int i = 0; i < this.Columns.Count; i++)
            {
                listView1.Columns.Add(this.Columns[i].Text, this.Columns[i].Width, this.Columns[i].TextAlign);
            }
        }

        /// <summary>
        /// Maps the mouse position to a cell and updates the shared tooltip when the pointer enters
        /// a different cell.
        /// </summary>
        private void listView1_MouseMove(object sender, MouseEventArgs e)
        {
            Point pos = e.Location;
            ListViewItem item = listView1.GetItemAt(pos.X, pos.Y);

            if (item == null)
            {
                lastItemIndex = -1;
                lastSubItemIndex = -1;
                toolTip1.SetToolTip(listView1, null);
            }
            else
            {
                int itemIndex = item.Index;
                int subItemIndex = -1;
                // Finds the subitem by adding column widths from the left until the running total
                // reaches the mouse X. With widths 100 and 150 and X = 120, the total first
                // reaches 250 at column 1. The index stays -1 when the pointer is past the last
                // subitem.
                int sum = 0;

                for (int i = 0; i < item.SubItems.Count; i++)
                {
                    sum += (listView1.Columns[i].Width);
                    if (sum >= pos.X)
                    {
                        subItemIndex = i;
                        break;
                    }
                }

                if (itemIndex == -1 || subItemIndex == -1)
                {
                    toolTip1.SetToolTip(listView1, null);
                }
                else if (itemIndex != this.lastItemIndex || subItemIndex != this.lastSubItemIndex)
                {
                    // No tooltip is shown for a row without tooltip text or over an empty cell;
                    // the text shown belongs to the row, not to the cell.
                    if (item.ToolTipText == "" || item.SubItems[subItemIndex].Text == "")
                    {
                        toolTip1.SetToolTip(listView1, null);
                    }
                    else
                    {
                        // The tooltip is deactivated and cleared before the new text is set, then
                        // reactivated.
                        toolTip1.Active = false;
                        toolTip1.SetToolTip(listView1, null);

                        string formatted = WordWrap(item.ToolTipText, this.WordWrapLength);

                        toolTip1.SetToolTip(listView1, formatted);
                        toolTip1.Active = true;
                    }
                }

                // Remembered even when no tooltip was set, so the checks above run once per cell
                // entered.
                this.lastItemIndex = itemIndex;
                this.lastSubItemIndex = subItemIndex;
            }
        }

        private void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Rows and cells keep the standard look; only the headers are custom drawn.
            e.DrawDefault = true;
        }

        private void listView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Without a header font, the system draws the header.
            if (this.ColumnHeaderFont == null)
            {
                e.DrawDefault = true;
            }
            else
            {
                using (StringFormat sf = new StringFormat())
                {
                    // Left alignment needs no case because a new StringFormat already aligns text
                    // near.
                    switch (e.Header.TextAlign)
                    {
                        case HorizontalAlignment.Center: sf.Alignment = StringAlignment.Center; break;
                        case HorizontalAlignment.Right: sf.Alignment = StringAlignment.Far; break;
                    }

                    e.DrawBackground();

                    // Header text is drawn in dark blue inside the header bounds with the
                    // configured font.
                    e.Graphics.DrawString(e.Header.Text, this.ColumnHeaderFont, Brushes.DarkBlue, e.Bounds, sf);
                }
            }
        }

        /// <summary>
        /// Font for custom-drawn headers; null selects default header drawing and skips the
        /// temporary font swap in Bind.
        /// </summary>
        public Font ColumnHeaderFont { get; set; }

        #region Wordwrap for Tooltip
        /// <summary>
        /// Word wrap the given text to fit within the specified width.
        /// </summary>
        /// <param name="text">Text to be word wrapped</param>
        /// <param name="width">Width, in characters, to which the text should be word wrapped</param>
        /// <returns>The modified text</returns>
        public static string WordWrap(string text, int width)
        {
            // Splits the text on _newline and breaks each line longer than width at the last
            // whitespace run found by BreakLine, dropping whitespace after each break. Every
            // output line, including the last, ends with _newline. Example: "hello world foo" with
            // width 8 gives "hello", "world" and "foo", each followed by _newline. Empty text
            // yields an empty string.
            int pos, next;
            StringBuilder sb = new StringBuilder();


            // Lucidity check
            if (width < 1)
                return text;


            // Parse each line of text
            for (pos = 0; pos < text.Length; pos = next)
            {
                // Find end of line
                int eol = text.IndexOf(_newline, pos);

                // A final line without a trailing separator runs to the end of the text; otherwise
                // next skips past the separator.
                if (eol == -1)
                    next = eol = text.Length;
                else
                    next = eol + _newline.Length;


                // Copy this line of text, breaking into smaller lines as needed
                if (eol > pos)
                {
                    do
                    {
                        int len = eol - pos;

                        // Only lines longer than width are broken, and BreakLine returns at most
                        // width characters.
                        if (len > width)
                            len = BreakLine(text, pos, width);

                        sb.Append(text, pos, len);
                        sb.Append(_newline);


                        // Trim whitespace following break
                        pos += len;

                        // Whitespace at the start of the next piece is skipped so that continued
                        // lines do not begin with spaces.
                        while (pos < eol && Char.IsWhiteSpace(text[pos]))
                            pos++;
                    } while (eol > pos);
                }
                else sb.Append(_newline); // Empty line
            }

            return sb.ToString();
        }

        /// <summary>
        /// Locates position to break the given line so as to avoid
        /// breaking words.
        /// </summary>
        /// <param name="text">String that contains line of text</param>
        /// <param name="pos">Index where line of text starts</param>
        /// <param name="max">Maximum line length</param>
        /// <returns>The modified line length</returns>
        public static int BreakLine(string text, int pos, int max)
        {
            // Find last whitespace in line
            int i = max - 1;

            // Scans back from the last character that fits; the caller only calls this when more
            // than max characters remain, so every index stays inside the text.
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
                i--;

            if (i < 0)
                return max; // No whitespace found; break at maximum length


            // Find start of whitespace
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
                i--;


            // Return length of text before whitespace
            return i + 1;
        }
        #endregion Wordwrap for Tooltip

        /// <summary>
        /// Creates one list item per row, with one subitem per row item, and copies the row's font
        /// and tooltip text.
        /// </summary>
        private void BindRows()
        {
            listView1.Items.Clear();

            for (int r = 0; r < this.Rows.Count; r++)
            {
                List<string> info = new List<string>();
                for (int i = 0; i < this.Rows[r].Items.Count; i++)
                {
                    string itemValue = this.Rows[r].Items[i].Text;

                    // Items edited through a file dialog show only the file name behind a fixed
                    // prefix, so a path ending in \data\a.cfg shows as (...)\a.cfg. Blank paths
                    // show as empty, and other texts are trimmed.
                    if (this.Rows[r].Items[i].Editable == EditMode.OpenFileDialog
                        || this.Rows[r].Items[i].Editable == EditMode.SaveFileDialog)
                    {
                        if (itemValue.Trim() == "")
                        {
                            info.Add("");
                        }
                        else
                        {
                            info.Add("(...)\\" + System.IO.Path.GetFileName(itemValue));
                        }
                    }
                    else
                    {
                        info.Add(itemValue.Trim());
                    }
                }

                ListViewItem item = new ListViewItem(info.ToArray());

                if (this.Rows[r].Font != null)
                {
                    item.Font = this.Rows[r].Font;
                }

                item.ToolTipText = this.Rows[r].ToolTipText;
                listView1.Items.Add(item);
            }
        }
        #region Properties
        /// <summary>
        /// Refreshes the existing list items in place without rebuilding them, and requires that
        /// Bind already created an item with enough subitems for every row. Cell texts use the same
        /// formatting as BindRows, so a cell is reassigned only when its display text differs.
        /// </summary>
        public void UpdateRows()
        {
            for (int r = 0; r < this.Rows.Count; r++)
            {
                List<string> info = new List<string>();
                bool changed = false;
                string lastItem = null;

                for (int i = 0; i < this.Rows[r].Items.Count; i++)
                {
                    string itemValue = this.Rows[r].Items[i].Text;

                    if (this.Rows[r].Items[i].Editable == EditMode.OpenFileDialog
                        || this.Rows[r].Items[i].Editable == EditMode.SaveFileDialog)
                    {
                        if (itemValue.Trim() == "")
                        {
                            info.Add("");
                        }
                        else
                        {
                            info.Add("(...)\\" + System.IO.Path.GetFileName(itemValue));
                        }
                    }
                    else
                    {
                        info.Add(itemValue.Trim());
                    }


                    // A row counts as changed when any CompareItem-flagged value differs from the
                    // previous flagged value in that row, compared untrimmed. Flagged values A, A
                    // leave the row unchanged; A, B mark it as changed.
                    if (this.Rows[r].Items[i].CompareItem)
                    {
                        if (lastItem != null && lastItem != itemValue)
                        {
                            changed = true;
                        }
                        lastItem = itemValue;
                    }
                }

                for (int i = 0; i < info.Count; i++)
                {
                    if (listView1.Items[r].SubItems[i].Text != info[i])
                    {
                        listView1.Items[r].SubItems[i].Text = info[i];
                    }
                }

                // Changed rows get the row's ChangedRowColor and the others get DefaultRowColor;
                // each colour is assigned only when it differs from the current one.
                if (changed)
                {
                    if (listView1.Items[r].BackColor != this.Rows[r].ChangedRowColor)
                    {
                        listView1.Items[r].BackColor = this.Rows[r].ChangedRowColor;
                    }
                }
                else
                {
                    if (listView1.Items[r].BackColor != this.Rows[r].DefaultRowColor)
                    {
                        listView1.Items[r].BackColor = this.Rows[r].DefaultRowColor;
                    }
                }
            }

            if (this.ListViewDataChanged != null)
            {
                this.ListViewDataChanged(this, new EventArgs());
            }
        }

        public void listView1_Focus()
        {
            // Moves keyboard focus to the list view.
            listView1.Focus();
        }

        public void textBox1_Focus()
        {
            textBox1.Focus();
        }

        /// <summary>
        /// Rows and Columns return the live collections; edits to them reach the list view only
        /// after Bind or UpdateRows.
        /// </summary>
        public CustomRowCollection Rows
        {
            get { return this._rows; }
        }

        public CustomColumnCollection Columns
        {
            get { return this._columns; }
        }



        public string textBox1_Text
        {
            get
            {
                return this.textBox1.Text;
            }
            set
            {
                this.textBox1.Text = value;
            }
        }

        public string comboBox1_Text
        {
            get
            {
                return this.comboBox1.Text;
            }
            set
            {
                this.comboBox1.Text = value;
            }
        }

        public bool textBox1_Visible
        {
            get
            {
                return this.textBox1.Visible;
            }
            set
            {
                this.textBox1.Visible = value;
            }
        }

        public bool comboBox1_Visible
        {
            get
            {
                return this.comboBox1.Visible;
            }
            set
            {
                this.comboBox1.Visible = value;
            }
        }

        /// <summary>
        /// label1_Visible and label1_Text act on labelTitle.
        /// </summary>
        public bool label1_Visible
        {
            get
            {
                return this.labelTitle.Visible;
            }
            set
            {
                this.labelTitle.Visible = value;
            }
        }

        public bool button1_Visible
        {
            get
            {
                return this.button1.Visible;
            }
            set
            {
                this.button1.Visible = value;
            }
        }

        public ListView.SelectedIndexCollection listView1_SelectedIndices
        {
            get
            {
                return this.listView1.SelectedIndices;
            }
        }

        public ComboBox.ObjectCollection comboBox1_Items
        {
            get
            {
                return this.comboBox1.Items;
            }
        }

        public string label1_Text
        {
            get
            {
                return this.labelTitle.Text;
            }
            set
            {
                this.labelTitle.Text = value;
            }
        }

        public ComboBoxStyle comboBox1_DropDownStyle
        {
            get
            {
                return this.comboBox1.DropDownStyle;
            }
            set
            {
                this.comboBox1.DropDownStyle = value;
            }
        }

        public string button1_Text
        {
            get
            {
                return this.button1.Text;
            }
            set
            {
                this.button1.Text = value;
            }
        }

        public ListView.ListViewItemCollection listView1_Items
        {
            get
            {
                return this.listView1.Items;
            }
        }


        /// <summary>
        /// Reads or replaces the list view's font, which is the font Bind restores after its
        /// temporary swap.
        /// </summary>
        public System.Drawing.Font ListViewFont
        {
            get
            {
                return this.listView1.Font;
            }
            set
            {
                this.listView1.Font = value;
            }
        }

        /// <summary>
        /// True when any row has flagged items whose values differ, using the same comparison as
        /// UpdateRows, and returns at the first such row. An empty Rows collection gives false.
        /// </summary>
        public bool ChangesToSave
        {
            get 
            {

                for (int r = 0; r < this.Rows.Count; r++)
                {
                    string lastItem = null;

                    for (int i = 0; i < this.Rows[r].Items.Count; i++)
                    {
                        string itemValue = this.Rows[r].Items[i].Text;

                        if (this.Rows[r].Items[i].CompareItem)
                        {
                            if (lastItem != null && lastItem != itemValue)
                            {
                                return true;
                            }
                            lastItem = itemValue;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// In each row, a flagged item whose value differs from the preceding flagged one is set
        /// back to that preceding value, so with flagged values A, B the second becomes A.
        /// UpdateRows then refreshes the display and the colours.
        /// </summary>
        public void DiscardChanges()
        {
            for (int r = 0; r < this.Rows.Count; r++)
            {
                string lastItem = null;

                for (int i = 0; i < this.Rows[r].Items.Count; i++)
                {
                    string itemValue = this.Rows[r].Items[i].Text;

                    if (this.Rows[r].Items[i].CompareItem)
                    {
                        if (lastItem != null && lastItem != itemValue)
                        {
                            this.Rows[r].Items[i].Text = lastItem;
                        }
                        lastItem = itemValue;
                    }
                }
            }


            this.UpdateRows();
        }



        /// <summary>
        /// Characters per tooltip line passed to WordWrap; values below 1 leave tooltip text
        /// unwrapped.
        /// </summary>
        public int WordWrapLength { get; set; }

        #endregion
    }
}
