/*
 * Two label types built on CaldeviaFillLabel. The heading label adds nothing to its base. The
 * other label shows a hand cursor while the mouse is over it and puts back the cursor it had
 * before.
 */
using System;
using Taltezo.UI.Drawing;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace Taltezo.UI.Controls
{
    class CaldeviaDateTimePickerHeadingLabel : CaldeviaFillLabel
    {
    }
      
    class CaldeviaDateTimePickerLabel : CaldeviaFillLabel
    {
        private System.Windows.Forms.Cursor _defCursor;
        #region Functions

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The current cursor is saved on every enter, so leave restores whatever was set
            // before, not a fixed default.
            _defCursor = Cursor;
            Cursor = System.Windows.Forms.Cursors.Hand;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = _defCursor;
        }

        #endregion 
    }
    
}
