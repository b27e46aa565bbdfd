/*
 * Drives an in-place editor for a list of rows: when one row is selected it binds the first
 * editable cell of that row to a label plus a text box, a combo box, or a text box with a browse
 * button. When the editor loses focus, the edited text is written back into that cell and the view
 * is told to update its rows. EditRowIndex and EditColumnIndex remember the bound cell between
 * events. The selection handler sets them, and the lost-focus, Escape and browse-button handlers
 * read them. The constructor wires every handler to the view's events, so nothing happens until
 * the view raises them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CustomControls
{

  //------------------------------------------------------------------------------

  public class PropertiesControlPresenter
  {
    //------------------------------------------------------------------------------
    #region Variable Definitions
    //------------------------------------------------------------------------------

    //---interface variable---
    IPropertiesControlView view;

    //---user defined variables---
    int EditRowIndex = -1;
    /// <summary>
    /// Row and column of the cell bound to the editor, both -1 until a row with an editable cell is
    /// selected. The commit, restore and browse handlers index Rows with them directly, so they
    /// need a bound cell when those events fire.
    /// </summary>
    int EditColumnIndex = -1;

    #endregion 

    //------------------------------------------------------------------------------
    #region Constructors
    //------------------------------------------------------------------------------

    public PropertiesControlPresenter(IPropertiesControlView View)
    {
      // The view is stored before any handler is attached, because every handler reads it.
      view = View;
      view.ControlKeyUp += new KeyEventHandler(view_ControlKeyUp);
      view.ComboBox1LostFocus += new EventHandler(view_ComboBox1LostFocus);
      view.TextBox1LostFocus += new EventHandler(view_TextBox1LostFocus);
      view.ComboBox1SelectedIndexChanged += new EventHandler(view_ComboBox1SelectedIndexChanged);
      view.ListView1SelectedIndexChanged += new EventHandler(view_ListView1SelectedIndexChanged);
      view.Button1Clicked += new EventHandler(view_Button1Clicked);
    }

    #endregion

    //------------------------------------------------------------------------------

    void view_Button1Clicked(object sender, EventArgs e)
    {
      // The browse button acts only for OpenFileDialog and SaveFileDialog cells; for any other
      // edit mode a click does nothing.
      if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == CustomControls.EditMode.OpenFileDialog)
      {
        OpenFileDialog fd = new OpenFileDialog();
        fd.Filter = "All files (*.*)|*.*";
        // The start folder comes from the executing assembly's CodeBase, which is a URI, and the
        // Replace strips a "file:\" prefix the directory string may carry.
        fd.InitialDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");
        fd.Multiselect = false;
        fd.CheckFileExists = true;

        // On Cancel the text box keeps its old text.
        if (fd.ShowDialog() == DialogResult.OK)
        {
          // Only the text box changes here; the cell itself is written later by
          // view_TextBox1LostFocus.
          view.textBox1_Text = fd.FileName;
        }

        fd.Dispose();
        // Focus goes back to the text box, so the chosen path is committed when focus next leaves
        // it.
        view.textBox1_Focus();
      }
      else
        if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == CustomControls.EditMode.SaveFileDialog)
        {
          SaveFileDialog fd = new SaveFileDialog();
          fd.Filter = "All files (*.*)|*.*";
          fd.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");
          fd.OverwritePrompt = true;
          // The save dialog starts from the current text, so the user can keep or change the
          // existing name.
          fd.FileName = view.textBox1_Text;

          if (fd.ShowDialog() == DialogResult.OK)
          {
            view.textBox1_Text = fd.FileName;
          }

          fd.Dispose();
          view.textBox1_Focus();
        }
    }

    //---Event Handlers---
    //------------------------------------------------------------------------------

    private void view_ListView1SelectedIndexChanged(object sender, EventArgs e)
    {
      // With several rows selected, the loop starts at 1, so only the first selected row stays
      // selected, and this call returns without binding anything.
      if (view.listView1_SelectedIndices.Count > 1)
      {
        for (int i = 1; i < view.listView1_SelectedIndices.Count; i++)
        {
          view.listView1_Items[view.listView1_SelectedIndices[i]].Selected = false;
        }
        return;
      }

      // With nothing selected, any pending edit of the bound cell is committed first and then
      // every editor control is hidden; the edit indices are left as they were.
      if (view.listView1_SelectedIndices.Count== 0)
      {
        //---if the text box is visible, then---
        if (EditRowIndex > -1 && EditColumnIndex > -1)
        {
          if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.TextBox ||
            view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.OpenFileDialog ||
            view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.SaveFileDialog)
          {
            // The lost-focus handler is called directly to commit the text, because the text box
            // may not get a real focus-loss event before it is hidden.
            view_TextBox1LostFocus(this, new EventArgs());
          }
          else if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.ComboBox || view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.ComboBoxEdit)
          {
            view_ComboBox1LostFocus(this, new EventArgs());
          }
        }
        view.label1_Visible = false;
        view.textBox1_Visible = false;
        view.comboBox1_Visible = false;
        view.button1_Visible = false;
      }
      else
        if (view.listView1_SelectedIndices.Count > 0)
        {
          // Only the first selected row is edited.
          int rowIndex = view.listView1_SelectedIndices[0];
          bool found = false;
          // Cells are scanned left to right and the loop stops at the first editable one. For
          // example, a row whose column 1 is ReadOnly and column 2 is ComboBox binds column 2. The
          // label always shows the text of cell 0.
          for (int i = 0; i < view.Rows[rowIndex].Items.Count && found == false; i++)
          {
            if (view.Rows[rowIndex].Items[i].Editable == CustomControls.EditMode.TextBox)
            {
              view.button1_Visible = false;
              view.label1_Text = view.Rows[rowIndex].Items[0].Text;
              view.label1_Visible = true;
              view.textBox1_Text = view.Rows[rowIndex].Items[i].Text;
              view.textBox1_Visible = true;
              view.comboBox1_Visible = false;

              EditColumnIndex = i;
              EditRowIndex = rowIndex;
              found = true;
            }
            else if (view.Rows[rowIndex].Items[i].Editable == CustomControls.EditMode.ComboBox || view.Rows[rowIndex].Items[i].Editable == CustomControls.EditMode.ComboBoxEdit)
            {
              view.button1_Visible = false;
              view.label1_Text = view.Rows[rowIndex].Items[0].Text;
              view.label1_Visible = true;
              view.textBox1_Visible = false;
              view.comboBox1_Visible = true;

              view.comboBox1_Items.Clear();

              // ComboBoxListOnly restricts input to the list entries (DropDownList); otherwise
              // DropDown also lets the user type a value.
              if (view.Rows[rowIndex].Items[i].ComboBoxListOnly)
              {
                view.comboBox1_DropDownStyle = ComboBoxStyle.DropDownList;
              }
              else
              {
                view.comboBox1_DropDownStyle = ComboBoxStyle.DropDown;
              }
              if (view.Rows[rowIndex].Items[i].ComboBoxItems != null)
              {
                for (int j = 0; j < view.Rows[rowIndex].Items[i].ComboBoxItems.Length; j++)
                {
                  view.comboBox1_Items.Add(view.Rows[rowIndex].Items[i].ComboBoxItems[j]);
                }
              }
              // The first entry is shown only when the item has combo entries.
              // The next line then replaces the text with the item's current value.
              if (view.comboBox1_Items.Count > 0)
                view.comboBox1_Text = view.comboBox1_Items[0].ToString();

              view.comboBox1_Text = view.Rows[rowIndex].Items[i].Text;
              // Binding the cell last means the lost-focus handlers write to this cell from now
              // on.
              EditColumnIndex = i;
              EditRowIndex = rowIndex;
              found = true;
            }
            else if (view.Rows[rowIndex].Items[i].Editable == CustomControls.EditMode.SaveFileDialog)
            {
              view.textBox1_Text = view.Rows[rowIndex].Items[i].Text;
              view.textBox1_Visible = true;
              view.button1_Visible = true;
              view.button1_Text = "Save As";
              view.label1_Text = view.Rows[rowIndex].Items[0].Text;
              view.label1_Visible = true;
              view.comboBox1_Visible = false;

              EditColumnIndex = i;
              EditRowIndex = rowIndex;
              found = true;
            }
            else if (view.Rows[rowIndex].Items[i].Editable == CustomControls.EditMode.OpenFileDialog)
            {
              view.textBox1_Text = view.Rows[rowIndex].Items[i].Text;
              view.textBox1_Visible = true;
              view.button1_Visible = true;
              view.button1_Text = "Open";
              view.label1_Text = view.Rows[rowIndex].Items[0].Text;
              view.label1_Visible = true;
              view.comboBox1_Visible = false;

              EditColumnIndex = i;
              EditRowIndex = rowIndex;
              found = true;
            }
          }
          // A row with no editable cell, such as a heading row, hides the editor and clears the
          // binding to -1.
          if (found == false)
          {
            view.button1_Visible = false;
            view.textBox1_Visible = false;
            view.comboBox1_Visible = false;
            view.label1_Visible = false;
            EditColumnIndex = -1;
            EditRowIndex = -1;
          }
        }
    }

    //------------------------------------------------------------------------------

    void view_ControlKeyUp(object sender, KeyEventArgs e)
    {
      // Return moves focus to the list view, which takes focus off the editor so its lost-focus
      // event writes the value back.
      if (e.KeyCode ==  Keys.Return)
      {
        this.view.listView1_Focus();
      }
      else if (e.KeyCode == Keys.Escape)
      {
        //---restore the previous textbox value---
        this.RestorePreviousTextBoxValue();
      }
    }

    //------------------------------------------------------------------------------

    void view_ComboBox1LostFocus(object sender, EventArgs e)
    {
      // The cell is written, and the rows updated, only when the combo text differs from it, so
      // leaving an unchanged editor costs no refresh.
      if (this.view.Rows[this.EditRowIndex].Items[EditColumnIndex].Text != this.view.comboBox1_Text)
      {
        this.view.Rows[EditRowIndex].Items[EditColumnIndex].Text = view.comboBox1_Text;
        this.view.UpdateRows();
      }
    }

    //------------------------------------------------------------------------------

    private void RestorePreviousTextBoxValue()
    {
      // Escape discards typed text by copying the cell's stored text back into the text box; a
      // combo box value is not restored here.
      if (this.view.Rows[this.EditRowIndex].Items[EditColumnIndex].Text != view.textBox1_Text)
      {
        view.textBox1_Text = this.view.Rows[this.EditRowIndex].Items[EditColumnIndex].Text;
      }
    }

    //------------------------------------------------------------------------------

    void view_TextBox1LostFocus(object sender, EventArgs e)
    {
      // Same commit rule as the combo box: the write and the UpdateRows call happen only on a real
      // change.
      if (this.view.Rows[this.EditRowIndex].Items[EditColumnIndex].Text != view.textBox1_Text)
      {
        this.view.Rows[EditRowIndex].Items[EditColumnIndex].Text = view.textBox1_Text;
        this.view.UpdateRows();
      }
    }

    //------------------------------------------------------------------------------

    private void view_ComboBox1SelectedIndexChanged(object sender, EventArgs e)
    {
      // Picking a combo entry moves focus to the list view at once, so the combo box's lost-focus
      // handler commits the selection without another click.
      this.view.listView1_Focus();
    }

    //------------------------------------------------------------------------------
  }
}
