/*
 * Carries the list index of the item that was checked or unchecked.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Common.Controls
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int key)
        {
            Key = key;
        }

        public int Key { get; private set; }
    }
}
