/*
 * Contract for an operational limits view filled from a DirtyValue list of
 * OperationalLimitProperty rows. Edits are reported through OperationLimitDataChanged, and
 * validation errors come back through ValidationErrorRecieved.
 */
using System;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    public interface ICap437OperationalLimitsView : ISubView, IDisposable
    {
        event EventHandler<OperationLimitDataChangedArgs> OperationLimitDataChanged;
        void AddRows(DirtyValue<System.Collections.Generic.List<OperationalLimitProperty>> lines);
        void ValidationErrorRecieved(OperationLimitValidationArgs args);
    }
}
