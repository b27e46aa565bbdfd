/*
 * Describes the helideck light subview: the caller pushes in a state-to-label table, then sets and
 * reads the selected HelideckLightOperationState directly.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IHelideckLightView : ISubView, IDisposable
	{
		IDictionary<HelideckLightOperationState, string> OperationStateDataSource { set; }
		HelideckLightOperationState OperationState { get; set; }
	}
}
