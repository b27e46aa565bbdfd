using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// This user control differs from the standard UserControl by painting its background with a themed colour.
    /// </summary>
    public class CaldeviaUserControl : UserControl
    {
        private CaldeviaColourTypes _backColour = CaldeviaColourTypes.WindowBackground;
        private SolidBrush _backgroundBrush;

        /// <summary> 
        /// Initializes a new instance 
        /// </summary> 
        public CaldeviaUserControl()
        {
            // BackColor follows the theme so that BackColor and the brush start with the same
            // colour.
            BackColor = CaldeviaColours.GetColour(_backColour);
            _backgroundBrush = new SolidBrush(BackColor);
        }
         
        /// <summary>
        /// Handles the painting of the background. Called when Paint is called.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // This fills the whole paint area with the themed colour, looked up again on every
            // paint, so the base background painting never runs.
            e.Graphics.Clear(CaldeviaColours.GetColour(_backColour));
        }

        #region Settable properties

        /// <summary>
        /// This has to match the field initialiser so the designer does not save the default value.
        /// </summary>
        [DefaultValue(CaldeviaColourTypes.WindowBackground)]
        public virtual CaldeviaColourTypes BackgroundColour
        {
            get { return _backColour; }
            set
            {
                _backColour = value;
                BackColor = CaldeviaColours.GetColour(_backColour);
                // The old brush is disposed before it is replaced, so each colour change frees its
                // GDI handle.
                _backgroundBrush.Dispose();
                _backgroundBrush = new SolidBrush(BackColor);
            }
        }
        #endregion
    }
}
