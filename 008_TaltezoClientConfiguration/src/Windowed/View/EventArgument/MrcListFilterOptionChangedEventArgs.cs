/*
 * Carries the chosen MRC list filter option in its only, settable property.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class MrcListFilterOptionChangedEventArgs : EventArgs 
    {
        public MrcListFilterOption MrcListFilterOption { get; set; }
    }
}
