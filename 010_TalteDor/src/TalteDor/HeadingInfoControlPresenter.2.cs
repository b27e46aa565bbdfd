using System.Windows.Forms;

namespace TalteDor
{
}
