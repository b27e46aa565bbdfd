using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// The property grid's controls: a title, the list of rows, and the text box, combo box and
    /// button used to edit the selected row.
    /// </summary>
    public class PropertiesControl : UserControl
    {
        protected Label labelTitle;
        protected ListView listView1;
        protected TextBox textBox1;
        protected ComboBox comboBox1;
        protected Button button1;
        protected ToolTip toolTip1;

        public PropertiesControl()
        {
            labelTitle = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            textBox1 = new TextBox { Dock = DockStyle.Top };
            comboBox1 = new ComboBox { Dock = DockStyle.Top };
            button1 = new Button { Dock = DockStyle.Top, Height = 24 };
            listView1 = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            toolTip1 = new ToolTip();
            Controls.Add(listView1);
            Controls.Add(button1);
            Controls.Add(comboBox1);
            Controls.Add(textBox1);
            Controls.Add(labelTitle);
            Size = new System.Drawing.Size(400, 300);
        }
    }
}
