/*
 * ObjectInstanceEventArgs wraps one typed item so that an event can pass it to handlers, who can
 * read but not replace it.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    class ObjectInstanceEventArgs<T> : EventArgs
    {
        #region constructors
		public ObjectInstanceEventArgs(T item)
        {
            _item = item;
        }
        #endregion

        #region public properties
		public T Item { get { return _item; } }
        #endregion

		#region instance variables
        private T _item;
		#endregion
    }
}
