/*
 * Event arguments that carry one item of type T, set at construction and read through Item.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class ObjectInstanceEventArgs<T> : EventArgs 
    {
        private T _item;

        public ObjectInstanceEventArgs(T item)
        {
            this._item = item;
        }

        public T Item { get { return _item; } }
    }
}
