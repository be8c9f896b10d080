/*
 * Event data that carries a parameter's new value with a label. Both are set once by the
 * constructor and are read-only afterwards.
 */
using System;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    public class StiParameterInfoValueEventArgs : EventArgs
    {
        #region Properties
        public string Label { get; }
        public object NewValue { get; }
        #endregion

        /// <summary>
        /// The arguments come value first, then label.
        /// </summary>
        public StiParameterInfoValueEventArgs(object newValue, string label)
        {
            this.Label = label;
            this.NewValue = newValue;
        }
    }
}
