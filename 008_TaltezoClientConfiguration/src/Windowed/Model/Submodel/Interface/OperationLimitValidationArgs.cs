using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    /// <summary>
    /// EventArgs for the OperationLimitValidationEvent.
    /// </summary>
    public class OperationLimitValidationArgs : EventArgs
    {
        /// <summary>
        /// Denotes whether or not the validation passed
        /// </summary>
        public bool Passed { get; set; }

        /// <summary>
        /// The input text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The maximum value in degrees, that is allowed
        /// </summary>
        public double MaxAllowed { get; set; }

        /// <summary>
        /// The minimum value in degrees, that is allowed
        /// </summary>
        public double MinAllowed { get; set; }

        /// <summary>
        /// The row index
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// The cell index
        /// </summary>
        public int CellIndex { get; set; }
    }
}
