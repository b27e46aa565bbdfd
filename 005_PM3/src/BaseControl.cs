/*
 * Constructs the base setup panel laid out by its designer partial.
 */
using System.Windows.Forms;


namespace PM3
{
    public partial class BaseControl : UserControl
    {
        public BaseControl()
        {
            // Creates every child control field; each stays null until this runs.
            InitializeComponent();
        }
    }
}
