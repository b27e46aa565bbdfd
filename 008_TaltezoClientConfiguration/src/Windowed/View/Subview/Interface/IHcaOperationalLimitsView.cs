/*
 * Describes a subview whose only member, AddRows, hands it a list of OperationalLimitProperty
 * rows.
 */
using System;
using System.Collections.Generic;
using M = Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IHcaOperationalLimitsView : ISubView, IDisposable {
		void AddRows(List<M.OperationalLimitProperty> lines);
	}
}
