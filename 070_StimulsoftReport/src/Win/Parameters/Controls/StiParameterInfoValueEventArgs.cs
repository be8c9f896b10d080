using System;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    /// <summary>
    /// Carries a chosen parameter value with its display label; both are set once in the
    /// constructor and neither is checked for null.
    /// </summary>
    public class StiParameterInfoValueEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets a label of the parameter value.
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// Gets a new parameter value.
        /// </summary>
        public object NewValue { get; }
        #endregion

        /// <summary>
        /// Creates a new parameter value args.
        /// </summary>
        public StiParameterInfoValueEventArgs(object newValue, string label)
        {
            Label = label;
            NewValue = newValue;
        }
    }
}
