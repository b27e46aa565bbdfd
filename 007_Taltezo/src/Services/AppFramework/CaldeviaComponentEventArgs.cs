using System;

namespace Taltezo.Services.AppFramework
{
    /// <summary>
    /// Provides initialized event arguments to dispatch messages between ICaldeviaComponents.
    /// </summary>
    public class CaldeviaComponentEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="src">Source of the event.</param>
        public CaldeviaComponentEventArgs( ICaldeviaComponent src )
        {
            // The source may be null, and it is stored without a check.
            this.source = src;
        }

        /// <summary>
        /// Source of the event.
        /// </summary>
        public ICaldeviaComponent SourceView
        {
            get { return this.source; }
        }

        ///<summary>
        ///Summary of SourceView.
        ///</summary>
        private ICaldeviaComponent source;
    }
}
