/*
 * Disposable sub-view contract holding a replaceable collection of SeatrackMapping entries.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ISeatrackView: ISubView, IDisposable
	{
        ICollection<SeatrackMapping> SeatrackMappings { get; set; }
    }
}
