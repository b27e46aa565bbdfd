/*
 * Declares the edit modes a property row can use and an interface for a property list view: a list
 * of rows and columns plus one text box, combo box, label and button, each exposed through its
 * text, visibility, items or focus. Code holding the interface can change those controls and react
 * to their events without touching the Windows Forms controls directly.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// DropDown and SelectableTextBox share the value 2 with ComboBox, so turning 2 back into a
    /// name gives one name for all three, and a switch cannot list ComboBox and an alias as
    /// separate cases.
    /// </summary>
    public enum EditMode : int
    {
        ReadOnly = 0,
        TextBox = 1,
        ComboBox = 2,
        SaveFileDialog = 3,
        OpenFileDialog = 4,
        // The callers' other names for a combo box: list-only or free text is set per item.
        DropDown = ComboBox,
        SelectableTextBox = ComboBox,
        // A combo box over a value that holds the index of the chosen item.
        ComboBoxEdit = 5
    }

    public interface IPropertiesControlView
    {
        #region Properties
        CustomRowCollection Rows { get; }
        CustomColumnCollection Columns { get; }
        ListView.ListViewItemCollection listView1_Items { get; }
        String textBox1_Text { get; set; }
        String comboBox1_Text { get; set; }
        String label1_Text { get; set; }
        String button1_Text { get; set; }
        Boolean textBox1_Visible { get; set; }
        Boolean comboBox1_Visible { get; set; }
        Boolean button1_Visible { get; set; }
        Boolean label1_Visible { get; set; }
        ListView.SelectedIndexCollection listView1_SelectedIndices { get; }
        ComboBox.ObjectCollection comboBox1_Items { get; }
        ComboBoxStyle comboBox1_DropDownStyle { get; set; }
        #endregion
        #region Events
        event EventHandler ListView1SelectedIndexChanged;
        event EventHandler TextBox1LostFocus;
        event EventHandler ComboBox1LostFocus;
        event EventHandler ComboBox1SelectedIndexChanged;
        event EventHandler Button1Clicked;
        event KeyEventHandler ControlKeyUp;
        event EventHandler ListViewDataChanged;
        #endregion
        #region Functions
        void listView1_Focus();
        void textBox1_Focus();
        void UpdateRows();
        void Bind();
        #endregion
    }
}
