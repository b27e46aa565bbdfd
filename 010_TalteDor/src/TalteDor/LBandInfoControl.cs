/*
 * User control showing the designer-built L-Band differential status layout.
 */
using System.Windows.Forms;

namespace TalteDor
{
    public partial class LBandInfoControl : UserControl
    {
        public LBandInfoControl()
        {
            InitializeComponent();
        }
    }
}
