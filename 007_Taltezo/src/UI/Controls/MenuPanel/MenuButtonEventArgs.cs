using System;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.MenuPanel
{
   public class MenuButtonEventArgs : EventArgs
   {
      /// <summary>
      /// <seealso cref="MenuButtonEventArgs"/>
      /// Default constructor
      /// </summary>
      /// <param name="modifierKeys">The key modifiers for mouse button</param>
      public MenuButtonEventArgs(Keys modifierKeys)
          : base()
      {
          _modifierKeys = modifierKeys;
      }

        private Keys _modifierKeys;

        /// <summary>
        /// Each read returns a new instance with no modifiers, so callers may not compare it by
        /// reference.
        /// </summary>
        public static new MenuButtonEventArgs Empty
        {
            get { return new MenuButtonEventArgs(Keys.None); }
        }

        /// <summary>
        /// Gets the bitwise combination of the modifier flags. This value is 0 if no keys were pressed.
        /// </summary>
        public Keys ModifierKeys { 
           get { return _modifierKeys; }
        }
    }
}
