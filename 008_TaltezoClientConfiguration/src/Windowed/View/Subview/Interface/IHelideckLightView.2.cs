/*
 * Contract for a disposable sub-view that shows one helideck light operation state picked from a
 * supplied list.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IHelideckLightView: ISubView, IDisposable
    {
        /// <summary>
        /// Write-only: the presenter supplies the choices, each state paired with its display text.
        /// </summary>
        IDictionary<HelideckLightOperationState, string> OperationStateDataSource { set; }
        HelideckLightOperationState OperationState { get; set; }
    }
}
