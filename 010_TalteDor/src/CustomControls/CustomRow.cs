/*
 * Describes a property grid's rows, columns and cells. Each CustomItem either holds fixed text or
 * reads and writes a named public property or field of a source object through reflection, turning
 * combo box indexes into their item text and back. Rows hold their items in a
 * CustomItemCollection, whose Add overloads build the items, and columns carry a key, heading,
 * width and alignment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// One cell of a property-grid row: either fixed text, or a property of an object read and
    /// written by name through reflection, with how it may be edited.
    /// </summary>
    public class CustomItem
    {
        private readonly string fixedText;
        private readonly object source;
        private readonly string propertyName;

        public EditMode Editable { get; set; }
        public string[] ComboBoxItems { get; set; }
        public bool ComboBoxListOnly { get; set; }
        /// <summary>Compared with the row's other compared items; a difference marks the row changed.</summary>
        public bool CompareItem { get; set; }

        public CustomItem(string text)
        {
            fixedText = text;
            // Fixed text cannot be edited, and its CompareItem stays false.
            Editable = EditMode.ReadOnly;
        }

        public CustomItem(object source, string propertyName, EditMode editable, string[] comboBoxItems, bool listOnly, bool compare)
        {
            this.source = source;
            this.propertyName = propertyName;
            Editable = editable;
            ComboBoxItems = comboBoxItems;
            ComboBoxListOnly = listOnly;
            CompareItem = compare;
        }

        public string Text
        {
            get
            {
                if (source == null) return fixedText;
                PropertyInfo p = source.GetType().GetProperty(propertyName);
                // A property is looked up first and a public field second; if the name matches
                // neither, GetField gives null and the read throws.
                object value = p != null ? p.GetValue(source, null) : source.GetType().GetField(propertyName).GetValue(source);
                string text = value == null ? "" : value.ToString();
                int index;
                // In ComboBoxEdit the stored value is an index into ComboBoxItems: with items Off,
                // On, Auto a value of 2 shows as Auto, while a value of 5 or a non-number shows as
                // its own text.
                if (Editable == EditMode.ComboBoxEdit && int.TryParse(text, out index) && index >= 0 && index < ComboBoxItems.Length)
                    return ComboBoxItems[index];
                return text;
            }
            set
            {
                if (source == null) return;
                // This reverses the read: Auto becomes "2" before conversion, and text that is not
                // in the list is passed on unchanged.
                if (Editable == EditMode.ComboBoxEdit && Array.IndexOf(ComboBoxItems, value) >= 0)
                    value = Array.IndexOf(ComboBoxItems, value).ToString();
                PropertyInfo p = source.GetType().GetProperty(propertyName);
                // A property without a setter is left as it is, with no error; Convert.ChangeType
                // throws when the text does not fit the type, as "abc" does for an int.
                if (p != null && p.CanWrite)
                    p.SetValue(source, Convert.ChangeType(value, p.PropertyType), null);
                else if (p == null)
                {
                    FieldInfo f = source.GetType().GetField(propertyName);
                    f.SetValue(source, Convert.ChangeType(value, f.FieldType));
                }
            }
        }
    }

    public class CustomItemCollection : List<CustomItem>
    {
        public void Add(string text)
        {
            Add(new CustomItem(text));
        }

        public void Add(object source, string propertyName, EditMode editable, bool compare)
        {
            // No combo box list is passed here, so ComboBoxEdit items need the longer overload.
            Add(new CustomItem(source, propertyName, editable, null, false, compare));
        }

        public void Add(object source, string propertyName, EditMode editable, string[] comboBoxItems, bool listOnly, bool compare)
        {
            Add(new CustomItem(source, propertyName, editable, comboBoxItems, listOnly, compare));
        }
    }

    /// <summary>One row of the property grid: its cells, tool tip, font and colours.</summary>
    public class CustomRow
    {
        public string Name { get; private set; }
        public CustomItemCollection Items { get; private set; }
        public string ToolTipText { get; set; }
        public Font Font { get; set; }
        public Color ChangedRowColor { get; set; }
        public Color DefaultRowColor { get; set; }

        public CustomRow(string name) : this(name, null) { }

        /// <summary>
        /// Rows start with empty items and an empty tool tip, light yellow for a changed row and
        /// the window colour otherwise; the one-argument constructor leaves Font null.
        /// </summary>
        public CustomRow(string name, Font font)
        {
            Name = name;
            Font = font;
            Items = new CustomItemCollection();
            ToolTipText = "";
            ChangedRowColor = Color.LightYellow;
            DefaultRowColor = SystemColors.Window;
        }
    }

    public class CustomRowCollection : List<CustomRow> { }

    /// <summary>One column of the property grid.</summary>
    public class CustomColumn
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public int Width { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
    }

    public class CustomColumnCollection : List<CustomColumn>
    {
        public void Add(string key, string text, string imageKey, int width)
        {
            // Columns added this way are left-aligned.
            Add(new CustomColumn { Key = key, Text = text, Width = width, TextAlign = HorizontalAlignment.Left });
        }

        public void Add(string key, string text, int width, HorizontalAlignment textAlign)
        {
            Add(new CustomColumn { Key = key, Text = text, Width = width, TextAlign = textAlign });
        }
    }
}
